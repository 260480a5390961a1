namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// An entry in a block collection.
    /// </summary>
    [Serializable]
    internal class BlockEntry : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockEntry"/> class.
        /// </summary>
        public BlockEntry() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockEntry"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public BlockEntry(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
