namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A stream start
    /// </summary>
    [Serializable]
    internal class StreamStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamStart"/> class.
        /// </summary>
        public StreamStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamStart"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public StreamStart(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
