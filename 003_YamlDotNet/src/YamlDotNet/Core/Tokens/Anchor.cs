namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// An anchor
    /// </summary>
    [Serializable]
    internal class Anchor : Token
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
        /// Initializes a new instance of the <see cref="Anchor"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Anchor(string value) : this(value, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Anchor"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public Anchor(string value, Mark start, Mark end)
            : base(start, end)
        {
            // Stored as given, with no check. The overload without positions passes Mark.Empty for
            // both ends, for tokens built outside scanning.
            this.value = value;
        }
    }
}
