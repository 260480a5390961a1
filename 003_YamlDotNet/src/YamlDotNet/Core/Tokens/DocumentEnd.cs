namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A document end
    /// </summary>
    [Serializable]
    internal class DocumentEnd : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentEnd"/> class.
        /// </summary>
        public DocumentEnd()
            : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentEnd"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public DocumentEnd(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
