namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A mapping in a flow collection
    /// </summary>
    [Serializable]
    internal class FlowMappingEnd : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowMappingEnd"/> class.
        /// </summary>
        public FlowMappingEnd() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowMappingEnd"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public FlowMappingEnd(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
