namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// Represents a lexical token.
    /// </summary>
    [Serializable]
    internal abstract class Token
    {
        /// <summary>
        /// Set once by the constructor, and subclasses add no way to change them. Tokens created
        /// without positions carry Mark.Empty at both ends.
        /// </summary>
        private readonly Mark start;
        private readonly Mark end;

        /// <summary>
        /// Gets the start position of the token.
        /// </summary>
        public Mark Start
        {
            get { return start; }
        }

        /// <summary>
        /// Gets the end position of the token.
        /// </summary>
        public Mark End
        {
            get { return end; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Token"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        protected Token(Mark start, Mark end)
        {
            this.start = start;
            this.end = end;
        }
    }
}
