/*
 * Data-contract enum of sixteen members, numbered 0 to 15 in order. Values are sent by member
 * name, so a spelling such as Rolleback is part of the wire format and must match the peer.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[DataContract(Name = "ProgressKey", Namespace = "LANDALIARoboter.Contracts")]
public enum ProgressKey
{
	[EnumMember]
	None,
	[EnumMember]
	PreparingInstallation,
	[EnumMember]
	MoveRobotToDefinedPosition,
	[EnumMember]
	ReadyForInstallation,
	[EnumMember]
	StartInstallation,
	[EnumMember]
	ReadyForActivation,
	[EnumMember]
	InstallationCompleted,
	[EnumMember]
	Activated,
	[EnumMember]
	Ready,
	[EnumMember]
	Error,
	[EnumMember]
	Rolleback,
	[EnumMember]
	UserInputExpected,
	[EnumMember]
	ProgressCompensate,
	[EnumMember]
	ProgressCompensateFailed,
	[EnumMember]
	BuildModificationsList,
	[EnumMember]
	KeepAlive
}
