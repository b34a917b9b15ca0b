/*
 * Reads the KT-Characteristic element into the coefficients a1, a3 and b1 and an optional
 * reference value T_ref.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    public class KTCharacteristicType : ConfigElement<MotorConfig, KTCharacteristicType>
    {
        public KTCharacteristicType(MotorConfig parent) : base(parent)
        {
        }

        public double A1 { get; set; }

        public double A3 { get; set; }

        public double B1 { get; set; }

        public double? Tref { get; set; }

        public override KTCharacteristicType Read(XElement xElement)
        {
            if (xElement?.Name != "KT-Characteristic")
            {
                return null;
            }

            // The three coefficients are required and throw when absent, while T_ref uses a
            // nullable conversion and stays null if missing. The XML attribute names are lower
            // case; the property names are capitalised.
            A1 = (double)xElement.Attribute("a1");
            A3 = (double)xElement.Attribute("a3");
            B1 = (double)xElement.Attribute("b1");
            Tref = (double?)xElement.Attribute("T_ref");
            return this;
        }
    }
}
