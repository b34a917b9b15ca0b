namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>Represents option used by LANDALIA robot controller.</summary>
	[DataContract(Namespace = "LANDALIARoboter.Contracts")]
	public class FullOptionData : TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo.OptionData
	{
		/// <summary>Initializes a new instance of the <see cref="FullOptionData" /> class.</summary>
		public FullOptionData()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="FullOptionData" /> class.</summary>
		public FullOptionData(TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo.OptionData optionData) : base(optionData)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="FullOptionData" /> class.</summary>
		public FullOptionData(FullOptionData optionData): base(optionData)
		{
			// The SupportedTargetVersions array is shared with the source, not cloned. Error is
			// not copied, and because it has no DataMember it is not serialized either.
			CanDownloaded = optionData.CanDownloaded;
			IsInstalled = optionData.IsInstalled;
			SupportedTargetVersions = optionData.SupportedTargetVersions;
		}

		/// <summary>Initializes a new instance of the <see cref="FullOptionData" /> class.</summary>
		/// <param name="name">The option name.</param>
		/// <param name="version">The version.</param>
		public FullOptionData(string name, string version) : base(name, version)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="FullOptionData" /> class.</summary>
		/// <param name="name">The option name.</param>
		/// <param name="version">The version.</param>
		/// <param name="canDownloaded">The information whether this option can be downloaded or not.</param>
		/// <param name="isInstalled">The information whether this option is installed or not.</param>
		public FullOptionData(string name, string version, bool canDownloaded, bool isInstalled) : base(name, version)
		{
			// SupportedTargetVersions stays null here. Members marked IsRequired = false keep
			// false or null when missing from serialized data.
			CanDownloaded = canDownloaded;
			IsInstalled = isInstalled;
		}

		/// <summary>Gets an instance member stating if it is possible to download the option.</summary>
		[DataMember(IsRequired = false)]
		public bool CanDownloaded { get; set; }

		/// <summary>Error</summary>
		public Exception Error { get; set; }

		/// <summary>Gets an instance member stating if the option is installed.</summary>
		[DataMember(IsRequired = false)]
		public bool IsInstalled { get; set; }

		/// <summary>Gets or sets the supported target versions.</summary>
		/// <value>The supported target versions.</value>
		[DataMember(IsRequired = false)]
		public string[] SupportedTargetVersions { get; set; }
	}
}
