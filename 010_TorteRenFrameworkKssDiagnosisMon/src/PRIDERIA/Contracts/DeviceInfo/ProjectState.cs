/*
 * Data-contract enum of seven states; None is 0 and the default, and the serializer sends names,
 * not numbers.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum ProjectState
{
	[EnumMember]
	None,
	[EnumMember]
	Active,
	[EnumMember]
	ReadyForActivation,
	[EnumMember]
	ReadyForInstallation,
	[EnumMember]
	Deployed,
	[EnumMember]
	Error,
	[EnumMember]
	Rollback
}
