/*
 * Holds a major and minor version compared by value: two instances are equal when both parts
 * match. The hash XORs the two parts, so 1.2 and 2.1 share a hash yet are not equal.
 */
using System;

namespace YamlDotNet.Core
{
    [Serializable]
    internal class Version
    {
        public int Major { get; private set; }
        public int Minor { get; private set; }

        public Version(int major, int minor)
        {
            Major = major;
            Minor = minor;
        }

        public override bool Equals(object obj)
        {
            Version version;
            return
                ((version = obj as Version) != null) &&
                (Major == version.Major) &&
                (Minor == version.Minor);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return Major.GetHashCode() ^ Minor.GetHashCode();
            }
        }
    }
}
