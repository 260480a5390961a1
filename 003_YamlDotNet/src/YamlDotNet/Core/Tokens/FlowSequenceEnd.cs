namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A sequence's end in flow context
    /// </summary>
    [Serializable]
    internal class FlowSequenceEnd : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowSequenceEnd"/> class.
        /// </summary>
        public FlowSequenceEnd() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowSequenceEnd"/> class.
        /// </summary>
        public FlowSequenceEnd(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
