namespace TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Root of an axis file (Mada/NGAxis/&lt;axis&gt;.xml): the motors of the axis, each naming
    /// its motor file.
    /// </summary>
    public class AxisConfig : ConfigElement<object, AxisConfig>
    {
        public AxisConfig() : base(null)
        {
        }

        /// <summary>
        /// Document order; empty when the axis has no ToolMotor elements.
        /// </summary>
        public IEnumerable<ToolMotorType> ToolMotor { get; private set; } = new List<ToolMotorType>();

        public string XmlFile { get; set; }

        /// <summary>
        /// Returns null when the document root is not named NGAxis.
        /// </summary>
        public static AxisConfig Parse(XDocument xDocument)
        {
            return new AxisConfig().Read(xDocument.Root);
        }

        public override AxisConfig Read(XElement xElement)
        {
            if (xElement?.Name != "NGAxis")
            {
                return null;
            }

            ToolMotor = xElement.Elements("ToolMotor").Select(x => new ToolMotorType(this).Read(x)).ToList();
            return this;
        }
    }
}
