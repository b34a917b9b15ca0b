/*
 * Reads one SpeedCurrent point, a required Speed and Current pair, which MotorConfig uses for its
 * acceleration and deceleration curves; a missing or differently named element returns null.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    public class SpeedCurrentType : ConfigElement<MotorConfig, SpeedCurrentType>
    {
        public SpeedCurrentType(MotorConfig parent) : base(parent)
        {
        }

        public double Current { get; set; }

        public double Speed { get; set; }

        public override SpeedCurrentType Read(XElement xElement)
        {
            if (xElement?.Name != "SpeedCurrent")
            {
                return null;
            }

            Speed = (double)xElement.Attribute("Speed");
            Current = (double)xElement.Attribute("Current");
            return this;
        }
    }
}
