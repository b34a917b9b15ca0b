// ReSharper disable InconsistentNaming


namespace TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd
{
	/// <summary>
	/// Three sensor kinds in declaration order: Rotator is 0, Translator 1, Spindle 2.
	/// </summary>
	public enum AxisSensorType
	{
		Rotator,
		Translator,
		Spindle
	}


}
