/*
 * Reads the MotorData element's attributes into motor values such as currents, winding resistance,
 * inductance and inertia, and returns null for a missing or differently named element.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;

    public class MotorDataType : ConfigElement<MotorConfig, MotorDataType>
    {
        public MotorDataType(MotorConfig motorConfig) : base(motorConfig)
        {
        }

        public double BackEMF { get; set; }

        public double HoldingCurrent { get; set; }

        public double? HoldingCurrentTime { get; set; }

        public string Id { get; set; }

        public double Kt0Factor { get; set; }

        public double KtFactor { get; set; }

        public double MaximalCurrent { get; set; }

        public double? MaximalCurrentTime { get; set; }

        public double MaximalTemperature { get; set; }

        /// <summary>
        /// MinimalTemperature is not read from the XML, so it keeps this initial 273 unless a
        /// caller assigns it.
        /// </summary>
        public double MinimalTemperature { get; set; } = 273;

        public double NominalCurrent { get; set; }

        public int PolePairNumber { get; set; }

        public double RampUpTime { get; set; }

        public double TorqueOfInertia { get; set; }

        public string Vendor { get; set; }

        public double WindingInductance { get; set; }

        public double WindingResistance { get; set; }

        public override MotorDataType Read(XElement xElement)
        {
            if (xElement?.Name != "MotorData")
            {
                return null;
            }

            // Several XML names differ from the property names: ID maps to Id, KT-Factor to
            // KtFactor and KT0-Factor to Kt0Factor.
            Id = (string)xElement.Attribute("ID");
            Vendor = (string)xElement.Attribute("Vendor");
            // Doubles follow XML number format, so 3.5 parses but a comma decimal such as 3,5 does
            // not.
            MaximalCurrent = (double)xElement.Attribute("MaximalCurrent");
            HoldingCurrent = (double)xElement.Attribute("HoldingCurrent");
            NominalCurrent = (double)xElement.Attribute("NominalCurrent");
            // The two time values use nullable conversions and stay null when absent. Every other
            // numeric attribute is required and throws if missing.
            MaximalCurrentTime = (double?)xElement.Attribute("MaximalCurrentTime");
            HoldingCurrentTime = (double?)xElement.Attribute("HoldingCurrentTime");
            RampUpTime = (double)xElement.Attribute("RampUpTime");
            KtFactor = (double)xElement.Attribute("KT-Factor");
            Kt0Factor = (double)xElement.Attribute("KT0-Factor");
            BackEMF = (double)xElement.Attribute("BackEMF");
            MaximalTemperature = (double)xElement.Attribute("MaximalTemperature");
            TorqueOfInertia = (double)xElement.Attribute("TorqueOfInertia");
            WindingInductance = (double)xElement.Attribute("WindingInductance");
            WindingResistance = (double)xElement.Attribute("WindingResistance");
            // PolePairNumber must be an integer string; text such as 2.0 fails the int conversion
            // with FormatException.
            PolePairNumber = (int)xElement.Attribute("PolePairNumber");
            return this;
        }
    }
}
