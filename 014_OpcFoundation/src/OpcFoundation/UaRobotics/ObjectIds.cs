namespace OpcFoundation.UaRobotics
{
    using System;
    using NormeTra.UaBase;
    using NormeTra.UaSchema;
    using NormeTra.UaServer;

    /// <summary>
    /// A class that declares constants for all Objects in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectIds
    {
        /// <summary>
        /// The identifier for the AxisType_PowerTrainIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId AxisType_PowerTrainIdentifier = new ExpandedNodeId(18344u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_AxisIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_AxisIdentifier = new ExpandedNodeId(18536u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisType_AdditionalLoad Object.
        /// </summary>
        public static readonly ExpandedNodeId AxisType_AdditionalLoad = new ExpandedNodeId(16638u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId AxisType_ParameterSet = new ExpandedNodeId(16602u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_AxisIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_AxisIdentifier_ParameterSet = new ExpandedNodeId(18537u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_GearIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_GearIdentifier = new ExpandedNodeId(16041u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_MotorIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_MotorIdentifier = new ExpandedNodeId(15998u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotorType_DriveIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotorType_DriveIdentifier = new ExpandedNodeId(18763u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotorType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId MotorType_ParameterSet = new ExpandedNodeId(5105u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_MotorIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_MotorIdentifier_ParameterSet = new ExpandedNodeId(15999u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the PowerTrainType_PowerTrainIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId PowerTrainType_PowerTrainIdentifier = new ExpandedNodeId(18613u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_MotionDeviceIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_MotionDeviceIdentifier = new ExpandedNodeId(18964u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_MotionDeviceIdentifier_Axes Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_MotionDeviceIdentifier_Axes = new ExpandedNodeId(19002u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_AdditionalComponents Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_AdditionalComponents = new ExpandedNodeId(16566u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_AdditionalComponents_AdditionalComponentIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_AdditionalComponents_AdditionalComponentIdentifier = new ExpandedNodeId(18310u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_Controllers Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_Controllers = new ExpandedNodeId(5001u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_Controllers_ControllerIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_Controllers_ControllerIdentifier = new ExpandedNodeId(15405u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_SafetyStatesIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_SafetyStatesIdentifier = new ExpandedNodeId(18918u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_SafetyStatesIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_SafetyStatesIdentifier_ParameterSet = new ExpandedNodeId(18919u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType_EmergencyStopFunctions Object.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType_EmergencyStopFunctions = new ExpandedNodeId(17221u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType_EmergencyStopFunctions_EmergencyStopFunctionIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType_EmergencyStopFunctions_EmergencyStopFunctionIdentifier = new ExpandedNodeId(18806u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType_ParameterSet = new ExpandedNodeId(5016u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType_ProtectiveStopFunctions Object.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType_ProtectiveStopFunctions = new ExpandedNodeId(17225u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the SafetyStateType_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId SafetyStateType_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier = new ExpandedNodeId(18809u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_Components Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_Components = new ExpandedNodeId(17252u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_Components_ComponentIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_Components_ComponentIdentifier = new ExpandedNodeId(18813u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_CurrentUser Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_CurrentUser = new ExpandedNodeId(17249u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_ParameterSet = new ExpandedNodeId(5004u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_Software Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_Software = new ExpandedNodeId(15800u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_Software_SoftwareIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_Software_SoftwareIdentifier = new ExpandedNodeId(18847u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_TaskControls Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_TaskControls = new ExpandedNodeId(15826u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_TaskControls_TaskControlIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_TaskControls_TaskControlIdentifier = new ExpandedNodeId(18881u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_TaskControls_TaskControlIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_TaskControls_TaskControlIdentifier_ParameterSet = new ExpandedNodeId(18882u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType_MotionDeviceIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType_MotionDeviceIdentifier = new ExpandedNodeId(19254u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType_MotionDeviceIdentifier_Axes Object.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType_MotionDeviceIdentifier_Axes = new ExpandedNodeId(19292u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType_MotionDeviceIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType_MotionDeviceIdentifier_ParameterSet = new ExpandedNodeId(19255u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType_MotionDeviceIdentifier_PowerTrains Object.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType_MotionDeviceIdentifier_PowerTrains = new ExpandedNodeId(19370u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the TaskControlType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId TaskControlType_ParameterSet = new ExpandedNodeId(15883u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_Controllers_ControllerIdentifier_CurrentUser Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_Controllers_ControllerIdentifier_CurrentUser = new ExpandedNodeId(15440u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_Controllers_ControllerIdentifier_Software Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_Controllers_ControllerIdentifier_Software = new ExpandedNodeId(15483u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_Controllers_ControllerIdentifier_TaskControls Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_Controllers_ControllerIdentifier_TaskControls = new ExpandedNodeId(15518u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_MotionDevices Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_MotionDevices = new ExpandedNodeId(5002u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier = new ExpandedNodeId(15008u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_Axes Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_Axes = new ExpandedNodeId(15062u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_ParameterSet = new ExpandedNodeId(15024u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_PowerTrains Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_MotionDevices_MotionDeviceIdentifier_PowerTrains = new ExpandedNodeId(15208u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_SafetyStates Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_SafetyStates = new ExpandedNodeId(5010u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_SafetyStates_SafetyStateIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_SafetyStates_SafetyStateIdentifier = new ExpandedNodeId(15697u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceSystemType_SafetyStates_SafetyStateIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceSystemType_SafetyStates_SafetyStateIdentifier_ParameterSet = new ExpandedNodeId(15698u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_Axes Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_Axes = new ExpandedNodeId(15305u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_Axes_AxisIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_Axes_AxisIdentifier = new ExpandedNodeId(15743u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_Axes_AxisIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_Axes_AxisIdentifier_ParameterSet = new ExpandedNodeId(15744u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_FlangeLoad Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_FlangeLoad = new ExpandedNodeId(5091u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_ParameterSet = new ExpandedNodeId(5029u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_PowerTrains Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_PowerTrains = new ExpandedNodeId(16443u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the MotionDeviceType_PowerTrains_PowerTrainIdentifier Object.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceType_PowerTrains_PowerTrainIdentifier = new ExpandedNodeId(15905u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_MotionDeviceIdentifier_ParameterSet Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_MotionDeviceIdentifier_ParameterSet = new ExpandedNodeId(18965u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the ControllerType_MotionDeviceIdentifier_PowerTrains Object.
        /// </summary>
        public static readonly ExpandedNodeId ControllerType_MotionDeviceIdentifier_PowerTrains = new ExpandedNodeId(19080u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the Namespaces_OPCUAROBOTICSNamespaceMetadata Object.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_OPCUAROBOTICSNamespaceMetadata = new ExpandedNodeId(15011u, "http://opcfoundation.org/UA/Robotics/");
    }
}
