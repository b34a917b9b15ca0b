using System.CodeDom.Compiler;

namespace Landalia.UaLandaliaRobotics
{
    /// <summary>
    /// A class that declares constants for all DataTypes in the Model Design.
    /// </summary>
    [GeneratedCode("UaModeler", "1.6.5")]
    public static class DataTypes
    {
        /// <summary>
        /// The identifier for the ProModeEnum DataType.
        /// </summary>
        public const uint ProModeEnum = 15019;

        /// <summary>
        /// The identifier for the ProStateEnum DataType.
        /// </summary>
        public const uint ProStateEnum = 15017;

        /// <summary>
        /// The identifier for the ApproachingPointInfo DataType.
        /// </summary>
        public const uint ApproachingPointInfo = 16540;

        /// <summary>
        /// The identifier for the CallStack DataType.
        /// </summary>
        public const uint CallStack = 15022;

        /// <summary>
        /// The identifier for the Pos DataType.
        /// </summary>
        public const uint Pos = 16542;

        /// <summary>
        /// The identifier for the AxisPos DataType.
        /// </summary>
        public const uint AxisPos = 16544;

        /// <summary>
        /// The identifier for the E3Pos DataType.
        /// </summary>
        public const uint E3Pos = 15001;

        /// <summary>
        /// The identifier for the E6Pos DataType.
        /// </summary>
        public const uint E6Pos = 16543;

        /// <summary>
        /// The identifier for the KrlAxis DataType.
        /// </summary>
        public const uint KrlAxis = 15198;

        /// <summary>
        /// The identifier for the E3Axis DataType.
        /// </summary>
        public const uint E3Axis = 15014;

        /// <summary>
        /// The identifier for the E6Axis DataType.
        /// </summary>
        public const uint E6Axis = 15015;

        /// <summary>
        /// The identifier for the LoadData DataType.
        /// </summary>
        public const uint LoadData = 16547;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo DataType.
        /// </summary>
        public const uint ModuleCallerStackInfo = 16548;

        /// <summary>
        /// The identifier for the ModulePointerInfo DataType.
        /// </summary>
        public const uint ModulePointerInfo = 16549;

        /// <summary>
        /// The identifier for the ProgInfo DataType.
        /// </summary>
        public const uint ProgInfo = 15016;

        /// <summary>
        /// The identifier for the ProIP DataType.
        /// </summary>
        public const uint ProIP = 15021;
    }
}
