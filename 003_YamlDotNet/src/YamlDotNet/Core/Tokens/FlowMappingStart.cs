namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A mapping's start in flow context
    /// </summary>
    [Serializable]
    internal class FlowMappingStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowMappingStart"/> class.
        /// </summary>
        public FlowMappingStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowMappingStart"/> class.
        /// </summary>
        public FlowMappingStart(Mark start, Mark end) : base(start, end)
        {
        }
    }
}
