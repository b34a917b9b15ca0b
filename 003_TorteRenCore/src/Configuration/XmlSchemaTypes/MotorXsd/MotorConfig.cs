/*
 * Builds the motor description model from a Motor XML document. Parse passes the document root to
 * Read, which fills each section by constructing the matching child type with this instance as
 * parent and calling its Read on the named child element. The child readers shown return null for
 * absent elements, so a missing section appears as a null property. The nested
 * TemperatureModelType holds the coefficients of the TemperatureModel element. No reader catches
 * exceptions, so a missing or malformed required attribute in any section aborts the whole parse.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd
{
    using System.Xml.Linq;
    using System.Linq;

    public class MotorConfig : ConfigElement<object, MotorConfig>
    {
        public MotorConfig() : base(null)
        {
        }

        public BrakeDataType BrakeData { get; set; }

        public EncoderDataType EncoderData { get; set; }

        public EnergyDataType EnergyData { get; set; }

        public IntermediateCircuitVoltageType IntermediateCircuitVoltage { get; set; }

        public KTCharacteristicType KTCharacteristic { get; set; }

        public MotorDataType MotorData { get; set; }

        /// <summary>
        /// Read does not assign MotorFile; it keeps whatever a caller sets.
        /// </summary>
        public string MotorFile { get; set; }

        public SpeedCurrentType[] SpeedCurrentDataAccelerate { get; set; }

        public SpeedCurrentType[] SpeedCurrentDataDecelerate { get; set; }

        public SpeedTorqueDataType SpeedTorqueData { get; set; }

        public TemperatureModelType TemperatureModel { get; set; }

        public string TemperatureSensorType { get; set; }

        public VersionType Version { get; set; }

        /// <summary>
        /// Like MotorFile, XmlFile is not filled from the XML by Read.
        /// </summary>
        public string XmlFile { get; set; }

        public static MotorConfig Parse(XDocument xDocument)
        {
            // A root with another name makes Read's null-conditional check fail, so Parse returns
            // null. A document without a root passes null to Read and also returns null.
            return new MotorConfig().Read(xDocument.Root);
        }

        public override MotorConfig Read(XElement xElement)
        {
            if (xElement?.Name != "Motor")
            {
                return null;
            }

            // Each section is looked up with Element, so only the first child with that name is
            // read and any duplicates are ignored.
            Version = new VersionType(this).Read(xElement.Element("Version"));
            MotorData = new MotorDataType(this).Read(xElement.Element("MotorData"));
            SpeedTorqueData = new SpeedTorqueDataType(this).Read(xElement.Element("SpeedTorqueData"));
            BrakeData = new BrakeDataType(this).Read(xElement.Element("BrakeData"));
            EncoderData = new EncoderDataType(this).Read(xElement.Element("EncoderData"));
            // The ?. operator makes the array null when SpeedCurrentDataAccelerate is absent, but
            // an empty array when the container exists with no SpeedCurrent children; callers must
            // handle both cases.
            SpeedCurrentDataAccelerate = xElement.Element("SpeedCurrentDataAccelerate")?.Elements("SpeedCurrent").Select(x => new SpeedCurrentType(this).Read(x)).ToArray();
            // The deceleration curve follows the same null-versus-empty rule.
            SpeedCurrentDataDecelerate = xElement.Element("SpeedCurrentDataDecelerate")?.Elements("SpeedCurrent").Select(x => new SpeedCurrentType(this).Read(x)).ToArray();
            IntermediateCircuitVoltage = new IntermediateCircuitVoltageType(this).Read(xElement.Element("IntermediateCircuitVoltage"));
            KTCharacteristic = new KTCharacteristicType(this).Read(xElement.Element("KT-Characteristic"));
            EnergyData = new EnergyDataType(this).Read(xElement.Element("EnergyData"));
            // Only the SensorType attribute of TemperatureData is kept, as a string; it is null if
            // either the element or the attribute is missing.
            TemperatureSensorType = (string)xElement.Element("TemperatureData")?.Attribute("SensorType");
            TemperatureModel = new TemperatureModelType(this).Read(xElement.Element("TemperatureModel"));
            return this;
        }

        /// <summary>
        /// Holds every numeric attribute of the TemperatureModel element. The indexed XML names a11
        /// to a33 and b11 to b33 are mirrored one to one in the property names.
        /// </summary>
        public class TemperatureModelType : ConfigElement<MotorConfig, TemperatureModelType>
        {
            public TemperatureModelType(MotorConfig motorConfig) : base(motorConfig)
            {
            }

            public double A11 { get; set; }

            public double A12 { get; set; }

            public double A13 { get; set; }

            public double A21 { get; set; }

            public double A22 { get; set; }

            public double A23 { get; set; }

            public double A31 { get; set; }

            public double A32 { get; set; }

            public double A33 { get; set; }

            public double AlphaCu { get; set; }

            public double B11 { get; set; }

            public double B12 { get; set; }

            public double B13 { get; set; }

            public double B21 { get; set; }

            public double B22 { get; set; }

            public double B23 { get; set; }

            public double B31 { get; set; }

            public double B32 { get; set; }

            public double B33 { get; set; }

            public double C1 { get; set; }

            public double C2 { get; set; }

            public double C3 { get; set; }

            public int CycleTime { get; set; }

            public double D1 { get; set; }

            public double D2 { get; set; }

            public double N0 { get; set; }

            public double N1 { get; set; }

            public double N2 { get; set; }

            public double PBrake { get; set; }

            public double RMot { get; set; }

            public double TCurrent { get; set; }

            public int Version { get; set; }

            public override TemperatureModelType Read(XElement xElement)
            {
                if (xElement?.Name != "TemperatureModel")
                {
                    return null;
                }

                // Every attribute here is required: one missing attribute throws
                // ArgumentNullException and a malformed number throws FormatException, and since
                // MotorConfig.Read does not catch, the whole motor parse fails. Version and
                // CycleTime are integers; the rest are doubles.
                Version = (int)xElement.Attribute("Version");
                // The XML names are lower case (a11) while the properties are capitalised (A11),
                // so renaming either side needs the matching change here.
                A11 = (double)xElement.Attribute("a11");
                A12 = (double)xElement.Attribute("a12");
                A13 = (double)xElement.Attribute("a13");
                A21 = (double)xElement.Attribute("a21");
                A22 = (double)xElement.Attribute("a22");
                A23 = (double)xElement.Attribute("a23");
                A31 = (double)xElement.Attribute("a31");
                A32 = (double)xElement.Attribute("a32");
                A33 = (double)xElement.Attribute("a33");
                B11 = (double)xElement.Attribute("b11");
                B12 = (double)xElement.Attribute("b12");
                B13 = (double)xElement.Attribute("b13");
                B21 = (double)xElement.Attribute("b21");
                B22 = (double)xElement.Attribute("b22");
                B23 = (double)xElement.Attribute("b23");
                B31 = (double)xElement.Attribute("b31");
                B32 = (double)xElement.Attribute("b32");
                B33 = (double)xElement.Attribute("b33");
                C1 = (double)xElement.Attribute("c1");
                C2 = (double)xElement.Attribute("c2");
                C3 = (double)xElement.Attribute("c3");
                D1 = (double)xElement.Attribute("d1");
                D2 = (double)xElement.Attribute("d2");
                N0 = (double)xElement.Attribute("n0");
                N1 = (double)xElement.Attribute("n1");
                N2 = (double)xElement.Attribute("n2");
                RMot = (double)xElement.Attribute("RMot");
                PBrake = (double)xElement.Attribute("PBrake");
                AlphaCu = (double)xElement.Attribute("alphaCu");
                TCurrent = (double)xElement.Attribute("TCurrent");
                CycleTime = (int)xElement.Attribute("CycleTime");
                return this;
            }
        }
    }
}
