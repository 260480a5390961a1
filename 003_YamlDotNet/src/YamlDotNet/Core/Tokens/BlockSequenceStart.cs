namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A sequence's start in block context
    /// </summary>
    [Serializable]
    internal class BlockSequenceStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockSequenceStart"/> class.
        /// </summary>
        public BlockSequenceStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockSequenceStart"/> class.
        /// </summary>
        public BlockSequenceStart(Mark start, Mark end) : base(start, end)
        {
        }
    }
}
