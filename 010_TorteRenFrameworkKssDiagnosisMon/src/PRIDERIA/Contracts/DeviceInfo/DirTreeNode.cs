namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents an elemet of a directory tree.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts", Name = "Directory")]
    public class DirTreeNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirTreeNode"/> class.
        /// </summary>
        public DirTreeNode()
        {
            this.SubDirectories = new List<DirTreeNode>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirTreeNode"/> class.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        public DirTreeNode(string path)
        {
            this.Path = path;
            this.SubDirectories = new List<DirTreeNode>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirTreeNode"/> class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public DirTreeNode(DirTreeNode source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.Path = source.Path;
            this.CanBeUninstalled = source.CanBeUninstalled;
            // Copies the whole subtree recursively; a null child list becomes empty.
            this.SubDirectories = source.SubDirectories != null
                ? source.SubDirectories.Select(n => new DirTreeNode(n)).ToList()
                : new List<DirTreeNode>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether it can be uninstalled.
        /// </summary>
        /// <remarks>
        /// Indicator whether the directory can be uninstalled
        /// </remarks>
        [DataMember(Name = "CanBeUninstalled", EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public bool CanBeUninstalled { get; set; }

        /// <summary>
        /// Gets the directory name.
        /// </summary>
        public string Name
        {
            get
            {
                char[] separators = { '\\', '/' };
                // Path must not be null. Surrounding spaces and trailing separators go first:
                // "/a/b/" gives "b", "root" gives "root", "/" gives an empty string.
                string trimPath = this.Path.Trim().TrimEnd(separators);
                // LastIndexOfAny gives -1 when no separator remains, so the whole string is
                // returned.
                return trimPath.Substring(trimPath.LastIndexOfAny(separators) + 1);
            }
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        [DataMember(Name = "Path", IsRequired = true, Order = 2)]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the sub directories.
        /// </summary>
        [DataMember(Order = 3)]
        public List<DirTreeNode> SubDirectories { get; set; }
    }
}
