namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A sequence's start in flow context
    /// </summary>
    [Serializable]
    internal class FlowSequenceStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowSequenceStart"/> class.
        /// </summary>
        public FlowSequenceStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowSequenceStart"/> class.
        /// </summary>
        public FlowSequenceStart(Mark start, Mark end) : base(start, end)
        {
        }
    }
}
