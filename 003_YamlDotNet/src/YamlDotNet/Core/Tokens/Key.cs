namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A key in a block collection.
    /// </summary>
    [Serializable]
    internal class Key : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Key"/> class.
        /// </summary>
        public Key() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Key"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public Key(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
