/*
 * Describes the motor of one axis as a component made of bindings. Constant identity values
 * (vendor and model from the tool-motor configuration, empty serial number and product code) sit
 * next to live values: a brake-released flag from one bit of $BRAKE_SIG, two torque-difference
 * elements and the motor temperature. The same axesIndex selects the bit and every array element.
 * Lookups that fail yield null, and since the property setters ignore null the matching entry is
 * then left unset.
 */
using TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables;
using static TorteRen.Framework.Components.KSS.TraceModule;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.SourceProfiles;
using OpcFoundation.UaRobotics;
using NormeTra.UaBase;
using JetBrains.Annotations;
using Range = NormeTra.UaBase.Range;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS.MotionDevice
{
    public class MotorInfo : ComponentInfo
    {
        [NotNull]
        private readonly IDataSourceRepository dsr;

        /// <summary>
        /// Read by GetMotorTemperature for the temperature limits, so it must be assigned before
        /// that call at the end of the constructor.
        /// </summary>
        private ToolMotorType ToolMotor { get; }

        public MotorInfo(string browseName, [NotNull] IDataSourceRepository dataSourceRepository,
            ToolMotorType toolMotor,
            int axesIndex, bool isMainKinematic) :
            base(browseName, browseName)
        {
            // Motors of the main kinematic (machine-internal) and of the others are machinery
            // components alike.
            ComponentType = isMainKinematic ? ComponentUsage.MachineryComponent : ComponentUsage.MachineryComponent;

            var krlVarProfile = KrlVariableSourceProfile.Instance;
            dsr = dataSourceRepository;
            ToolMotor = toolMotor;

            SerialNumber = dsr.CreateBinding(string.Empty, "SerialNumber");
            // A missing MotorConfiguration or MotorData gives a LocalizedText built from null
            // rather than an exception.
            Manufacturer = dsr.CreateBinding(new LocalizedText(toolMotor.MotorConfiguration?.MotorData?.Vendor),
                "Manufacturer");
            Model = dsr.CreateBinding(new LocalizedText(toolMotor.MotorConfiguration?.MotorData?.Id), "Model");
            ProductCode = dsr.CreateBinding(string.Empty, "ProductCode");
            // axesIndex serves both as the bit index into $BRAKE_SIG and as the element index of
            // the torque and temperature arrays.
            BrakeReleased = dsr.GetBinding(krlVarProfile.CreateAddress("@", "$BRAKE_SIG"), v => GetBrakeReleased(v, axesIndex),"BrakeReleased");
            MaxTorqueDifference = dsr.GetBinding(krlVarProfile.CreateAddress("@", "$TORQ_DIFF[]"))?.GetElementBinding((uint) axesIndex)?.SetBrowseName("MaxTorqueDifference").MaskAccessLevel(AccessLevels.CurrentWrite);
            MaxTorqueDifferenceDerivation = dsr.GetBinding(krlVarProfile.CreateAddress("@", "$TORQ_DIFF2[]"))?.GetElementBinding((uint) axesIndex)?.SetBrowseName("MaxTorqueDifferenceDerivation").MaskAccessLevel(AccessLevels.CurrentWrite);
            MotorTemperature = GetMotorTemperature(axesIndex);
        }

        /// <summary>
        /// The bit index equals axesIndex with no offset, unlike the brake-test check in AxisInfo:
        /// a value of 6 (binary 110) gives true for index 1 and false for index 0. BitArray throws
        /// for an index outside 0 to 31.
        /// </summary>
        private static bool GetBrakeReleased(Variant value, int index)
        {
            var bitArray = new System.Collections.BitArray(new[] {(int) value.Value});
            return bitArray[index];
        }

        [CanBeNull]
        private VariableBinding GetMotorTemperature(int axesIndex)
        {
            var krlVarProfile = KrlVariableSourceProfile.Instance;

            // A missing $MOT_TEMP[] element logs an error and returns null, leaving
            // MotorTemperature unset.
            VariableBinding temperature = dsr.GetBinding(krlVarProfile.CreateAddress("@", "$MOT_TEMP[]"))?.GetElementBinding((uint) axesIndex);
            if (temperature == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error($"The motor temperature for axis {axesIndex} is unavailable!");
                return null;
            }

            dsr.CreateBinding(temperature, v => System.Convert.ToDouble(v), "MotorTemperature");
            // Converts the element's int value to double; without motor data this plain binding is
            // returned with no unit or ranges.
            var binding = dsr.CreateBinding(temperature, v => System.Convert.ToDouble(v.GetValue<int>(-1)), "MotorTemperature");
            if (ToolMotor.MotorConfiguration?.MotorData == null)
                return binding;

            // The EU range comes from the configured minimal and maximal motor temperatures, while
            // the instrument range is fixed at 273 to 424 in Kelvin.
            var euRange = dsr.CreateBinding(new Range
            {
                High = ToolMotor.MotorConfiguration.MotorData.MaximalTemperature,
                Low = ToolMotor.MotorConfiguration.MotorData.MinimalTemperature
            }, "EURange");

            var euInformation = dsr.CreateBinding(EngineeringUnits.Kelvin, "EngineeringUnits");
            var instrumentRange = dsr.CreateBinding(new Range
            {
                High = 273 + 151,
                Low = 273 - 0
            }, "InstrumentRange");

            return new AnalogItemBinding(binding, euInformation, euRange, instrumentRange);
        }

        public VariableBinding BrakeReleased
        {
            get => Parameter.TryGetValue("BrakeReleased", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["BrakeReleased"] = value;
            }
        }

        public VariableBinding MaxTorqueDifference
        {
            get => Parameter.TryGetValue("MaxTorqueDifference", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["MaxTorqueDifference"] = value;
            }
        }

        public VariableBinding MaxTorqueDifferenceDerivation
        {
            get => Parameter.TryGetValue("MaxTorqueDifferenceDerivation", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["MaxTorqueDifferenceDerivation"] = value;
            }
        }

        /// <summary>
        ///     Temperature of the motor (highest value of all detected)
        /// </summary>
        public VariableBinding MotorTemperature
        {
            get => Parameter.TryGetValue("MotorTemperature", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["MotorTemperature"] = value;
            }
        }
    }
}
