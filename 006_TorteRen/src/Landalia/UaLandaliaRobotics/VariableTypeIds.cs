namespace Landalia.UaLandaliaRobotics
{
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using NormeTra.UaBase;

    #region VariableType Identifiers

    /// <summary>
    /// A class that declares constants for all VariableTypes in the model.
    /// </summary>
    [GeneratedCode("UaModeler", "1.6.5")]
    public static class VariableTypeIds
    {
        /// <summary>
        /// The numeric identifier for the ApproachingPointInfoType variable type.
        /// </summary>
        public static readonly ExpandedNodeId ApproachingPointInfoType = new ExpandedNodeId(16515, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the AxisPosType variable type.
        /// </summary>
        public static readonly ExpandedNodeId AxisPosType = new ExpandedNodeId(16506, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the E3AxisType variable type.
        /// </summary>
        public static readonly ExpandedNodeId E3AxisType = new ExpandedNodeId(15093, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the E3PosType variable type.
        /// </summary>
        public static readonly ExpandedNodeId E3PosType = new ExpandedNodeId(15116, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the E6AxisType variable type.
        /// </summary>
        public static readonly ExpandedNodeId E6AxisType = new ExpandedNodeId(15103, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the E6PosType variable type.
        /// </summary>
        public static readonly ExpandedNodeId E6PosType = new ExpandedNodeId(16508, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the KrlAxisType variable type.
        /// </summary>
        public static readonly ExpandedNodeId KrlAxisType = new ExpandedNodeId(15132, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the LoadDataType variable type.
        /// </summary>
        public static readonly ExpandedNodeId LoadDataType = new ExpandedNodeId(16482, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the ModuleCallerStackInfoType variable type.
        /// </summary>
        public static readonly ExpandedNodeId ModuleCallerStackInfoType = new ExpandedNodeId(16473, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the ModulePointerInfoType variable type.
        /// </summary>
        public static readonly ExpandedNodeId ModulePointerInfoType = new ExpandedNodeId(16479, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the PosType variable type.
        /// </summary>
        public static readonly ExpandedNodeId PosType = new ExpandedNodeId(16503, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the SignalVariableType variable type.
        /// </summary>
        public static readonly ExpandedNodeId SignalVariableType = new ExpandedNodeId(16524, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the SignalAnalogVariableType variable type.
        /// </summary>
        public static readonly ExpandedNodeId SignalAnalogVariableType = new ExpandedNodeId(16534, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the SignalBinaryVariableType variable type.
        /// </summary>
        public static readonly ExpandedNodeId SignalBinaryVariableType = new ExpandedNodeId(16531, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The numeric identifier for the SignalDigitalVariableType variable type.
        /// </summary>
        public static readonly ExpandedNodeId SignalDigitalVariableType = new ExpandedNodeId(16527, "http://landalia.com/UA/Robotics/");
    }
    #endregion
}
