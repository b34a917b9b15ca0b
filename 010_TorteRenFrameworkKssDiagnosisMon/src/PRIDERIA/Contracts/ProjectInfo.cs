using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
    /// <summary>
    /// Data about project to be accessed remotely via service wcf.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class ProjectInfo : IEquatable<ProjectInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfo"/> class.
        /// </summary>
        public ProjectInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfo"/> class.
        /// </summary>
        /// <param name="projectId">
        /// A <see cref="Guid"/> containing The project ID.
        /// </param>
        /// <param name="version">
        /// A <see cref="Version"/> containing The project version.
        /// </param>
        public ProjectInfo(Guid projectId, Version version)
            : this(string.Empty, projectId, version)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfo"/> class.
        /// </summary>
        /// <param name="name">
        /// A <see cref="string"/> containing the name of the project.
        /// </param>
        /// <param name="projectId">
        /// A <see cref="Guid"/> containing The project ID.
        /// </param>
        /// <param name="version">
        /// A <see cref="Version"/> containing The project version.
        /// </param>
        public ProjectInfo(string name, Guid projectId, Version version)
        {
            // Version is checked before name, so when both are null the exception names version.
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }

            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.ProjectId = projectId;
            this.Version = version;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfo"/> class.
        /// Copy constructor.
        /// </summary>
        /// <param name="projectInfo">
        /// A <see cref="ProjectInfo"/> containing the project info to be copied.
        /// </param>
        public ProjectInfo(ProjectInfo projectInfo)
        {
            if (projectInfo == null)
            {
                throw new ArgumentNullException(nameof(projectInfo));
            }

            this.ActivationDate = projectInfo.ActivationDate;
            this.ChangedDate = projectInfo.ChangedDate;
            this.Description = projectInfo.Description;
            // DeviceId and Path carry no DataMember, so they are not sent over the service, but
            // they are still copied here.
            this.DeviceId = projectInfo.DeviceId;
            this.IsPinned = projectInfo.IsPinned;
            this.Name = projectInfo.Name;
            this.Path = projectInfo.Path;
            this.ProjectId = projectInfo.ProjectId;
            // The copy gets its own Version instance instead of sharing the source's. The source's
            // Version must not be null.
            this.Version = (Version)projectInfo.Version.Clone();
            this.ProjectType = projectInfo.ProjectType;
        }

        /// <summary>
        /// Gets or sets the activation date.
        /// </summary>
        [DataMember]
        public DateTime ActivationDate { get; set; }

        /// <summary>
        /// Gets or sets the changed date.
        /// </summary>
        [DataMember]
        public DateTime ChangedDate { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is the project pinned.
        /// </summary>
        [DataMember]
        public bool IsPinned { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the project identifier.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the type of the project.
        /// </summary>
        /// <value>The type of the project.</value>
        [DataMember(IsRequired = false)]
        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Version Version { get; set; }

        /// <summary>
        /// Use to compare 2 ProjectInfo.
        /// </summary>
        /// <param name="projectInfo1">
        /// A <see cref="ProjectInfo"/> containing one instance.
        /// </param>
        /// <param name="projectInfo2">
        /// A <see cref="ProjectInfo"/> containing ProjectVersion instance.
        /// </param>
        /// <returns>
        /// True in case of equal, otherwise false.
        /// </returns>
        public static bool operator ==(ProjectInfo projectInfo1, ProjectInfo projectInfo2)
        {
            // This also returns true when both arguments are null.
            if (object.ReferenceEquals(projectInfo1, projectInfo2))
            {
                return true;
            }

            // The object casts keep these null tests from calling this operator again.
            if ((object)projectInfo1 == null || (object)projectInfo2 == null)
            {
                return false;
            }

            return projectInfo1.Equals(projectInfo2);
        }

        /// <summary>
        /// Use to compare 2 ProjectVersion.
        /// </summary>
        /// <param name="projectInfo1">
        /// A <see cref="ProjectInfo"/> containing one instance.
        /// </param>
        /// <param name="projectInfo2">
        /// A <see cref="ProjectInfo"/> containing ProjectVersion instance.
        /// </param>
        /// <returns>
        /// True in case of NOT equal, otherwise false.
        /// </returns>
        public static bool operator !=(ProjectInfo projectInfo1, ProjectInfo projectInfo2)
        {
            return !(projectInfo1 == projectInfo2);
        }

        /// <summary>
        /// Compare with another object.
        /// </summary>
        /// <param name="other">
        /// Another object.
        /// </param>
        /// <returns>
        /// True in case of equal, otherwise false.
        /// </returns>
        public bool Equals(ProjectInfo other)
        {
            // This goes through operator ==, which casts to object for its null tests, so it does
            // not recurse back into Equals.
            if (other == null)
            {
                return false;
            }

            // Together with the "this.X == null ||" tests below, a null field equals only null. A
            // value here against a null on the other side fails in the Equals call below.
            if (this.Name == null && other.Name != null)
            {
                return false;
            }

            if (this.Path == null && other.Path != null)
            {
                return false;
            }

            if (this.Version == null && other.Version != null)
            {
                return false;
            }

            if (this.Description == null && other.Description != null)
            {
                return false;
            }

            if (this.DeviceId == null && other.DeviceId != null)
            {
                return false;
            }

            // ProjectType is not compared, so two objects that differ only in type are equal.
            if ((this.Name == null || this.Name.Equals(other.Name)) &&
                this.ProjectId.Equals(other.ProjectId) &&
                (this.Path == null || this.Path.Equals(other.Path)) &&
                (this.Version == null || this.Version.Equals(other.Version)) &&
                (this.Description == null || this.Description.Equals(other.Description)) &&
                (this.DeviceId == null || this.DeviceId.Equals(other.DeviceId)) &&
                this.ActivationDate.Equals(other.ActivationDate) &&
                this.ChangedDate.Equals(other.ChangedDate) &&
                this.IsPinned.Equals(other.IsPinned))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compare with another object.
        /// </summary>
        /// <param name="obj">
        /// Another object.
        /// </param>
        /// <returns>
        /// True in case of equal, otherwise false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument or an object of any other type becomes null here and compares
            // unequal.
            return this.Equals(obj as ProjectInfo);
        }

        /// <summary>
        /// Returns the hash code of the object.
        /// </summary>
        /// <returns>
        /// Returns the hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR does not depend on order. The hash must use the same fields that Equals
            // compares, so equal objects get equal hashes. Null fields are skipped, which matches
            // equality, where null equals only null.
            int hashCode = -1;

            hashCode ^= this.ActivationDate.GetHashCode();
            hashCode ^= this.ChangedDate.GetHashCode();

            if (this.Description != null)
            {
                hashCode ^= this.Description.GetHashCode();
            }

            if (this.DeviceId != null)
            {
                hashCode ^= this.DeviceId.GetHashCode();
            }

            hashCode ^= this.IsPinned.GetHashCode();

            if (this.Name != null)
            {
                hashCode ^= this.Name.GetHashCode();
            }

            if (this.Path != null)
            {
                hashCode ^= this.Path.GetHashCode();
            }

            hashCode ^= this.ProjectId.GetHashCode();

            if (this.Version != null)
            {
                hashCode ^= this.Version.GetHashCode();
            }

            return hashCode;
        }

        /// <summary>
        /// Returns a string representing the object.
        /// </summary>
        /// <returns>
        /// Returns the string representing the object.
        /// </returns>
        public override string ToString()
        {
            // Example: Name "Cell" and Version 1.2 give "Cell V1.2". A null Name gives " V1.2".
            return string.Format(CultureInfo.InvariantCulture, "{0} V{1}", this.Name, this.Version);
        }
    }
}
