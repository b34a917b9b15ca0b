/*
 * Flags enum of message kinds; only Info, State, Quitt, Wait and Withdraw carry EnumMember.
 */
using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[Flags]
[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum MessageType
{
	None = 0,
	[EnumMember]
	Info = 1,
	[EnumMember]
	State = 2,
	[EnumMember]
	Quitt = 4,
	[EnumMember]
	Wait = 8,
	Dialog = 0x10,
	Event = 0x20,
	[EnumMember]
	Withdraw = 0x1000,
	/// <summary>
	/// 0x100F is 1+2+4+8+0x1000, so All leaves out Dialog (0x10) and Event (0x20).
	/// </summary>
	All = 0x100F
}
