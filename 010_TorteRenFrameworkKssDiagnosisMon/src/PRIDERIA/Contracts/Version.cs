namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Text.RegularExpressions;

	/// <summary>A re-implementation of the <see cref="System.Version" /> class.</summary>
	[DataContract(Namespace = "LANDALIARoboter.Contracts")]
	public class Version : IEquatable<Version>
	{
		/// <summary>The version regular expression</summary>
		private static readonly Regex VersionRegex = new Regex(@"^(?<Prefix>[vV]+)? (?<Major>\d+) (\.(?<Minor>\d+)) 
                                                  (\.(?<Build>\d+))? (\.(?<Revision>\d+))? 
                                         			  (\s*)(?<Appendix>.+)?$",
			RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

		/// <summary>Initializes a new instance of the <see cref="Version" /> class.</summary>
		public Version()
		{
			// -1 marks Build and Revision as absent, so ToString gives "0.0" and ToSystemVersion
			// uses the two-part overload. DataContractSerializer does not run constructors, so a
			// deserialized instance gets its values only from the data.
			this.Build = -1;
			this.Revision = -1;
			this.Major = 0;
			this.Minor = 0;
		}

		/// <summary>Initializes a new instance of the <see cref="Version" /> class.</summary>
		/// <param name="systemVersion">The system version.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="systemVersion" /> is null.</exception>
		public Version(System.Version systemVersion)
			: this()
		{
			if (systemVersion == null)
			{
				throw new ArgumentNullException("systemVersion");
			}

			// Unset System.Version components are already -1, so the "absent" marker carries over
			// unchanged.
			this.Build = systemVersion.Build;
			this.Revision = systemVersion.Revision;
			this.Major = systemVersion.Major;
			this.Minor = systemVersion.Minor;
		}

		/// <summary>Initializes a new instance of the <see cref="Version"/> class.</summary>
		/// <param name="version">The version.</param>
		public Version(Version version)
		{
			this.Build = version.Build;
			this.Revision = version.Revision;
			this.Major = version.Major;
			this.Minor = version.Minor;
		}

		/// <summary>Initializes a new instance of the <see cref="Version" /> class.</summary>
		/// <param name="version">The version.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="version" /> is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <paramref name="version" /> doesn't contain at least two and at most four components.
		/// </exception>
		public Version(string version)
		{
			if (version == null)
			{
				throw new ArgumentNullException("version");
			}

			this.Build = -1;
			this.Revision = -1;

			// An empty string yields 0.0 rather than throwing. Whitespace-only input is not
			// covered by this check.
			if (version == string.Empty)
			{
				this.Major = 0;
				this.Minor = 0;
				return;
			}

			// "1.2.3" gives Major 1, Minor 2, Build 3 and Revision -1. Non-numeric tokens make
			// int.Parse throw FormatException, and values beyond the int range throw
			// OverflowException.
			var tokens = version.Split('.');
			var length = tokens.Length;
			if (length < 2 || length > 4)
			{
				throw new ArgumentOutOfRangeException("version");
			}

			this.Major = int.Parse(tokens[0], CultureInfo.InvariantCulture);
			this.Minor = int.Parse(tokens[1], CultureInfo.InvariantCulture);

			if (length > 2)
			{
				this.Build = int.Parse(tokens[2], CultureInfo.InvariantCulture);

				if (length == 4)
				{
					this.Revision = int.Parse(tokens[3], CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>Initializes a new instance of the <see cref="Version" /> class.</summary>
		/// <param name="major">The major component of the version.</param>
		/// <param name="minor">The minor component of the version.</param>
		/// <param name="build">The build component of the version.</param>
		/// <param name="revision">The revision component of the version.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <paramref name="major" /> is less than zero.
		/// <para>- or -</para>
		/// <paramref name="minor" /> is less than zero.
		/// <para>- or -</para>
		/// <paramref name="build" /> is less than -1.
		/// <para>- or -</para>
		/// <paramref name="revision" /> is less than -1.
		/// </exception>
		public Version(int major, int minor, int build, int revision)
		{
			// -1 is allowed for build and revision as the "absent" marker. Anything lower is
			// rejected.
			if (major < 0)
			{
				throw new ArgumentOutOfRangeException("major", major, "Must be >=0");
			}

			if (minor < 0)
			{
				throw new ArgumentOutOfRangeException("minor", minor, "Must be >=0");
			}

			if (build < -1)
			{
				throw new ArgumentOutOfRangeException("build", build, "Must be >=-1");
			}

			if (revision < -1)
			{
				throw new ArgumentOutOfRangeException("revision", revision, "Must be >=-1");
			}

			this.Major = major;
			this.Minor = minor;
			this.Build = build;
			this.Revision = revision;
		}

		/// <summary>A copy of this version.</summary>
		public object Clone()
		{
			return new Version(this);
		}

		/// <summary>
		/// Compares this instance with another object for equality.
		/// </summary>
		/// <param name="other">The other object.</param>
		/// <returns>True if both objects are equal.</returns>
		public bool Equals(Version other)
		{
			// This calls the overloaded ==, which checks references first, so it does not recurse
			// back into Equals.
			if (other == null)
			{
				return false;
			}

			return (this.Major == other.Major) && (this.Minor == other.Minor) &&
				(this.Build == other.Build) && (this.Revision == other.Revision);
		}

		/// <summary>Gets or sets the build.</summary>
		[DataMember(Order = 1)]
		public int Build { get; set; }

		/// <summary>Gets or sets the major.</summary>
		[DataMember(Order = 2)]
		public int Major { get; set; }

		/// <summary>Gets or sets the minor.</summary>
		[DataMember(Order = 3)]
		public int Minor { get; set; }

		/// <summary>Gets or sets the revision.</summary>
		[DataMember(Order = 4)]
		public int Revision { get; set; }

		/// <summary>Extended parsing of version strings.</summary>
		/// <param name="versionString">The version string.</param>
		/// <param name="appendix">The appendix.</param>
		/// <returns>A Version object</returns>
		public static Version ExtendedParse(string versionString, out string appendix)
		{
			return Version.ExtendedParse(versionString, null, out appendix);
		}

		/// <summary>Extended parsing of version strings.</summary>
		/// <param name="versionString">The version string.</param>
		/// <param name="revision">The revision.</param>
		/// <param name="appendix">The appendix.</param>
		/// <returns>A Version object</returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="versionString" /> is null.
		/// </exception>
		public static Version ExtendedParse(string versionString, string revision, out string appendix)
		{
			if (versionString == null)
			{
				throw new ArgumentNullException("versionString");
			}

			// If the string does not match, the result stays 0.0 with Build and Revision -1 and
			// appendix null, and nothing is thrown.
			var version = new Version();
			appendix = null;
			var match = Version.VersionRegex.Match(versionString);

			if (match.Success)
			{
				if (match.Groups["Major"].Success)
				{
					version.Major = int.Parse(match.Groups["Major"].Value);
				}

				if (match.Groups["Minor"].Success)
				{
					version.Minor = int.Parse(match.Groups["Minor"].Value);
				}

				if (match.Groups["Build"].Success)
				{
					version.Build = int.Parse(match.Groups["Build"].Value);
				}

				if (match.Groups["Revision"].Success)
				{
					version.Revision = int.Parse(match.Groups["Revision"].Value);
				}
				else
				{
					int res;
					// The separate revision is used only when the string has no fourth component.
					// A non-numeric value is ignored.
					if (!string.IsNullOrEmpty(revision) && int.TryParse(revision, out res))
					{
						version.Revision = res;
					}
				}

				if (match.Groups["Appendix"].Success)
				{
					appendix = match.Groups["Appendix"].Value;
				}
			}

			return version;
		}

		/// <summary>
		/// Determines whether two specified Version objects are equal.
		/// </summary>
		/// <param name="version1">The first version.</param>
		/// <param name="version2">The second version.</param>
		/// <returns>
		/// True if value of version1 is the same as the value of version2; otherwise, false.
		/// </returns>
		public static bool operator ==(Version version1, Version version2)
		{
			// ReferenceEquals avoids calling == recursively. Two nulls compare equal, and one null
			// compares unequal.
			if (ReferenceEquals(version1, version2))
			{
				return true;
			}

			if (ReferenceEquals(version1, null) || ReferenceEquals(version2, null))
			{
				return false;
			}

			return version1.Equals(version2);
		}

		/// <summary>
		/// Determines whether two specified Version objects are not equal.
		/// </summary>
		/// <param name="version1">The first version.</param>
		/// <param name="version2">The second version.</param>
		/// <returns>
		/// True if value of version1 is not the same as the value of version2; otherwise, false.
		/// </returns>
		public static bool operator !=(Version version1, Version version2)
		{
			return !(version1 == version2);
		}

		/// <summary>
		/// Constructs a new Version from the default numeric string.
		/// </summary>
		/// <param name="version">The string.</param>
		/// <returns>The parsed <see cref="Version"/></returns>
		public static Version Parse(string version)
		{
			return new Version(version);
		}

		/// <summary>Converts a <see cref="Version" /> to a <see cref="System.Version" /></summary>
		/// <param name="version">The <see cref="Version" />.</param>
		/// <returns>
		/// A <see cref="System.Version" /> based on the given <see cref="Version" /> instance.
		/// </returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="version" /> is null.</exception>
		public static System.Version ToSystemVersion(Version version)
		{
			if (version == null)
			{
				throw new ArgumentNullException("version");
			}

			// System.Version rejects negative components, so the overload is chosen by which parts
			// are present. Build is checked first, so Revision is not consulted when Build is
			// absent.
			if (version.Build < 0)
			{
				return new System.Version(version.Major, version.Minor);
			}

			if (version.Revision < 0)
			{
				return new System.Version(version.Major, version.Minor, version.Build);
			}

			return new System.Version(version.Major, version.Minor, version.Build, version.Revision);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object">Object</see> is equal to the current <see cref="Version" />.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="Version" /> to compare with the current <see cref="Version " />.
		/// </param>
		/// <returns>
		/// True if the specified <see cref="Version" /> is equal to the current
		/// <see cref="Version" />; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			var other = obj as Version;

			return other != null && this.Equals(other);
		}

		/// <summary>Returns a hash code for this instance.</summary>
		/// <returns>
		/// A hash code for this instance suitable for use in hashing algorithms and data structures.
		/// </returns>
		public override int GetHashCode()
		{
			return 0 | ((this.Major & 15) << 28) | ((this.Minor & 255) << 20) | ((this.Build & 255) << 12) | (this.Revision & 4095);
		}

		/// <summary>Returns a <see cref="System.String" /> representing this version.</summary>
		/// <returns>The version as a string with two, three or four fields.</returns>
		public override string ToString()
		{
			// Build is tested before Revision, so the field count follows the first absent
			// component.
			if (this.Build == -1)
			{
				return this.ToString(2);
			}

			return this.Revision == -1 ? this.ToString(3) : this.ToString(4);
		}

		/// <summary>
		/// Returns a given number of a number of fields that specify current Version as a string.
		/// </summary>
		/// <param name="fieldCount">The number of fields to return (from 0 to 4).</param>
		/// <returns>The string containing the fields.</returns>
		/// <exception cref="System.ArgumentException">
		/// fieldCount was out of range.
		/// </exception>
		public string ToString(int fieldCount)
		{
			switch (fieldCount)
			{
				case 0:
					return string.Empty;
				case 1:
					return this.Major.ToString(CultureInfo.InvariantCulture);
				case 2:
					return this.Major + "." + this.Minor;
			}

			// Counts of 3 or more need Build. The message's upper bound is the number of fields
			// actually available.
			if (this.Build == -1)
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Argument must be between {0} and {1}.", "0", "2"),
					"fieldCount");
			}

			if (fieldCount == 3)
			{
				return this.Major + "." + this.Minor + "." + this.Build;
			}

			if (this.Revision == -1)
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Argument must be between {0} and {1}.", "0", "3"),
					"fieldCount");
			}

			// Both Build and Revision are present here, so any count other than 4, including
			// negatives, is rejected.
			if (fieldCount != 4)
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Argument must be between {0} and {1}.", "0", "4"),
					"fieldCount");
			}

			return this.Major + "." + this.Minor + "." + this.Build + "." + this.Revision;
		}

        /// <summary>
		/// Gets a copy of this instance as a <see cref="System.Version"/> instance.
		/// </summary>
		public System.Version ToSystemVersion()
		{
		    return Version.ToSystemVersion(this);
		}
	}
}
