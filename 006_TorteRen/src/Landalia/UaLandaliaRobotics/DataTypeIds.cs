namespace Landalia.UaLandaliaRobotics
{
    #region DataType Identifiers
    /// <summary>
    /// A class that declares constants for all DataTypes in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class DataTypeIds
    {
        public static readonly NormeTra.UaBase.ExpandedNodeId ProModeEnum = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ProModeEnum, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ProStateEnum = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ProStateEnum, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ApproachingPointInfo = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ApproachingPointInfo, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId CallStack = new NormeTra.UaBase.ExpandedNodeId(DataTypes.CallStack, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId Pos = new NormeTra.UaBase.ExpandedNodeId(DataTypes.Pos, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId AxisPos = new NormeTra.UaBase.ExpandedNodeId(DataTypes.AxisPos, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Pos = new NormeTra.UaBase.ExpandedNodeId(DataTypes.E3Pos, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Pos = new NormeTra.UaBase.ExpandedNodeId(DataTypes.E6Pos, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId KrlAxis = new NormeTra.UaBase.ExpandedNodeId(DataTypes.KrlAxis, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Axis = new NormeTra.UaBase.ExpandedNodeId(DataTypes.E3Axis, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Axis = new NormeTra.UaBase.ExpandedNodeId(DataTypes.E6Axis, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId LoadData = new NormeTra.UaBase.ExpandedNodeId(DataTypes.LoadData, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ModuleCallerStackInfo = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ModuleCallerStackInfo, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ModulePointerInfo = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ModulePointerInfo, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ProgInfo = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ProgInfo, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId ProIP = new NormeTra.UaBase.ExpandedNodeId(DataTypes.ProIP, Namespaces.UaLandaliaRobotics);
    }
    #endregion

    #region Method Identifiers
    /// <summary>
    /// A class that declares constants for the Methods in the Model Design that the server dispatches.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class MethodIds
    {
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_CustomerInfo_Add = new NormeTra.UaBase.ExpandedNodeId(Methods.DeviceSet_MotionDeviceSystem_CustomerInfo_Add, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_CustomerInfo_Delete = new NormeTra.UaBase.ExpandedNodeId(Methods.DeviceSet_MotionDeviceSystem_CustomerInfo_Delete, Namespaces.UaLandaliaRobotics);
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId = new NormeTra.UaBase.ExpandedNodeId(Methods.DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId, Namespaces.UaLandaliaRobotics);
    }
    #endregion
}
