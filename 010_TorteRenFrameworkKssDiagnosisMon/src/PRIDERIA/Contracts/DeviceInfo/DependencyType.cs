/*
 * Data-contract enum sent by member name under the ".Archive" namespace, which the peer must also
 * use.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[DataContract(Namespace = "LANDALIARoboter.Contracts.Archive")]
public enum DependencyType
{
	[EnumMember]
	Application,
	[EnumMember]
	Option,
	[EnumMember]
	EitherOptions
}
