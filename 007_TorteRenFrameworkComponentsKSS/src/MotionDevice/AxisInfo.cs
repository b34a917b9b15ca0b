/*
 * Describes one robot or external axis as a component whose parameters and properties are data
 * bindings resolved through an IDataSourceRepository. The constructor does all the work. It wraps
 * controller variables for relative speed, scaled speed and position, and builds constant bindings
 * for the asset id, motion profile and gear ratio. It also reads the brake-test activation bit
 * from an XML or INI configuration and, for external axes only, derives IsSync from a bitmask.
 * Speed and position are published as analog items carrying engineering units and ranges, and when
 * a source variable cannot be found the helper returns null and the matching entry is simply never
 * stored.
 */
using System;
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables;
using static TorteRen.Framework.Components.KSS.TraceModule;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.SourceProfiles;
using OpcFoundation.UaRobotics;
using NormeTra.UaBase;
using Range = NormeTra.UaBase.Range;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS.MotionDevice
{
    /// <summary>
    /// Each binding property reads and writes an entry of the base Parameter or Properties
    /// dictionary keyed by its own name. Getters return null for an absent key and setters ignore
    /// null, so a missing source leaves the key absent instead of storing a null entry.
    /// </summary>
    public class AxisInfo : ComponentInfo
    {
        /// <summary>
        /// Handed to the CombinedBinding that merges the two soft-limit values into one EURange for
        /// the position.
        /// </summary>
        private readonly IClock clock;
        /// <summary>
        /// Repository from which every binding of this axis is looked up or created; used by the
        /// constructor and by both binding helpers.
        /// </summary>
        private readonly IDataSourceRepository dsr;

        /// <summary>
        /// TCU (Tool Changing Unit) is not supported as of now.
        /// Therefore, the E consecutive numbering from 0 through 6 needs to be accommodated.
        /// </summary>
        public enum KnownAxesIds
        {
            Unknown = -1,
            None = 0,
            A1 = 1,
            A2 = 2,
            A3 = 3,
            A4 = 4,
            A5 = 5,
            A6 = 6,
            /// <summary>
            /// External axes continue the numbering after A6, so the value doubles as the numeric
            /// element index into $VEL_AXIS_ACT[] and the soft-limit arrays, and the value minus 7
            /// gives the bit index used for IsSync.
            /// </summary>
            E1 = 7,
            E2 = 8,
            E3 = 9,
            E4 = 10,
            E5 = 11,
            E6 = 12
        }

        public enum AxisType
        {
            Linear = 1,
            Spindle = 2,
            Rotary = 3,
            FinallyRotary = 4,
            EndlessRotary = 5
        }

        /// <summary>
        /// Shared instance that turns a variable name into a repository address; every address
        /// built in this class passes "@" as its first argument.
        /// </summary>
        private static readonly KrlVariableSourceProfile KrlVarProfile = KrlVariableSourceProfile.Instance;

        public AxisInfo(string name, IDataSourceRepository dsr, KnownAxesIds axesId, RationalNumber gearRatio,
            double velMax, AxisMotionProfileEnumeration axisType, string brakeTestConfig, string brakeTestConfigIni, bool xmlBrakeTestConfig, IClock clock) :
            base(name, name)
        {
            this.dsr = dsr;
            this.clock = clock;

            AxId = axesId;
            // Constant string binding holding the enum name, such as "A3" or "E1".
            AssetId = dsr.CreateBinding(axesId.ToString(), "AssetId");
            MotionProfile = dsr.CreateBinding(axisType, "MotionProfile");

            // The element index is the enum value itself, so A1 reads element 1 and E1 element 7;
            // if the array variable is absent the chain yields null and the property stays unset.
            ActualSpeedRelative = dsr
                .GetBinding(KrlVarProfile.CreateAddress("@", "$VEL_AXIS_ACT[]"))
                ?.GetElementBinding((uint) axesId)
                ?.SetBrowseName("ActualSpeedRelative")
                .MaskAccessLevel(AccessLevels.CurrentWrite);
            // Any motion profile other than LINEAR, ROTARY and OTHER, including ROTARY_ENDLESS,
            // throws inside this call and so aborts the constructor before position is built.
            ActualSpeed = GetActualSpeedBinding(axisType, axesId, velMax, gearRatio);
            ActualPosition = GetActualPositionBinding(axesId, axisType);
            TransmissionRatio = dsr.CreateBinding(gearRatio, "TransmissionRatio");

            // Both sources yield a string holding an integer bitfield of activated axes, which
            // IsAxisActivated tests for this axis; the XML source reads the AxesActivated
            // attribute through an XPath expression, the INI source a key of the BRAKE_TEST
            // section.
            if (xmlBrakeTestConfig)
            {
                BrakeTestForAxisActivated = dsr.GetBinding(
                    XmlVariableSourceProfile.Instance.CreateAddress(brakeTestConfig,
                        "BrakeTestForAxisActivated",
                        "xp=string(KRCAxes/Braketest/@AxesActivated)"),
                    val => IsAxisActivated((int) axesId, (string) val.Value));
            }
            else
            {
                BrakeTestForAxisActivated = dsr.GetBinding(
                    IniVariableSourceProfile.Instance.CreateAddress(brakeTestConfigIni,
                        "BrakeTestForAxisActivated",
                        "p=BRAKE_TEST/BitfieldAxesActivated"),
                    val => IsAxisActivated((int) axesId, (string) val.Value));
            }

            // Robot axes A1 to A6 return here, so IsSync is set only for external axes and stays
            // null for the others.
            if (axesId < KnownAxesIds.E1)
                return;

            // Reads the variable's initial value once, so IsSync is a constant snapshot rather
            // than a live value; a missing variable or null value falls back to 0, which reports
            // every external axis as synchronous.
            int[] arrBitmask = {(int) (dsr.GetVariable(KrlVarProfile.CreateAddress("@", "$EX_AX_ASYNC"))?.InitialValue.Value ?? 0)};
            var bitArray = new BitArray(arrBitmask);

            // Bit index is the enum value minus E1: E1 = 7 reads bit 0, E6 = 12 reads bit 5. A
            // set bit means asynchronous, hence the negation.
            IsSync = dsr.CreateBinding(!bitArray[(int) axesId - (int) KnownAxesIds.E1], "IsSync");
        }

        /// <summary>
        /// Actual axis speed [º/s] or [mm/s]
        /// </summary>
        public VariableBinding ActualSpeed
        {
            get => Parameter.TryGetValue("ActualSpeed", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["ActualSpeed"] = value;
            }
        }

        /// <summary>
        /// Relative actual axis speed [%] -100…100
        /// </summary>
        public VariableBinding ActualSpeedRelative
        {
            get => Parameter.TryGetValue("ActualSpeedRelative", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["ActualSpeedRelative"] = value;
            }
        }

        /// <summary>
        /// Actual position of the axis [º] or [mm]
        /// </summary>
        public VariableBinding ActualPosition
        {
            get => Parameter.TryGetValue("ActualPosition", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["ActualPosition"] = value;
            }
        }

        /// <summary>
        /// An optional load mounted on that axis (for example to model a hanging movement mass weighing down the axis)
        /// </summary>
        public ComponentInfo AdditionalLoad { get; set; }

        /// <summary>
        /// Axius identifier according to the convention A1-A6, E1-E6. 0 for none/unknown-Axius identifier according to the convention A1-A6, E1-E6. 0 for none / unknown
        /// </summary>
        public VariableBinding AssetId
        {
            get => Properties.TryGetValue("AssetId", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Properties["AssetId"] = value;
            }
        }

        /// <summary>
        /// Index of axis.
        /// </summary>
        public KnownAxesIds AxId { get; }

        /// <summary>
        ///     Brake test for automatic machine test '1': activated; '0': "deactivated"
        /// </summary>
        public VariableBinding BrakeTestForAxisActivated
        {
            get => Parameter.TryGetValue("BrakeTestForAxisActivated", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["BrakeTestForAxisActivated"] = value;
            }
        }

        /// <summary>
        /// True if this axis is synchronous axis, that is the axis runs in synchronization with Base_X6-axis
        /// </summary>
        public VariableBinding IsSync
        {
            get => Parameter.TryGetValue("IsSync", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["IsSync"] = value;
            }
        }

        /// <summary>
        /// Type of axis: Linear, Spindle, Rotary, FinallyRotary or EndlessRotary
        /// </summary>
        public VariableBinding MotionProfile
        {
            get => Properties.TryGetValue("MotionProfile", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Properties["MotionProfile"] = value;
            }
        }

        /// <summary>
        /// Fraction (rational number) that describes the transformation between motor and axis speed. motor-revolutions/axis-revolutions.
        /// Example: 26/121 means: 26 motor revolutions are equal 121 axis revolutions.
        /// </summary>
        public VariableBinding TransmissionRatio
        {
            get => Parameter.TryGetValue("TransmissionRatio", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["TransmissionRatio"] = value;
            }
        }

        /// <summary>
        /// Turns the two values of the CombinedBinding into one range; element 0 ($SOFTP_END)
        /// becomes High and element 1 ($SOFTN_END) Low, matching the array order built in
        /// GetActualPositionBinding. Any other count of values returns null.
        /// </summary>
        private static Range CombineRange(Variant[] values)
        {
            if (values.Length == 2)
                return new Range
                {
                    High = Convert.ToDouble(values[0].Value),
                    Low = Convert.ToDouble(values[1].Value)
                };
            return null;
        }

        /// <summary>
        /// Bit 0 of the field stands for axis id 1, so the mask is 1 shifted by id minus 1 (the
        /// shift binds looser than the subtraction). Example: id 3 and field "5" (binary 101) give
        /// mask 4, and 5 &amp; 4 = 4, so the axis is activated; E1 (id 7) tests bit 6. A string
        /// that does not parse as an integer counts as not activated.
        /// </summary>
        private static bool IsAxisActivated(int id, [NotNull] string bitField)
        {
            return int.TryParse(bitField, out var res) && (res & 1 << id - 1) > 0;
        }

        /// <summary>
        /// Magnitudes below double.Epsilon return exactly 0, any other value is multiplied by the
        /// factor; for example 50 with factor 36 gives 1800.
        /// </summary>
        private static double ScaleVelocity(Variant value, double factor)
        {
            return Math.Abs(Convert.ToDouble(value.Value)) < double.Epsilon ? 0 : Convert.ToDouble(value.Value) * factor;
        }

        [CanBeNull]
        private VariableBinding GetActualPositionBinding(KnownAxesIds axesId, AxisMotionProfileEnumeration axisType)
        {
            EUInformation eu;
            Range instrumentRange = null;
            // The unit and optional instrument range depend on the profile: ROTARY gets degrees
            // and a fixed ±358 range, OTHER degrees with none, LINEAR and ROTARY_ENDLESS
            // millimetres with none; any other value throws.
            switch (axisType)
            {
                case AxisMotionProfileEnumeration.ROTARY:
                    eu = EngineeringUnits.Degree_Unit_Of_Angle;
                    instrumentRange = new Range
                    {
                        High = 358.0,
                        Low = -358.0
                    };
                    break;
                case AxisMotionProfileEnumeration.OTHER:
                    eu = EngineeringUnits.Degree_Unit_Of_Angle;
                    break;
                case AxisMotionProfileEnumeration.LINEAR:
                case AxisMotionProfileEnumeration.ROTARY_ENDLESS:
                    eu = EngineeringUnits.Millimetre;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(axisType), axisType, null);
            }

            // The position is measured in axis coordinates. The display of gear-driven axes is converted according to the axis-specific translation into motor coordinates

            var actualPos = dsr.GetBinding(KrlVarProfile.CreateAddress("@", "$AXIS_ACT_MEAS"))?
                .MaskAccessLevel(AccessLevels.CurrentWrite)
                .GetElementBinding(axesId.ToString())
                ?.SetBrowseName("ActualPosition");
            // Unlike speed and the limits, position is looked up by element name (the enum name
            // such as "A2") rather than by numeric index; when it is unavailable an error is
            // logged and the property stays unset.
            if (actualPos == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error($"The actual position for axis {axesId} is unavailable!");
                return null;
            }

            // Positive and negative software limits at the axis's numeric index supply the
            // EURange; both must exist or no position binding is produced.
            var max = dsr.GetBinding(KrlVarProfile.CreateAddress("@", "$SOFTP_END[]"))
                ?.GetElementBinding((uint) axesId);
            var min = dsr.GetBinding(KrlVarProfile.CreateAddress("@", "$SOFTN_END[]"))
                ?.GetElementBinding((uint) axesId);

            if (max == null || min == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error($"The maximum or minimum position for axis {axesId} is unavailable!");
                return null;
            }

            // The array order {max, min} is what CombineRange relies on to assign High and Low.
            var euRange = new CombinedBinding<Range>(new IVariableInfo[] {max, min}, CombineRange, "EURange", clock);

            // Unit and instrument range are wrapped as constant bindings here; for profiles other
            // than ROTARY the instrument range binding holds null.
            return new AnalogItemBinding(
                actualPos,
                dsr.CreateBinding(eu, "EngineeringUnits"),
                euRange,
                dsr.CreateBinding(instrumentRange, "InstrumentRange")
            );
        }

        [CanBeNull]
        private VariableBinding GetActualSpeedBinding(AxisMotionProfileEnumeration axisType, KnownAxesIds index, double velMax, RationalNumber gearRatio)
        {
            double factor;
            // Scales the percentage in $VEL_AXIS_ACT by velMax/100 and by the inverse of the gear
            // ratio (denominator over numerator). Example: velMax 300 and ratio 1/2 give 3 × 2 =
            // 6.
            var velBaseRatio = velMax / 100 * (gearRatio.Denominator / (double) gearRatio.Numerator);
            EUInformation eu;
            Range instrumentRange = null;
            // The profile picks the conversion: LINEAR multiplies by 1000/60, ROTARY and OTHER by
            // 360/60, and only ROTARY gets a fixed ±27000 instrument range. Continuing the
            // example, ROTARY gives factor 6 × 6 = 36; ROTARY_ENDLESS and any other value throw.
            switch (axisType)
            {
                case AxisMotionProfileEnumeration.LINEAR:
                    factor = velBaseRatio * (1000.0 / 60);
                    eu = EngineeringUnits.Millimetre_Per_Second;
                    break;
                case AxisMotionProfileEnumeration.ROTARY:
                    factor = velBaseRatio * (360.0 / 60);
                    eu = EngineeringUnits.Degree_Per_Second;
                    instrumentRange = new Range
                    {
                        High = 27000.0,
                        Low = -27000.0
                    };
                    break;
                case AxisMotionProfileEnumeration.OTHER:
                    factor = velBaseRatio * (360.0 / 60);
                    eu = EngineeringUnits.Degree_Per_Second;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(axisType), axisType, null);
            }

            // Actual velocity [cm/min] or [°/min]
            var velAxisAct = dsr.GetBinding(KrlVarProfile.CreateAddress("@", "$VEL_AXIS_ACT[]"))?.GetElementBinding((uint) index);

            // Uses the same element of $VEL_AXIS_ACT[] as ActualSpeedRelative; if it is absent an
            // error is logged and ActualSpeed stays unset.
            if (velAxisAct == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error($"The actual speed for axis no {index} is unavailable!");
                return null;
            }

            // Derived binding that applies ScaleVelocity to each raw value, with the factor fixed
            // at construction.
            var selectedVelAxisAct = dsr.CreateBinding(velAxisAct, v => ScaleVelocity(v, factor), "ActualSpeed");


            // The EU range is the raw -100 to 100 percent span times the factor, for example ±3600
            // for factor 36.
            var limits = new Range
            {
                High = factor * 100,
                Low = -factor * 100
            };

            // Without a profile-specific instrument range an empty Range is passed instead of
            // null.
            return new AnalogItemBinding(selectedVelAxisAct, eu, limits, instrumentRange ?? new Range());
        }
    }
}
