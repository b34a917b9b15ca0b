/*
 * Data-contract enum of 28 physical quantities, numbered 0 to 27 in order and sent by name, under
 * the datacontract.org namespace form rather than "LANDALIARoboter.Contracts".
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/LandaliaRoboter.Contracts.Monitoring")]
public enum PhysicalQuantity
{
	/// <summary>
	/// NoUnit is 0, so it is also what an unset field of this type holds.
	/// </summary>
	[EnumMember]
	NoUnit,
	[EnumMember]
	Time,
	[EnumMember]
	Frequency,
	[EnumMember]
	Length,
	[EnumMember]
	Angle,
	/// <summary>
	/// The next six form linear/angular pairs, each linear member directly before its angular one.
	/// </summary>
	[EnumMember]
	LinearSpeed,
	[EnumMember]
	AngularSpeed,
	[EnumMember]
	LinearAcceleration,
	[EnumMember]
	AngularAcceleration,
	[EnumMember]
	LinearJerk,
	[EnumMember]
	AngularJerk,
	[EnumMember]
	Temperature,
	[EnumMember]
	Current,
	[EnumMember]
	Charge,
	[EnumMember]
	Power,
	[EnumMember]
	Voltage,
	[EnumMember]
	Energy,
	[EnumMember]
	Force,
	[EnumMember]
	Torque,
	[EnumMember]
	Pressure,
	[EnumMember]
	Area,
	[EnumMember]
	Mass,
	[EnumMember]
	Volume,
	[EnumMember]
	AreaInertia,
	[EnumMember]
	LinearMomentum,
	[EnumMember]
	AngularMomentum,
	[EnumMember]
	Stiffness,
	[EnumMember]
	Damping
}
