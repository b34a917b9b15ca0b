using Opc.Ua;

namespace Landalia.UaLandaliaRobotics
{
    #region Variables Identifiers
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class VariableIds
    {
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceUri = new ExpandedNodeId(15775u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceVersion = new ExpandedNodeId(15776u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespacePublicationDate = new ExpandedNodeId(15777u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_IsNamespaceSubset = new ExpandedNodeId(15778u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_StaticNodeIdTypes = new ExpandedNodeId(15779u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_StaticNumericNodeIdRange = new ExpandedNodeId(15780u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_StaticStringNodeIdPattern = new ExpandedNodeId(15781u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Size = new ExpandedNodeId(15783u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Writable = new ExpandedNodeId(15784u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_UserWritable = new ExpandedNodeId(15785u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_OpenCount = new ExpandedNodeId(15786u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open_InputArguments = new ExpandedNodeId(15789u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open_OutputArguments = new ExpandedNodeId(15790u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Close_InputArguments = new ExpandedNodeId(15792u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read_InputArguments = new ExpandedNodeId(15794u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read_OutputArguments = new ExpandedNodeId(15795u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Write_InputArguments = new ExpandedNodeId(15797u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition_InputArguments = new ExpandedNodeId(15799u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition_OutputArguments = new ExpandedNodeId(15800u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_SetPosition_InputArguments = new ExpandedNodeId(15802u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_DefaultRolePermissions = new ExpandedNodeId(15804u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_DefaultUserRolePermissions = new ExpandedNodeId(15805u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_DefaultAccessRestrictions = new ExpandedNodeId(15806u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_Locked = new ExpandedNodeId(16134u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_LockingClient = new ExpandedNodeId(16143u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_LockingUser = new ExpandedNodeId(16144u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_RemainingLockTime = new ExpandedNodeId(16145u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_InitLock_InputArguments = new ExpandedNodeId(16147u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_InitLock_OutputArguments = new ExpandedNodeId(16148u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_RenewLock_OutputArguments = new ExpandedNodeId(16150u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_ExitLock_OutputArguments = new ExpandedNodeId(16215u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_BreakLock_OutputArguments = new ExpandedNodeId(16218u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_Locked = new ExpandedNodeId(16283u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_LockingClient = new ExpandedNodeId(16284u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_LockingUser = new ExpandedNodeId(16285u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(16286u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(16288u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(16289u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(16296u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(16298u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(16300u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Manufacturer = new ExpandedNodeId(16301u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Model = new ExpandedNodeId(16307u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ProductCode = new ExpandedNodeId(16311u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_SerialNumber = new ExpandedNodeId(16314u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_MotionDeviceCategory = new ExpandedNodeId(16319u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ParameterSet_SpeedOverride = new ExpandedNodeId(16322u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_Locked = new ExpandedNodeId(16495u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingClient = new ExpandedNodeId(16496u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingUser = new ExpandedNodeId(16497u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(16518u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(16520u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(16521u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(16523u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18329u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18331u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_MotionProfile = new ExpandedNodeId(18373u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass = new ExpandedNodeId(18375u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass_EngineeringUnits = new ExpandedNodeId(18380u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates = new ExpandedNodeId(18384u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation = new ExpandedNodeId(18391u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_X = new ExpandedNodeId(18624u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Y = new ExpandedNodeId(18625u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Z = new ExpandedNodeId(18626u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_A = new ExpandedNodeId(18627u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_B = new ExpandedNodeId(18628u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_C = new ExpandedNodeId(18629u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_X = new ExpandedNodeId(18632u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Y = new ExpandedNodeId(18633u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Z = new ExpandedNodeId(18634u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition = new ExpandedNodeId(18635u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition_EngineeringUnits = new ExpandedNodeId(18640u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualSpeed_EngineeringUnits = new ExpandedNodeId(18646u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualAcceleration_EngineeringUnits = new ExpandedNodeId(18652u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_Locked = new ExpandedNodeId(18662u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingClient = new ExpandedNodeId(18663u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingUser = new ExpandedNodeId(18664u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18665u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18667u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18668u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18670u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18672u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18674u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass = new ExpandedNodeId(18690u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass_EngineeringUnits = new ExpandedNodeId(18695u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates = new ExpandedNodeId(18697u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation = new ExpandedNodeId(18699u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_X = new ExpandedNodeId(18704u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Y = new ExpandedNodeId(18705u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Z = new ExpandedNodeId(18706u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_A = new ExpandedNodeId(18707u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_B = new ExpandedNodeId(18708u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_C = new ExpandedNodeId(18709u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_X = new ExpandedNodeId(18712u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Y = new ExpandedNodeId(18713u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Z = new ExpandedNodeId(18714u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_Locked = new ExpandedNodeId(18724u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingClient = new ExpandedNodeId(18725u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingUser = new ExpandedNodeId(18726u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18727u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18729u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18730u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18732u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18734u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18736u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_Locked = new ExpandedNodeId(18760u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_LockingClient = new ExpandedNodeId(18761u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_LockingUser = new ExpandedNodeId(18762u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18763u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18765u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18766u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18768u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18770u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18772u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Manufacturer = new ExpandedNodeId(18773u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Model = new ExpandedNodeId(18775u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ProductCode = new ExpandedNodeId(18779u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_SerialNumber = new ExpandedNodeId(18782u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_CurrentUser_Level = new ExpandedNodeId(18788u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_Locked = new ExpandedNodeId(18799u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingClient = new ExpandedNodeId(18800u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingUser = new ExpandedNodeId(18801u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18802u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18804u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18805u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18807u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18809u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18811u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_Locked = new ExpandedNodeId(18835u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingClient = new ExpandedNodeId(18836u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingUser = new ExpandedNodeId(18837u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18838u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18840u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18841u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18843u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18845u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18847u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Manufacturer = new ExpandedNodeId(18848u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Model = new ExpandedNodeId(18850u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_SoftwareRevision = new ExpandedNodeId(18852u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_Locked = new ExpandedNodeId(18871u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingClient = new ExpandedNodeId(18872u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingUser = new ExpandedNodeId(18873u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18874u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18876u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18877u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18879u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18881u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18883u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ComponentName = new ExpandedNodeId(18897u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName = new ExpandedNodeId(18898u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded = new ExpandedNodeId(18899u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_TotalEnergyConsumption_EngineeringUnits = new ExpandedNodeId(18909u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_CabinetFanSpeed_EngineeringUnits = new ExpandedNodeId(18915u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_CPUFanSpeed_EngineeringUnits = new ExpandedNodeId(18921u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_InputVoltage_EngineeringUnits = new ExpandedNodeId(18927u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_Temperature_EngineeringUnits = new ExpandedNodeId(18933u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_Locked = new ExpandedNodeId(18943u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_LockingClient = new ExpandedNodeId(18944u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_LockingUser = new ExpandedNodeId(18945u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(18946u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(18948u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(18949u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(18951u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(18953u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(18955u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Name = new ExpandedNodeId(18972u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Active = new ExpandedNodeId(18973u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Name = new ExpandedNodeId(18976u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Enabled = new ExpandedNodeId(18977u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Active = new ExpandedNodeId(18978u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_OperationalMode = new ExpandedNodeId(18979u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_EmergencyStop = new ExpandedNodeId(18980u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_ProtectiveStop = new ExpandedNodeId(18981u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_Locked = new ExpandedNodeId(19080u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_LockingClient = new ExpandedNodeId(19081u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_LockingUser = new ExpandedNodeId(19082u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_RemainingLockTime = new ExpandedNodeId(19083u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_InitLock_InputArguments = new ExpandedNodeId(19085u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_InitLock_OutputArguments = new ExpandedNodeId(19086u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19088u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19090u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19092u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Manufacturer = new ExpandedNodeId(19093u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Model = new ExpandedNodeId(19095u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ProductCode = new ExpandedNodeId(19099u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_SerialNumber = new ExpandedNodeId(19102u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_CurrentUser_Level = new ExpandedNodeId(19108u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_Locked = new ExpandedNodeId(19119u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_LockingClient = new ExpandedNodeId(19120u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_LockingUser = new ExpandedNodeId(19121u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(19122u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(19124u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(19125u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19127u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19129u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19131u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_Locked = new ExpandedNodeId(19155u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_LockingClient = new ExpandedNodeId(19156u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_LockingUser = new ExpandedNodeId(19157u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(19158u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(19160u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(19161u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19163u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19165u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19167u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Manufacturer = new ExpandedNodeId(19168u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Model = new ExpandedNodeId(19170u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_SoftwareRevision = new ExpandedNodeId(19172u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_Locked = new ExpandedNodeId(19191u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_LockingClient = new ExpandedNodeId(19192u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_LockingUser = new ExpandedNodeId(19193u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(19194u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(19196u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(19197u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19199u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19201u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19203u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ComponentName = new ExpandedNodeId(19217u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName = new ExpandedNodeId(19218u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded = new ExpandedNodeId(19219u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_TotalEnergyConsumption_EngineeringUnits = new ExpandedNodeId(19229u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_CabinetFanSpeed_EngineeringUnits = new ExpandedNodeId(19235u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_CPUFanSpeed_EngineeringUnits = new ExpandedNodeId(19241u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_InputVoltage_EngineeringUnits = new ExpandedNodeId(19247u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_Temperature_EngineeringUnits = new ExpandedNodeId(19253u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_Locked = new ExpandedNodeId(19263u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_LockingClient = new ExpandedNodeId(19264u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_LockingUser = new ExpandedNodeId(19265u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RemainingLockTime = new ExpandedNodeId(19266u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock_InputArguments = new ExpandedNodeId(19268u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock_OutputArguments = new ExpandedNodeId(19269u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19271u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19273u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19275u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet_HostName = new ExpandedNodeId(19280u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet_IpAddress = new ExpandedNodeId(19281u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_InputArguments = new ExpandedNodeId(19291u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_OutputArguments = new ExpandedNodeId(19292u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_InputArguments = new ExpandedNodeId(19294u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_OutputArguments = new ExpandedNodeId(19295u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19297u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_InputArguments = new ExpandedNodeId(19299u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_OutputArguments = new ExpandedNodeId(19300u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_InputArguments = new ExpandedNodeId(19303u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_OutputArguments = new ExpandedNodeId(19304u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_InputArguments = new ExpandedNodeId(19306u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_OutputArguments = new ExpandedNodeId(19307u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19309u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_InputArguments = new ExpandedNodeId(19311u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_OutputArguments = new ExpandedNodeId(19312u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_InputArguments = new ExpandedNodeId(19315u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_OutputArguments = new ExpandedNodeId(19316u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_InputArguments = new ExpandedNodeId(19318u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_OutputArguments = new ExpandedNodeId(19319u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19321u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_InputArguments = new ExpandedNodeId(19323u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_OutputArguments = new ExpandedNodeId(19324u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_InputArguments = new ExpandedNodeId(19327u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_OutputArguments = new ExpandedNodeId(19328u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_InputArguments = new ExpandedNodeId(19330u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_OutputArguments = new ExpandedNodeId(19331u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19333u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_InputArguments = new ExpandedNodeId(19335u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_OutputArguments = new ExpandedNodeId(19336u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_InputArguments = new ExpandedNodeId(19340u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_OutputArguments = new ExpandedNodeId(19341u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_InputArguments = new ExpandedNodeId(19343u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_OutputArguments = new ExpandedNodeId(19344u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19346u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_InputArguments = new ExpandedNodeId(19348u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_OutputArguments = new ExpandedNodeId(19349u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_InputArguments = new ExpandedNodeId(19352u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_OutputArguments = new ExpandedNodeId(19353u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_InputArguments = new ExpandedNodeId(19355u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_OutputArguments = new ExpandedNodeId(19356u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19358u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_InputArguments = new ExpandedNodeId(19360u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_OutputArguments = new ExpandedNodeId(19361u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_InputArguments = new ExpandedNodeId(19364u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_OutputArguments = new ExpandedNodeId(19365u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_InputArguments = new ExpandedNodeId(19367u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_OutputArguments = new ExpandedNodeId(19368u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(19370u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_InputArguments = new ExpandedNodeId(19372u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_OutputArguments = new ExpandedNodeId(19373u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_InputArguments = new ExpandedNodeId(15003u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_OutputArguments = new ExpandedNodeId(15004u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_InputArguments = new ExpandedNodeId(15006u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_OutputArguments = new ExpandedNodeId(15007u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(15009u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_InputArguments = new ExpandedNodeId(15011u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_OutputArguments = new ExpandedNodeId(15012u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState = new ExpandedNodeId(19375u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState_Id = new ExpandedNodeId(19376u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_KRCDiag_LastTransition_Id = new ExpandedNodeId(19381u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_KRCDiag_ResultId = new ExpandedNodeId(19388u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_Locked = new ExpandedNodeId(19399u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_LockingClient = new ExpandedNodeId(19400u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_LockingUser = new ExpandedNodeId(19401u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RemainingLockTime = new ExpandedNodeId(19402u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock_InputArguments = new ExpandedNodeId(19404u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock_OutputArguments = new ExpandedNodeId(19405u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RenewLock_OutputArguments = new ExpandedNodeId(19407u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_ExitLock_OutputArguments = new ExpandedNodeId(19409u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_BreakLock_OutputArguments = new ExpandedNodeId(19411u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Manufacturer = new ExpandedNodeId(19412u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Model = new ExpandedNodeId(19414u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_SoftwareRevision = new ExpandedNodeId(19416u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Memory = new ExpandedNodeId(19426u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_InstallationDate = new ExpandedNodeId(19427u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_SystemProcesses = new ExpandedNodeId(19435u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalCpuUsage = new ExpandedNodeId(19436u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalMemoryUse = new ExpandedNodeId(19437u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_CurrentState = new ExpandedNodeId(19439u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_CurrentState_Id = new ExpandedNodeId(19440u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_LastTransition_Id = new ExpandedNodeId(19445u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_ResultId = new ExpandedNodeId(19452u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Configuration = new ExpandedNodeId(19453u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_CurrentMode = new ExpandedNodeId(19454u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_DropFolderName = new ExpandedNodeId(19455u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Name = new ExpandedNodeId(19456u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Start_InputArguments = new ExpandedNodeId(19458u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ParameterSet_ControllerUpTime = new ExpandedNodeId(19466u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_Add_InputArguments = new ExpandedNodeId(18984u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_Add_OutputArguments = new ExpandedNodeId(18985u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_Delete_InputArguments = new ExpandedNodeId(18987u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_DeleteByNodeId_InputArguments = new ExpandedNodeId(18990u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_Locked = new ExpandedNodeId(15311u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_LockingClient = new ExpandedNodeId(15312u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_LockingUser = new ExpandedNodeId(15313u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_RemainingLockTime = new ExpandedNodeId(15314u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_InitLock_InputArguments = new ExpandedNodeId(15316u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_InitLock_OutputArguments = new ExpandedNodeId(15317u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_RenewLock_OutputArguments = new ExpandedNodeId(15319u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_ExitLock_OutputArguments = new ExpandedNodeId(15321u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Lock_BreakLock_OutputArguments = new ExpandedNodeId(15323u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_Name = new ExpandedNodeId(15324u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame = new ExpandedNodeId(15325u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates = new ExpandedNodeId(17221u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation = new ExpandedNodeId(17223u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_X = new ExpandedNodeId(17228u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Y = new ExpandedNodeId(17229u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Z = new ExpandedNodeId(17230u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_A = new ExpandedNodeId(17231u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_B = new ExpandedNodeId(17232u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_C = new ExpandedNodeId(17233u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint = new ExpandedNodeId(15334u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates = new ExpandedNodeId(17234u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation = new ExpandedNodeId(17236u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_X = new ExpandedNodeId(17241u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Y = new ExpandedNodeId(17242u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Z = new ExpandedNodeId(17243u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_A = new ExpandedNodeId(17244u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_B = new ExpandedNodeId(17245u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_C = new ExpandedNodeId(17246u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem = new ExpandedNodeId(15343u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates = new ExpandedNodeId(17247u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation = new ExpandedNodeId(17249u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_X = new ExpandedNodeId(17254u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Y = new ExpandedNodeId(17255u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Z = new ExpandedNodeId(17256u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_A = new ExpandedNodeId(17257u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_B = new ExpandedNodeId(17258u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_C = new ExpandedNodeId(17259u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_ToolMountingPosition = new ExpandedNodeId(15352u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame = new ExpandedNodeId(15353u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates = new ExpandedNodeId(17260u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation = new ExpandedNodeId(17262u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_X = new ExpandedNodeId(17267u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Y = new ExpandedNodeId(17268u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Z = new ExpandedNodeId(17269u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_A = new ExpandedNodeId(17270u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_B = new ExpandedNodeId(17271u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_C = new ExpandedNodeId(17272u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_CurrentState_Id = new ExpandedNodeId(15809u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_LastTransition_Id = new ExpandedNodeId(15814u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_ResultId = new ExpandedNodeId(15858u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_Init_StateNumber = new ExpandedNodeId(15860u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_Result_StateNumber = new ExpandedNodeId(15861u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId FileResultStateMachineType_Error_StateNumber = new ExpandedNodeId(15863u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_CurrentState_Id = new ExpandedNodeId(15680u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_LastTransition_Id = new ExpandedNodeId(15685u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_Init_StateNumber = new ExpandedNodeId(15866u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_Result_StateNumber = new ExpandedNodeId(15867u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_Error_StateNumber = new ExpandedNodeId(15828u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_Running_StateNumber = new ExpandedNodeId(15695u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_InitToRunning_TransitionNumber = new ExpandedNodeId(15869u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_ResultToRunning_TransitionNumber = new ExpandedNodeId(15871u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_ErrorToRunning_TransitionNumber = new ExpandedNodeId(15873u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_RunningToResult_TransitionNumber = new ExpandedNodeId(15875u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagStateMachineType_RunningToError_TransitionNumber = new ExpandedNodeId(15830u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_CurrentState_Id = new ExpandedNodeId(15704u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_LastTransition_Id = new ExpandedNodeId(15709u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Init_StateNumber = new ExpandedNodeId(15878u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Result_StateNumber = new ExpandedNodeId(15879u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Error_StateNumber = new ExpandedNodeId(15881u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Configuration = new ExpandedNodeId(15716u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_CurrentMode = new ExpandedNodeId(15717u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_DropFolderName = new ExpandedNodeId(15718u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Name = new ExpandedNodeId(15719u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Wait_StateNumber = new ExpandedNodeId(15725u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Triggered_StateNumber = new ExpandedNodeId(15723u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Writing_StateNumber = new ExpandedNodeId(15727u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_InitToWait_TransitionNumber = new ExpandedNodeId(15883u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_ResultToWait_TransitionNumber = new ExpandedNodeId(15885u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_TriggeredToWriting_TransitionNumber = new ExpandedNodeId(15731u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WaitToTriggered_TransitionNumber = new ExpandedNodeId(15733u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WaitToWriting_TransitionNumber = new ExpandedNodeId(15735u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WritingToResult_TransitionNumber = new ExpandedNodeId(15887u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WritingToError_TransitionNumber = new ExpandedNodeId(15693u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_ErrorToWait_TransitionNumber = new ExpandedNodeId(15697u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WaitToInit_TransitionNumber = new ExpandedNodeId(15699u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_WaitToError_TransitionNumber = new ExpandedNodeId(15721u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_TriggeredToInit_TransitionNumber = new ExpandedNodeId(15729u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Start_InputArguments = new ExpandedNodeId(15739u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Start_OutputArguments = new ExpandedNodeId(15740u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Stop_InputArguments = new ExpandedNodeId(15742u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Stop_OutputArguments = new ExpandedNodeId(15743u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Trigger_InputArguments = new ExpandedNodeId(15994u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceStateMachineType_Trigger_OutputArguments = new ExpandedNodeId(15995u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ResultTransitionEventType_Transition_Id = new ExpandedNodeId(15842u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ResultTransitionEventType_FromState_Id = new ExpandedNodeId(15848u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ResultTransitionEventType_ToState_Id = new ExpandedNodeId(15853u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ResultTransitionEventType_ResultId = new ExpandedNodeId(15888u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceResultTransitionEventType_Transition_Id = new ExpandedNodeId(15947u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceResultTransitionEventType_FromState_Id = new ExpandedNodeId(15954u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId TraceResultTransitionEventType_ToState_Id = new ExpandedNodeId(15959u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagResultTransitionEventType_Transition_Id = new ExpandedNodeId(15974u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagResultTransitionEventType_FromState_Id = new ExpandedNodeId(15982u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KRCDiagResultTransitionEventType_ToState_Id = new ExpandedNodeId(15987u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationType_NotificationCategory = new ExpandedNodeId(15147u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationType_NotificationId = new ExpandedNodeId(15148u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationType_Parameter = new ExpandedNodeId(15149u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationType_TranslationKey = new ExpandedNodeId(15150u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_EnabledState_Id = new ExpandedNodeId(15169u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_Quality_SourceTimestamp = new ExpandedNodeId(15178u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_LastSeverity_SourceTimestamp = new ExpandedNodeId(15180u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_Comment_SourceTimestamp = new ExpandedNodeId(15182u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_AddComment_InputArguments = new ExpandedNodeId(15187u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_ConditionRefresh_InputArguments = new ExpandedNodeId(15189u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_ConditionRefresh2_InputArguments = new ExpandedNodeId(15191u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_NotificationCategory = new ExpandedNodeId(15192u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_NotificationId = new ExpandedNodeId(15193u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_Parameter = new ExpandedNodeId(15194u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_TranslationKey = new ExpandedNodeId(15195u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_BlockReaction = new ExpandedNodeId(15196u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NotificationConditionType_StopReaction = new ExpandedNodeId(15197u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId StartType_InputArguments = new ExpandedNodeId(16003u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_Locked = new ExpandedNodeId(16335u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_LockingClient = new ExpandedNodeId(16336u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_LockingUser = new ExpandedNodeId(16337u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_RemainingLockTime = new ExpandedNodeId(16338u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_InitLock_InputArguments = new ExpandedNodeId(16340u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_InitLock_OutputArguments = new ExpandedNodeId(16341u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_RenewLock_OutputArguments = new ExpandedNodeId(16343u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_ExitLock_OutputArguments = new ExpandedNodeId(16345u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_BreakLock_OutputArguments = new ExpandedNodeId(16347u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_Locked = new ExpandedNodeId(16353u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_LockingClient = new ExpandedNodeId(16354u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_LockingUser = new ExpandedNodeId(16355u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_RemainingLockTime = new ExpandedNodeId(16356u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_InputArguments = new ExpandedNodeId(16358u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_OutputArguments = new ExpandedNodeId(16359u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock_OutputArguments = new ExpandedNodeId(16361u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock_OutputArguments = new ExpandedNodeId(16363u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock_OutputArguments = new ExpandedNodeId(16365u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_DHCPEnabled = new ExpandedNodeId(16367u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_DNSServer = new ExpandedNodeId(16368u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_HostName = new ExpandedNodeId(16370u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_IpAddress = new ExpandedNodeId(16371u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_MacAddress = new ExpandedNodeId(16372u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_OpenPorts = new ExpandedNodeId(16373u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_SocketName = new ExpandedNodeId(16374u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_StandardGateway = new ExpandedNodeId(16670u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId NetworkConnectionPointType_ParameterSet_SubNetMask = new ExpandedNodeId(16671u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_EnabledState_Id = new ExpandedNodeId(16396u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_Quality_SourceTimestamp = new ExpandedNodeId(16405u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_LastSeverity_SourceTimestamp = new ExpandedNodeId(16407u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_Comment_SourceTimestamp = new ExpandedNodeId(16409u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_AddComment_InputArguments = new ExpandedNodeId(16414u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_ConditionRefresh_InputArguments = new ExpandedNodeId(16416u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_ConditionRefresh2_InputArguments = new ExpandedNodeId(16418u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_AckedState_Id = new ExpandedNodeId(16420u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_ConfirmedState_Id = new ExpandedNodeId(16429u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_Acknowledge_InputArguments = new ExpandedNodeId(16438u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_Confirm_InputArguments = new ExpandedNodeId(16440u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_BlockReaction = new ExpandedNodeId(16441u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_NotificationCategory = new ExpandedNodeId(16442u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_NotificationId = new ExpandedNodeId(16443u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_Parameter = new ExpandedNodeId(16444u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AcknowledgeableNotificationType_StopReaction = new ExpandedNodeId(16445u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModuleCallerStackInfoType_Pointer = new ExpandedNodeId(16474u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModuleCallerStackInfoType_Pointer_Module = new ExpandedNodeId(16475u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModuleCallerStackInfoType_Pointer_Line = new ExpandedNodeId(16476u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModuleCallerStackInfoType_Visible = new ExpandedNodeId(16477u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModuleCallerStackInfoType_Interrupt = new ExpandedNodeId(16478u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModulePointerInfoType_Module = new ExpandedNodeId(16480u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ModulePointerInfoType_Line = new ExpandedNodeId(16481u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Mass = new ExpandedNodeId(16483u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Mass_EngineeringUnits = new ExpandedNodeId(16488u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass = new ExpandedNodeId(16489u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_CartesianCoordinates = new ExpandedNodeId(18354u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_Orientation = new ExpandedNodeId(18356u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_CartesianCoordinates_X = new ExpandedNodeId(18361u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_CartesianCoordinates_Y = new ExpandedNodeId(18362u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_CartesianCoordinates_Z = new ExpandedNodeId(18363u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_Orientation_A = new ExpandedNodeId(18364u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_Orientation_B = new ExpandedNodeId(18365u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_CenterOfMass_Orientation_C = new ExpandedNodeId(18366u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Inertia = new ExpandedNodeId(16498u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Inertia_X = new ExpandedNodeId(16499u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Inertia_Y = new ExpandedNodeId(16500u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId LoadDataType_Inertia_Z = new ExpandedNodeId(16501u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_CartesianCoordinates = new ExpandedNodeId(15662u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_CartesianCoordinates_X = new ExpandedNodeId(15773u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_CartesianCoordinates_Y = new ExpandedNodeId(15857u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_CartesianCoordinates_Z = new ExpandedNodeId(15891u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Orientation = new ExpandedNodeId(15892u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Orientation_A = new ExpandedNodeId(15894u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Orientation_B = new ExpandedNodeId(15895u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Orientation_C = new ExpandedNodeId(15896u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Status = new ExpandedNodeId(16504u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId PosType_Turn = new ExpandedNodeId(16505u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_CartesianCoordinates = new ExpandedNodeId(15920u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_CartesianCoordinates_X = new ExpandedNodeId(15922u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_CartesianCoordinates_Y = new ExpandedNodeId(15923u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_CartesianCoordinates_Z = new ExpandedNodeId(15924u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Orientation = new ExpandedNodeId(15927u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Orientation_A = new ExpandedNodeId(15929u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Orientation_B = new ExpandedNodeId(15930u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Orientation_C = new ExpandedNodeId(15931u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Status = new ExpandedNodeId(16106u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Turn = new ExpandedNodeId(16142u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId AxisPosType_Axis = new ExpandedNodeId(16507u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A1 = new ExpandedNodeId(15133u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A2 = new ExpandedNodeId(15134u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A3 = new ExpandedNodeId(15135u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A4 = new ExpandedNodeId(15136u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A5 = new ExpandedNodeId(15137u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId KrlAxisType_A6 = new ExpandedNodeId(15151u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A1 = new ExpandedNodeId(15094u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A2 = new ExpandedNodeId(15095u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A3 = new ExpandedNodeId(15096u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A4 = new ExpandedNodeId(15097u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A5 = new ExpandedNodeId(15098u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_A6 = new ExpandedNodeId(15099u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_E1 = new ExpandedNodeId(15100u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_E2 = new ExpandedNodeId(15101u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3AxisType_E3 = new ExpandedNodeId(15102u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A1 = new ExpandedNodeId(15104u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A2 = new ExpandedNodeId(15105u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A3 = new ExpandedNodeId(15106u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A4 = new ExpandedNodeId(15107u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A5 = new ExpandedNodeId(15108u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_A6 = new ExpandedNodeId(15109u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E1 = new ExpandedNodeId(15110u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E2 = new ExpandedNodeId(15111u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E3 = new ExpandedNodeId(15112u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E4 = new ExpandedNodeId(15113u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E5 = new ExpandedNodeId(15114u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6AxisType_E6 = new ExpandedNodeId(15115u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_CartesianCoordinates = new ExpandedNodeId(15117u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_CartesianCoordinates_X = new ExpandedNodeId(15119u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_CartesianCoordinates_Y = new ExpandedNodeId(15120u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_CartesianCoordinates_Z = new ExpandedNodeId(15121u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Orientation = new ExpandedNodeId(15122u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Orientation_A = new ExpandedNodeId(15124u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Orientation_B = new ExpandedNodeId(15125u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Orientation_C = new ExpandedNodeId(15126u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Status = new ExpandedNodeId(15127u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_Turn = new ExpandedNodeId(15128u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_E1 = new ExpandedNodeId(15129u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_E2 = new ExpandedNodeId(15130u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E3PosType_E3 = new ExpandedNodeId(15131u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_CartesianCoordinates = new ExpandedNodeId(15932u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_CartesianCoordinates_X = new ExpandedNodeId(15934u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_CartesianCoordinates_Y = new ExpandedNodeId(15935u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_CartesianCoordinates_Z = new ExpandedNodeId(15936u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Orientation = new ExpandedNodeId(15937u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Orientation_A = new ExpandedNodeId(15939u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Orientation_B = new ExpandedNodeId(15940u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Orientation_C = new ExpandedNodeId(15941u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Status = new ExpandedNodeId(16151u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_Turn = new ExpandedNodeId(16152u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E1 = new ExpandedNodeId(16509u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E2 = new ExpandedNodeId(16510u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E3 = new ExpandedNodeId(16511u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E4 = new ExpandedNodeId(16512u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E5 = new ExpandedNodeId(16513u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId E6PosType_E6 = new ExpandedNodeId(16514u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ApproachingPointInfoType_Name = new ExpandedNodeId(16516u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ApproachingPointInfoType_State = new ExpandedNodeId(16517u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId SignalVariableType_IsInput = new ExpandedNodeId(16525u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId SignalVariableType_StartIndex = new ExpandedNodeId(16526u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId SignalDigitalVariableType_Length = new ExpandedNodeId(16530u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ProStateEnum_EnumStrings = new ExpandedNodeId(15013u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId ProModeEnum_EnumStrings = new ExpandedNodeId(15024u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema = new ExpandedNodeId(16564u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_NamespaceUri = new ExpandedNodeId(16566u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_Deprecated = new ExpandedNodeId(16567u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_ApproachingPointInfo = new ExpandedNodeId(16574u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_Pos = new ExpandedNodeId(16580u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_E3Pos = new ExpandedNodeId(15030u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_E6Pos = new ExpandedNodeId(16583u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_KrlAxis = new ExpandedNodeId(15200u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_E3Axis = new ExpandedNodeId(15036u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_E6Axis = new ExpandedNodeId(15039u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_AxisPos = new ExpandedNodeId(16586u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_LoadData = new ExpandedNodeId(16595u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_ProgInfo = new ExpandedNodeId(15042u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_ProIP = new ExpandedNodeId(15045u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_CallStack = new ExpandedNodeId(15048u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_ModuleCallerStackInfo = new ExpandedNodeId(16598u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_BinarySchema_ModulePointerInfo = new ExpandedNodeId(16601u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema = new ExpandedNodeId(16616u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_NamespaceUri = new ExpandedNodeId(16618u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_Deprecated = new ExpandedNodeId(16619u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_ApproachingPointInfo = new ExpandedNodeId(16626u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_Pos = new ExpandedNodeId(16632u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_E3Pos = new ExpandedNodeId(15058u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_E6Pos = new ExpandedNodeId(16635u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_KrlAxis = new ExpandedNodeId(15204u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_E3Axis = new ExpandedNodeId(15064u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_E6Axis = new ExpandedNodeId(15067u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_AxisPos = new ExpandedNodeId(16638u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_LoadData = new ExpandedNodeId(16647u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_ProgInfo = new ExpandedNodeId(15070u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_ProIP = new ExpandedNodeId(15073u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_CallStack = new ExpandedNodeId(15076u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_ModuleCallerStackInfo = new ExpandedNodeId(16650u, "http://landalia.com/UA/Robotics/");

        public static readonly ExpandedNodeId UaLandaliaRobotics_XmlSchema_ModulePointerInfo = new ExpandedNodeId(16653u, "http://landalia.com/UA/Robotics/");
    }
    #endregion
}
