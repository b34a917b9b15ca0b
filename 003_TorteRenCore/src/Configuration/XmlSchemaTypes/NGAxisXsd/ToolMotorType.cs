namespace TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd
{
    using System.Xml.Linq;
    using TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd;

    /// <summary>
    /// One motor of an axis. MotorFile is optional; MotorConfiguration is filled by the caller
    /// from that file.
    /// </summary>
    public class ToolMotorType : ConfigElement<AxisConfig, ToolMotorType>
    {
        public ToolMotorType(AxisConfig parent) : base(parent)
        {
        }

        public MotorConfig MotorConfiguration { get; set; }

        public string MotorFile { get; private set; }

        public override ToolMotorType Read(XElement xElement)
        {
            if (xElement?.Name != "ToolMotor")
            {
                return null;
            }

            MotorFile = (string)xElement.Attribute("MotorFile");
            return this;
        }
    }
}
