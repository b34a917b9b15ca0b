namespace OpcFoundation.UaRobotics
{
    using NormeTra.UaBase;
    using NormeTra.UaSchema;
    using NormeTra.UaServer;

    /// <summary>
    /// A class that declares constants for all ObjectTypes in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectTypeIds
    {
        /// <summary>
        /// The identifier for the EmergencyStopFunctionType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId EmergencyStopFunctionType = new ExpandedNodeId(17230u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the LoadType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId LoadType = new ExpandedNodeId(1018u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProtectiveStopFunctionType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId ProtectiveStopFunctionType = new ExpandedNodeId(17233u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId AxisType = new ExpandedNodeId(16601u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType = new ExpandedNodeId(1003u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the AuxiliaryComponentType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId AuxiliaryComponentType = new ExpandedNodeId(17725u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the DriveType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId DriveType = new ExpandedNodeId(17793u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the GearType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId GearType = new ExpandedNodeId(1022u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType = new ExpandedNodeId(1002u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType = new ExpandedNodeId(1004u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotorType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId MotorType = new ExpandedNodeId(1019u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType = new ExpandedNodeId(16794u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType = new ExpandedNodeId(1013u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType = new ExpandedNodeId(1011u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the UserType ObjectType.
        /// </summary>
        public static readonly ExpandedNodeId UserType = new ExpandedNodeId(18175u, "http://opcfoundation.org/UA/Robotics/");
    }
}
