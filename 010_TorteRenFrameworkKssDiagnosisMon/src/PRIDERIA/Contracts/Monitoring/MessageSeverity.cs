/*
 * Flags enum with one bit per severity, from Critical = 1 to Verbose = 0x10, so values combine
 * with bitwise OR.
 */
using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[Flags]
[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum MessageSeverity
{
	/// <summary>
	/// None and All carry no EnumMember.
	/// </summary>
	None = 0,
	[EnumMember]
	Critical = 1,
	[EnumMember]
	Error = 2,
	[EnumMember]
	Warning = 4,
	[EnumMember]
	Information = 8,
	[EnumMember]
	Verbose = 0x10,
	/// <summary>
	/// 1+2+4+8+16 = 31 = 0x1F, the OR of all five marked flags.
	/// </summary>
	All = 0x1F
}
