namespace YamlDotNet.Core
{
    using System;

    /// <summary>
    /// A look-ahead buffer for a <see cref="string"/>.
    /// </summary>
    [Serializable]
    internal class StringLookAheadBuffer : ILookAheadBuffer
    {
        private readonly string value;

        /// <summary>
        /// Gets the position of the cursor in the buffer.
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringLookAheadBuffer"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public StringLookAheadBuffer(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets the length of the buffer.
        /// </summary>
        /// <value>The length.</value>
        public int Length
        {
            get { return value.Length; }
        }

        /// <summary>
        /// Gets a value indicating whether the cursor has reached the end of the buffer.
        /// </summary>
        /// <value><c>true</c> if [end of input]; otherwise, <c>false</c>.</value>
        public bool EndOfInput
        {
            get { return IsEndOfInput(Position); }
        }

        /// <summary>
        /// Peeks the specified offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <returns></returns>
        public char Peek(int offset)
        {
            // Reading at or beyond the end yields '\0' instead of throwing, so a NUL inside the
            // string reads the same as end of input.
            var targetIndex = Position + offset;
            return IsEndOfInput(targetIndex) ? '\0' : value[targetIndex];
        }

        private bool IsEndOfInput(int index)
        {
            return index >= value.Length;
        }

        /// <summary>
        /// Forwards the positon of the cursor.
        /// </summary>
        /// <param name="offset">The amount of characters by which to step forward.</param>
        public void Skip(int offset)
        {
            // Zero is accepted. The check only refuses moving backwards.
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", "The offset to skip must be positive.");
            }

            // Position may pass Length, and EndOfInput and Peek treat any index at or beyond
            // Length as the end.
            Position += offset;
        }
    }
}
