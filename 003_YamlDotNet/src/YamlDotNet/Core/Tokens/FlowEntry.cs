namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// An entry separator in a flow context
    /// </summary>
    [Serializable]
    internal class FlowEntry : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowEntry"/> class.
        /// </summary>
        public FlowEntry() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowEntry"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public FlowEntry(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
