/*
 * Reads the IntermediateCircuitVoltage element's UzkRef and UzkMax attributes as doubles, and
 * returns null for a missing or differently named element.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    public class IntermediateCircuitVoltageType : ConfigElement<MotorConfig, IntermediateCircuitVoltageType>
    {
        public IntermediateCircuitVoltageType(MotorConfig parent) : base(parent)
        {
        }

        public double UzkMax { get; set; }

        public double UzkRef { get; set; }

        public override IntermediateCircuitVoltageType Read(XElement xElement)
        {
            if (xElement?.Name != "IntermediateCircuitVoltage")
            {
                return null;
            }

            // Both attributes are required. The double conversion uses XML number format, so a dot
            // decimal separator is expected regardless of the current culture.
            UzkRef = (double)xElement.Attribute("UzkRef");
            UzkMax = (double)xElement.Attribute("UzkMax");
            return this;
        }
    }
}
