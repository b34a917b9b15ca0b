/*
 * Three-member pinning action enum; None is 0 and therefore the default.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum ProjectPinningAction
{
	[EnumMember]
	None,
	[EnumMember]
	SetPin,
	[EnumMember]
	RemovePin
}
