/*
 * Data-contract enum whose five names, in the same order and so with the same values 0 to 4, match
 * NotifyCollectionChangedAction.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum RuntimeDisplayMessageChangeType
{
	[EnumMember]
	Add,
	[EnumMember]
	Remove,
	[EnumMember]
	Replace,
	[EnumMember]
	Move,
	[EnumMember]
	Reset
}
