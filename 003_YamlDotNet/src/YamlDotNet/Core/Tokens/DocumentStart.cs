namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A document start
    /// </summary>
    [Serializable]
    internal class DocumentStart : Token
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentStart"/> class.
        /// </summary>
        public DocumentStart() : this(Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentStart"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public DocumentStart(Mark start, Mark end)
            : base(start, end)
        {
        }
    }
}
