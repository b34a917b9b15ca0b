/*
 * Reads the SpeedTorqueData element into a series of SpeedTorque points plus a single
 * OperatingPoint and a single HoldingTorque. All of them are stored as the nested SpeedTorqueType,
 * which carries Speed and Torque values.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Linq;
    using System.Xml.Linq;

    public class SpeedTorqueDataType : ConfigElement<MotorConfig, SpeedTorqueDataType>
    {
        public SpeedTorqueDataType(MotorConfig parent) : base(parent)
        {
        }

        public SpeedTorqueType HoldingTorque { get; set; }

        public SpeedTorqueType OperatingPoint { get; set; }

        public SpeedTorqueType[] SpeedTorque { get; set; }

        public override SpeedTorqueDataType Read(XElement xElement)
        {
            if (xElement?.Name != "SpeedTorqueData")
            {
                return null;
            }

            // These calls use a two-argument Read overload that also receives the element name as
            // text. Each SpeedTorque child becomes one array entry, in document order.
            SpeedTorque = xElement.Elements("SpeedTorque").Select(x => new SpeedTorqueType(this).Read(x, "SpeedTorque")).ToArray();
            OperatingPoint = new SpeedTorqueType(this).Read(xElement.Element("OperatingPoint"), "OperatingPoint");
            HoldingTorque = new SpeedTorqueType(this).Read(xElement.Element("HoldingTorque"), "HoldingTorque");
            return this;
        }

        public class SpeedTorqueType : ConfigElement<SpeedTorqueDataType, SpeedTorqueType>
        {
            public SpeedTorqueType(SpeedTorqueDataType parent) : base(parent)
            {
            }

            public double Speed { get; set; }

            public double Torque { get; set; }

            public override SpeedTorqueType Read(XElement xElement)
            {
                // This single-argument override checks neither null nor the element name. It reads
                // Speed and Torque from whatever element it receives, and both attributes are
                // required.
                Speed = (double)xElement.Attribute("Speed");
                Torque = (double)xElement.Attribute("Torque");
                return this;
            }
        }
    }
}
