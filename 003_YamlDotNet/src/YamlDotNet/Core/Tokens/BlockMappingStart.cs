namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A mapping's start in block context
    /// </summary>
    [Serializable]
    internal class BlockMappingStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockMappingStart"/> class.
        /// </summary>
        public BlockMappingStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockMappingStart"/> class.
        /// </summary>
        public BlockMappingStart(Mark start, Mark end) : base(start, end)
        {
        }
    }
}
