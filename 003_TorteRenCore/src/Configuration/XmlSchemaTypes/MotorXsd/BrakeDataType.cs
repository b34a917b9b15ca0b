namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    /// <summary>
    /// The BrakeData element of a motor file; null when the element is absent.
    /// </summary>
    public class BrakeDataType : ConfigElement<MotorConfig, BrakeDataType>
    {
        public BrakeDataType(MotorConfig parent) : base(parent)
        {
        }

        public override BrakeDataType Read(XElement xElement)
        {
            return xElement?.Name != "BrakeData" ? null : this;
        }
    }
}
