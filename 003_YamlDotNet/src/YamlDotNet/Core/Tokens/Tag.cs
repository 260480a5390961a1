namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A tag.
    /// <para>Example: "!!str" has stag handle "!!" and suffix "str"</para>
    /// </summary>
    [Serializable]
    internal class Tag : Token
    {
        private readonly string handle;
        private readonly string suffix;

        /// <summary>
        /// Gets the handle.
        /// For "!!str", the handle is "!!"
        /// </summary>
        /// <value>The handle.</value>
        public string Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// Gets the suffix.
        /// For "!!str", the handle is "str"
        /// </summary>
        /// <value>The suffix.</value>
        public string Suffix
        {
            get { return suffix; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tag"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="suffix">The suffix.</param>
        public Tag(string handle, string suffix) : this(handle, suffix, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tag"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="suffix">The suffix.</param>
        public Tag(string handle, string suffix, Mark start, Mark end)
            : base(start, end)
        {
            // Tag("!!", "str") stands for "!!str". Neither part is validated here, unlike
            // TagDirective, so any handle string is kept as given.
            this.handle = handle;
            this.suffix = suffix;
        }
    }
}
