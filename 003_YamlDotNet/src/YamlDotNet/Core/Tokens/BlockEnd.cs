namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A block collection end
    /// </summary>
    [Serializable]
    internal class BlockEnd : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockEnd"/> class.
        /// </summary>
        public BlockEnd() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockEnd"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public BlockEnd(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
