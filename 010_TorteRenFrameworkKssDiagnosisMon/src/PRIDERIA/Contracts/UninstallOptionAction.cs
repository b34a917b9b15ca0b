/*
 * Values are -1, 1 and 99; no member is 0, so an unset field holds no named value.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum UninstallOptionAction
{
	[EnumMember]
	Failed = -1,
	[EnumMember]
	Succeed = 1,
	[EnumMember]
	NeedReboot = 99
}
