namespace YamlDotNet.Core.Tokens
{
    using System;

    /// <summary>
    /// A %YAML directive.
    /// </summary>
    [Serializable]
    internal class VersionDirective : Token
    {
        private readonly Version version;

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            get { return version; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionDirective"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public VersionDirective(Version version) : this(version, Mark.Empty, Mark.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionDirective"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public VersionDirective(Version version, Mark start, Mark end) : base(start, end)
        {
            // The version is stored as given. Equals and GetHashCode dereference it, so it must
            // not be null for them to work.
            this.version = version;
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
            VersionDirective versionDirective;
            // Compares Version values, not references, and ignores positions: two directives for
            // the same version at different places are equal.
            return
                ((versionDirective = obj as VersionDirective) != null) &&
                version.Equals(versionDirective.version);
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
                // Matches Equals by hashing only the version.
                return version.GetHashCode();
            }
        }
    }
}
