/*
 * Data-contract enum of fifteen value kinds, numbered 0 to 14 and sent by name. Its name matches
 * System.ValueType, so code that imports both System and this namespace must qualify it.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/LandaliaRoboter.Contracts.Monitoring")]
public enum ValueType
{
	[EnumMember]
	Bool,
	[EnumMember]
	Char,
	[EnumMember]
	UChar,
	[EnumMember]
	Short,
	[EnumMember]
	UShort,
	[EnumMember]
	Int,
	[EnumMember]
	UInt,
	[EnumMember]
	Int64,
	[EnumMember]
	UInt64,
	[EnumMember]
	Float,
	[EnumMember]
	Double,
	[EnumMember]
	String,
	[EnumMember]
	StdString,
	[EnumMember]
	Enum,
	[EnumMember]
	Bitfield
}
