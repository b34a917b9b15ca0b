using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.RemoteFiles
{
    /// <summary>
    /// A configuration that holds the remote locations of the data services
    /// </summary>
    [JsonObject]
    public class FileLocationConfig
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileLocationConfig"/> class.
        /// </summary>
        public FileLocationConfig()
        {
            NamespaceTable = new List<string>();
            RemoteConfigurations = new List<RemoteConfiguration>();
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// A table holding the URI's of namespaces. Used when building expanded node ids.
        /// <see cref="ExpandedNodeId"/>
        /// </summary>
        [JsonProperty("namespace_uris")]
        public List<string> NamespaceTable {
            get; set;
        }

        /// <summary>
        /// The remote configurations.
        /// </summary>
        [JsonProperty("remote_configurations")]
        public IList<RemoteConfiguration> RemoteConfigurations {
            get; set;
        }

        #endregion Public Properties
    }
    /// <summary>
    /// One remote share. Serialised with snake_case names, except LogError, which keeps its
    /// property name.
    /// </summary>
    [JsonObject]
    public class RemoteConfiguration
    {
        #region Public Properties
        /// <summary>
        /// The name of the location (Tag in VE or in Media Resource Catalog
        /// </summary>
        [JsonProperty("location_name")]
        public string LocationName {
            get; set;
        }

        /// <summary>
        /// The remote root path where the media resources are mounted on client
        /// </summary>
        [JsonProperty("path")]
        public string Path {
            get; set;
        }

        /// <summary>
        /// The browse path location for this location.  When used with an expanded node id,
        /// the name path should be appended under VirtualRootFolder.
        /// </summary>
        [JsonProperty("browse_path")]
        public QualifiedNameCollection BrowsePath {
            get; set;
        }

        /// <summary>
        /// The date and time of the last sucessfull contact with the remote.
        /// </summary>
        [JsonProperty("last_contact_time")]
        public DateTime LastContactTime {
            get; set;
        }

        /// <summary>
        /// The username for the share
        /// </summary>
        [JsonProperty("username")]
        public string UserName {
            get; set;
        }

        /// <summary>
        /// The password for the share
        /// </summary>
        [JsonProperty("password")]
        public string Password {
            get; set;
        }

        /// <summary>
        /// Indicates that this connection should be logged if an error happens
        /// </summary>
        public bool LogError {
            get; set;
        } = true;
        #endregion Public Properties
    }
}
