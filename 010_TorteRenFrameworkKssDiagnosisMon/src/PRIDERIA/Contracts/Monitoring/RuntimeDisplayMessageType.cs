/*
 * Non-flags enum with no zero member; each value equals that of the same-named MessageType member,
 * so a cast maps across.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum RuntimeDisplayMessageType
{
	[EnumMember]
	Info = 1,
	[EnumMember]
	State = 2,
	[EnumMember]
	Quitt = 4,
	[EnumMember]
	Wait = 8,
	[EnumMember]
	Dialog = 0x10,
	[EnumMember]
	Event = 0x20
}
