/*
 * Describes one software option: a name, a System.Version and the leftover version text that
 * VersionStringParser.ExtendedParse splits out of a version string and optional revision, plus
 * settable descriptive fields. Instances compare by value on four identifying fields, with a
 * matching hash.
 */
using TorteRen.Core.Version;
using System;

namespace TorteRen.Framework.Components.Windows.SystemInfo.SoftwareOption
{
    public class OptionData : IEquatable<OptionData>
    {
        #region Public Constructors

        public OptionData(string name, string version, string revision = "")
        {
            Name = name;
            string versionAppendix;
            // ExtendedParse returns the parsed version and hands back the remaining text through
            // the out parameter, which is stored as VersionAppendix.
            Version = VersionStringParser.ExtendedParse(version, revision, out versionAppendix);
            VersionAppendix = versionAppendix;
        }

        #endregion

        #region Public Properties

        public string Description { get; set; } = String.Empty;

        public string DisplayName { get; set; }

        public bool InstalledIntegrated { get; set; }

        public string Manufacturer { get; set; }

        public string Name { get; }
        public string SchemaVersion { get; set; }

        public System.Version Version { get; }

        public string VersionAppendix { get; }

        #endregion

        #region Public Methods

        public bool Equals(OptionData other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Description, InstalledIntegrated, Manufacturer and SchemaVersion play no part in
            // equality; String.Equals and Object.Equals treat two nulls as equal.
            return String.Equals(DisplayName, other.DisplayName)
                && String.Equals(Name, other.Name)
                && Object.Equals(Version, other.Version)
                && String.Equals(VersionAppendix, other.VersionAppendix);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;
            // The exact type check keeps a derived instance from equaling a base instance.
            return obj.GetType() == GetType() && Equals((OptionData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same four fields as Equals, with null counting as 0; unchecked lets
                // the multiply by 397 wrap on overflow.
                int hashCode = (DisplayName?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Version != null ? Version.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (VersionAppendix?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// For example, Name "X", Version 1.2 and appendix "beta" give "X( 1.2 beta )".
        /// </summary>
        public override string ToString() => $"{Name}( {Version?.ToString()} {VersionAppendix} )";

        #endregion
    }
}
