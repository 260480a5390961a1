namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A scalar value.
    /// </summary>
    [Serializable]
    internal class Scalar : Token
    {
        private readonly string value;
        /// <summary>
        /// Fixed at construction. The value-only overload uses ScalarStyle.Any and Mark.Empty
        /// positions.
        /// </summary>
        private readonly ScalarStyle style;

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <value>The style.</value>
        public ScalarStyle Style
        {
            get { return style; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Scalar"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Scalar(string value) : this(value, ScalarStyle.Any)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Scalar"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="style">The style.</param>
        public Scalar(string value, ScalarStyle style) : this(value, style, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Scalar"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="style">The style.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public Scalar(string value, ScalarStyle style, Mark start, Mark end)
            : base(start, end)
        {
            // Value is stored unchecked, so an empty string or null passes through to readers of
            // Value.
            this.value = value;
            this.style = style;
        }
    }
}
