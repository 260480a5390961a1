namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A value in a block collection
    /// </summary>
    [Serializable]
    internal class Value : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Value"/> class.
        /// </summary>
        public Value() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Value"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public Value(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
