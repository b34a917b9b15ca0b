namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// BaseAddress has no DataMember, so it is never sent with the contract; the receiving side has
    /// to set it.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DeviceInfo
    {
        public DeviceInfo()
        {
        }

        public DeviceInfo(string id)
            : this(id, string.Empty)
        {
        }

        public DeviceInfo(string id, string cellId)
            : this(id, cellId, Guid.Empty, string.Empty)
        {
        }

        /// <summary>
        /// id must be non-null and non-empty, and a null projectDeviceId throws, while a null
        /// cellId becomes empty. Guid.Empty is stored as an empty project ID, any other Guid in its
        /// hyphenated form.
        /// </summary>
        public DeviceInfo(string id, string cellId, Guid projectId, string projectDeviceId)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (id == string.Empty)
            {
                throw new ArgumentException("id");
            }

            this.Id = id;
            this.CellId = cellId ?? string.Empty;
            this.CurrentProjectId = projectId == Guid.Empty ? string.Empty : projectId.ToString();
            this.CurrentProjectDeviceId = projectDeviceId ?? throw new ArgumentNullException("projectDeviceId");
        }

        /// <summary>
        /// CurrentProjectVersion is shared rather than copied; Version objects are immutable.
        /// </summary>
        public DeviceInfo(DeviceInfo source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.Id = source.Id;
            this.CellId = source.CellId;
            this.CurrentProjectId = source.CurrentProjectId;
            this.CurrentProjectVersion = source.CurrentProjectVersion;
            this.CurrentProjectDeviceId = source.CurrentProjectDeviceId;
            this.BaseAddress = source.BaseAddress;
        }

        /// <summary>
        /// Gets or sets the device base address - usually the IP address.
        /// </summary>
        public string BaseAddress { get; set; }

        /// <summary>
        /// Gets the device cell ID. Usually the serial number.
        /// </summary>
        [DataMember]
        public string CellId { get; set; }

        /// <summary>
        /// Gets the current project device ID.
        /// </summary>
        [DataMember]
        public string CurrentProjectDeviceId { get; set; }

        /// <summary>
        /// Gets the current project ID.
        /// </summary>
        [DataMember]
        public string CurrentProjectId { get; set; }

        /// <summary>
        /// Gets the current project version.
        /// </summary>
        [DataMember]
        public Version CurrentProjectVersion { get; set; }

        /// <summary>
        /// Gets the device ID. The ID is unique within a cell. A device IP address can be used.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        public virtual object Clone()
        {
            return new DeviceInfo(this);
        }

        /// <summary>
        /// A null BaseAddress prints as "?", e.g. "DeviceDescription { ID:r1, IP:?, CellId: }".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "DeviceDescription {{ ID:{0}, IP:{1}, CellId:{2} }}",
                this.Id,
                this.BaseAddress ?? "?",
                this.CellId);
        }
    }
}
