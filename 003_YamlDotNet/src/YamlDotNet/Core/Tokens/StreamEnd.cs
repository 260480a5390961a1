namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A stream end
    /// </summary>
    [Serializable]
    internal class StreamEnd : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamEnd"/> class.
        /// </summary>
        public StreamEnd() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamEnd"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public StreamEnd(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
