namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    /// <summary>
    /// The EnergyData element of a motor file; null when the element is absent.
    /// </summary>
    public class EnergyDataType : ConfigElement<MotorConfig, EnergyDataType>
    {
        public EnergyDataType(MotorConfig parent) : base(parent)
        {
        }

        public override EnergyDataType Read(XElement xElement)
        {
            return xElement?.Name != "EnergyData" ? null : this;
        }
    }
}
