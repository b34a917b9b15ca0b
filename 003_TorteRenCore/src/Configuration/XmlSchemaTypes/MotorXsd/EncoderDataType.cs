namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    /// <summary>
    /// The EncoderData element of a motor file; null when the element is absent.
    /// </summary>
    public class EncoderDataType : ConfigElement<MotorConfig, EncoderDataType>
    {
        public EncoderDataType(MotorConfig parent) : base(parent)
        {
        }

        public override EncoderDataType Read(XElement xElement)
        {
            return xElement?.Name != "EncoderData" ? null : this;
        }
    }
}
