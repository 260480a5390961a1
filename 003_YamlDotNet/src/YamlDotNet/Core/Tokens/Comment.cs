namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A comment.
    /// </summary>
    [Serializable]
    internal class Comment : Token
    {
        /// <summary>
        /// The value of the comment.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Indicates whether the comment is inline or not.
        /// </summary>
        public bool IsInline { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Comment"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isInline">Indicates whether the comment is inline or not.</param>
        public Comment(string value, bool isInline) : this(value, isInline, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Comment"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isInline">Indicates whether the comment is inline or not.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public Comment(string value, bool isInline, Mark start, Mark end) : base(start, end)
        {
            // Value and IsInline are stored as given. The overload without positions marks both
            // ends with Mark.Empty.
            IsInline = isInline;
            Value = value;
        }
    }
}
