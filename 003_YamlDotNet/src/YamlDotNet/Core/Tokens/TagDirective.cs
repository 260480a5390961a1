namespace YamlDotNet.Core.Tokens
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// A %TAG directive.
    /// </summary>
    [Serializable]
    internal class TagDirective : Token
    {
        /// <summary>
        /// A handle is a lone '!', or must start and end with '!', with only ASCII letters, digits or '-' between.
        /// "!", "!!" and "!e!" match; "!a b!" does not.
        /// </summary>
        private static readonly Regex tagHandleValidator = new Regex(@"^!(?:[0-9A-Za-z\-]*!)?$", RegexOptions.Compiled);

        private readonly string handle;
        private readonly string prefix;

        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <value>The handle.</value>
        public string Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// Gets the prefix.
        /// </summary>
        /// <value>The prefix.</value>
        public string Prefix
        {
            get { return prefix; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagDirective"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="prefix">The prefix.</param>
        public TagDirective(string handle, string prefix) : this(handle, prefix, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagDirective"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public TagDirective(string handle, string prefix, Mark start, Mark end)
            : base(start, end)
        {
            // Null and empty both raise ArgumentNullException. The handle is checked before the
            // prefix, so when both are bad the handle error is reported.
            if (string.IsNullOrEmpty(handle))
            {
                throw new ArgumentNullException("handle", "The handle is null or empty.");
            }
            if (!tagHandleValidator.IsMatch(handle))
            {
                throw new ArgumentException("The handle is not a valid tag handle.", "handle");
            }
            this.handle = handle;

            // The prefix has no format check beyond being non-empty.
            if (string.IsNullOrEmpty(prefix))
            {
                throw new ArgumentNullException("prefix", "The prefix is null or empty.");
            }
            this.prefix = prefix;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            TagDirective tagDirective;
            // Ordinal, case-sensitive comparison of handle and prefix. Positions are ignored, so
            // the same directive at two places compares equal.
            return
                ((tagDirective = obj as TagDirective) != null) &&
                this.handle.Equals(tagDirective.handle) &&
                this.prefix.Equals(tagDirective.prefix);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Both fields are non-null after construction, so this cannot hit a null. Equal
                // directives share a hash, as Equals needs.
                return handle.GetHashCode() ^ prefix.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture keeps the output independent of the current thread culture.
            return string.Format(CultureInfo.InvariantCulture, "go(\"{0}\", \"{1}\")", this.handle, this.prefix);
        }
    }
}
