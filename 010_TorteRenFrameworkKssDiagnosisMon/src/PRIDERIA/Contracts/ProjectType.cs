/*
 * Data-contract enum of six project kinds; None is 0 and the default, and values travel by member
 * name.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;

[DataContract(Namespace = "LANDALIARoboter.Contracts")]
public enum ProjectType
{
	[EnumMember]
	None,
	[EnumMember]
	Project,
	[EnumMember]
	ActiveProject,
	[EnumMember]
	BaseProject,
	[EnumMember]
	InitialProject,
	[EnumMember]
	NotActivatedPackage
}
