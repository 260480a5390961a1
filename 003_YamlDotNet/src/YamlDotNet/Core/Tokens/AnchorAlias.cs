namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// An anchor alias
    /// </summary>
    [Serializable]
    internal class AnchorAlias : Token
    {
        private readonly string value;

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorAlias"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public AnchorAlias(string value) : this(value, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorAlias"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public AnchorAlias(string value, Mark start, Mark end)
            : base(start, end)
        {
            // The alias name is stored unchecked. Built without positions, the token carries
            // Mark.Empty at both ends.
            this.value = value;
        }
    }
}
