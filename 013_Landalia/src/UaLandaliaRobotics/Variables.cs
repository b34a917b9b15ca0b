namespace Landalia.UaLandaliaRobotics
{
    /// <summary>
    /// A class that declares constants for all Variables in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Variables
    {
        
        /// <summary>
        /// The identifier for the NamespaceUri Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceUri = 15775;
        
        /// <summary>
        /// The identifier for the NamespaceVersion Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceVersion = 15776;
        
        /// <summary>
        /// The identifier for the NamespacePublicationDate Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespacePublicationDate = 15777;
        
        /// <summary>
        /// The identifier for the IsNamespaceSubset Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_IsNamespaceSubset = 15778;
        
        /// <summary>
        /// The identifier for the StaticNodeIdTypes Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_StaticNodeIdTypes = 15779;
        
        /// <summary>
        /// The identifier for the StaticNumericNodeIdRange Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_StaticNumericNodeIdRange = 15780;
        
        /// <summary>
        /// The identifier for the StaticStringNodeIdPattern Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_StaticStringNodeIdPattern = 15781;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Size Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Size = 15783;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Writable Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Writable = 15784;
        
        /// <summary>
        /// The identifier for the NamespaceFile_UserWritable Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_UserWritable = 15785;
        
        /// <summary>
        /// The identifier for the NamespaceFile_OpenCount Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_OpenCount = 15786;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Open_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open_InputArguments = 15789;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Open_OutputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open_OutputArguments = 15790;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Close_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Close_InputArguments = 15792;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Read_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read_InputArguments = 15794;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Read_OutputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read_OutputArguments = 15795;
        
        /// <summary>
        /// The identifier for the NamespaceFile_Write_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Write_InputArguments = 15797;
        
        /// <summary>
        /// The identifier for the NamespaceFile_GetPosition_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition_InputArguments = 15799;
        
        /// <summary>
        /// The identifier for the NamespaceFile_GetPosition_OutputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition_OutputArguments = 15800;
        
        /// <summary>
        /// The identifier for the NamespaceFile_SetPosition_InputArguments Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_SetPosition_InputArguments = 15802;
        
        /// <summary>
        /// The identifier for the DefaultRolePermissions Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_DefaultRolePermissions = 15804;
        
        /// <summary>
        /// The identifier for the DefaultUserRolePermissions Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_DefaultUserRolePermissions = 15805;
        
        /// <summary>
        /// The identifier for the DefaultAccessRestrictions Variable.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata_DefaultAccessRestrictions = 15806;
        
        /// <summary>
        /// The identifier for the Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_Locked = 16134;
        
        /// <summary>
        /// The identifier for the Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_LockingClient = 16143;
        
        /// <summary>
        /// The identifier for the Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_LockingUser = 16144;
        
        /// <summary>
        /// The identifier for the Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_RemainingLockTime = 16145;
        
        /// <summary>
        /// The identifier for the Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_InitLock_InputArguments = 16147;
        
        /// <summary>
        /// The identifier for the Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_InitLock_OutputArguments = 16148;
        
        /// <summary>
        /// The identifier for the Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_RenewLock_OutputArguments = 16150;
        
        /// <summary>
        /// The identifier for the Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_ExitLock_OutputArguments = 16215;
        
        /// <summary>
        /// The identifier for the Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Lock_BreakLock_OutputArguments = 16218;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_Locked = 16283;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_LockingClient = 16284;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_LockingUser = 16285;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RemainingLockTime = 16286;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock_InputArguments = 16288;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock_OutputArguments = 16289;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RenewLock_OutputArguments = 16296;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_ExitLock_OutputArguments = 16298;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_BreakLock_OutputArguments = 16300;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Manufacturer = 16301;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Model = 16307;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_ProductCode Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ProductCode = 16311;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_SerialNumber Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_SerialNumber = 16314;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_MotionDeviceCategory Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_MotionDeviceCategory = 16319;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_ParameterSet_SpeedOverride Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ParameterSet_SpeedOverride = 16322;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_Locked = 16495;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingClient = 16496;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_LockingUser = 16497;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RemainingLockTime = 16518;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_InputArguments = 16520;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock_OutputArguments = 16521;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock_OutputArguments = 16523;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock_OutputArguments = 18329;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock_OutputArguments = 18331;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_MotionProfile Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_MotionProfile = 18373;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass = 18375;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Mass_EngineeringUnits = 18380;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates = 18384;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation = 18391;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_X = 18624;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Y = 18625;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_CartesianCoordinates_Z = 18626;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_A Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_A = 18627;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_B Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_B = 18628;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_C Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_CenterOfMass_Orientation_C = 18629;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_X Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_X = 18632;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Y Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Y = 18633;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Z Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_AdditionalLoad_Inertia_Z = 18634;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition = 18635;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualPosition_EngineeringUnits = 18640;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualSpeed_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualSpeed_EngineeringUnits = 18646;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualAcceleration_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet_ActualAcceleration_EngineeringUnits = 18652;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_Locked = 18662;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingClient = 18663;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_LockingUser = 18664;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RemainingLockTime = 18665;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_InputArguments = 18667;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock_OutputArguments = 18668;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock_OutputArguments = 18670;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock_OutputArguments = 18672;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock_OutputArguments = 18674;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass = 18690;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Mass_EngineeringUnits = 18695;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates = 18697;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation = 18699;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_X = 18704;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Y = 18705;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_CartesianCoordinates_Z = 18706;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_A Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_A = 18707;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_B Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_B = 18708;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_C Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_CenterOfMass_Orientation_C = 18709;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_X Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_X = 18712;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Y Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Y = 18713;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Z Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_FlangeLoad_Inertia_Z = 18714;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_Locked = 18724;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingClient = 18725;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_LockingUser = 18726;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RemainingLockTime = 18727;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_InputArguments = 18729;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock_OutputArguments = 18730;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock_OutputArguments = 18732;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock_OutputArguments = 18734;
        
        /// <summary>
        /// The identifier for the MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock_OutputArguments = 18736;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_Locked = 18760;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_LockingClient = 18761;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_LockingUser = 18762;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RemainingLockTime = 18763;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock_InputArguments = 18765;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock_OutputArguments = 18766;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RenewLock_OutputArguments = 18768;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_ExitLock_OutputArguments = 18770;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_BreakLock_OutputArguments = 18772;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Manufacturer = 18773;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Model = 18775;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ProductCode Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ProductCode = 18779;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_SerialNumber Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_SerialNumber = 18782;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_CurrentUser_Level Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_CurrentUser_Level = 18788;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_Locked = 18799;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingClient = 18800;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_LockingUser = 18801;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RemainingLockTime = 18802;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_InputArguments = 18804;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock_OutputArguments = 18805;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments = 18807;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments = 18809;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments = 18811;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_Locked = 18835;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingClient = 18836;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_LockingUser = 18837;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RemainingLockTime = 18838;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_InputArguments = 18840;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments = 18841;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments = 18843;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments = 18845;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments = 18847;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Manufacturer = 18848;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Model = 18850;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_Software_SoftwareIdentifier_SoftwareRevision Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_SoftwareRevision = 18852;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_Locked = 18871;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingClient = 18872;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_LockingUser = 18873;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime = 18874;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments = 18876;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments = 18877;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments = 18879;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments = 18881;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments = 18883;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ComponentName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ComponentName = 18897;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName = 18898;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded = 18899;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ParameterSet_TotalEnergyConsumption_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_TotalEnergyConsumption_EngineeringUnits = 18909;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ParameterSet_CabinetFanSpeed_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_CabinetFanSpeed_EngineeringUnits = 18915;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ParameterSet_CPUFanSpeed_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_CPUFanSpeed_EngineeringUnits = 18921;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ParameterSet_InputVoltage_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_InputVoltage_EngineeringUnits = 18927;
        
        /// <summary>
        /// The identifier for the Controllers_ControllerIdentifier_ParameterSet_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_ParameterSet_Temperature_EngineeringUnits = 18933;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_Locked = 18943;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_LockingClient = 18944;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_LockingUser = 18945;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RemainingLockTime = 18946;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock_InputArguments = 18948;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock_OutputArguments = 18949;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RenewLock_OutputArguments = 18951;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_ExitLock_OutputArguments = 18953;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_BreakLock_OutputArguments = 18955;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Name Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Name = 18972;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Active Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_EmergencyStopFunctions_EmergencyStopFunctionIdentifier_Active = 18973;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Name Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Name = 18976;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Enabled Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Enabled = 18977;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Active Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ProtectiveStopFunctions_ProtectiveStopFunctionIdentifier_Active = 18978;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ParameterSet_OperationalMode Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_OperationalMode = 18979;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ParameterSet_EmergencyStop Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_EmergencyStop = 18980;
        
        /// <summary>
        /// The identifier for the SafetyStates_SafetyStateIdentifier_ParameterSet_ProtectiveStop Variable.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet_ProtectiveStop = 18981;
        
        /// <summary>
        /// The identifier for the KRC_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_Locked = 19080;
        
        /// <summary>
        /// The identifier for the KRC_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_LockingClient = 19081;
        
        /// <summary>
        /// The identifier for the KRC_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_LockingUser = 19082;
        
        /// <summary>
        /// The identifier for the KRC_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_RemainingLockTime = 19083;
        
        /// <summary>
        /// The identifier for the KRC_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_InitLock_InputArguments = 19085;
        
        /// <summary>
        /// The identifier for the KRC_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_InitLock_OutputArguments = 19086;
        
        /// <summary>
        /// The identifier for the KRC_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_RenewLock_OutputArguments = 19088;
        
        /// <summary>
        /// The identifier for the KRC_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_ExitLock_OutputArguments = 19090;
        
        /// <summary>
        /// The identifier for the KRC_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_BreakLock_OutputArguments = 19092;
        
        /// <summary>
        /// The identifier for the KRC_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Manufacturer = 19093;
        
        /// <summary>
        /// The identifier for the KRC_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Model = 19095;
        
        /// <summary>
        /// The identifier for the KRC_ProductCode Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ProductCode = 19099;
        
        /// <summary>
        /// The identifier for the KRC_SerialNumber Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_SerialNumber = 19102;
        
        /// <summary>
        /// The identifier for the KRC_CurrentUser_Level Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_CurrentUser_Level = 19108;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_Locked = 19119;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_LockingClient = 19120;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_LockingUser = 19121;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RemainingLockTime = 19122;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock_InputArguments = 19124;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock_OutputArguments = 19125;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RenewLock_OutputArguments = 19127;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_ExitLock_OutputArguments = 19129;
        
        /// <summary>
        /// The identifier for the KRC_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_BreakLock_OutputArguments = 19131;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_Locked = 19155;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_LockingClient = 19156;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_LockingUser = 19157;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RemainingLockTime = 19158;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock_InputArguments = 19160;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock_OutputArguments = 19161;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RenewLock_OutputArguments = 19163;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_ExitLock_OutputArguments = 19165;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_BreakLock_OutputArguments = 19167;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Manufacturer = 19168;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Model = 19170;
        
        /// <summary>
        /// The identifier for the KRC_Software_SoftwareIdentifier_SoftwareRevision Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_SoftwareRevision = 19172;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_Locked = 19191;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_LockingClient = 19192;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_LockingUser = 19193;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RemainingLockTime = 19194;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_InputArguments = 19196;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock_OutputArguments = 19197;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock_OutputArguments = 19199;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock_OutputArguments = 19201;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock_OutputArguments = 19203;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_ComponentName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ComponentName = 19217;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramName = 19218;
        
        /// <summary>
        /// The identifier for the KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet_TaskProgramLoaded = 19219;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_TotalEnergyConsumption_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_TotalEnergyConsumption_EngineeringUnits = 19229;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_CabinetFanSpeed_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_CabinetFanSpeed_EngineeringUnits = 19235;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_CPUFanSpeed_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_CPUFanSpeed_EngineeringUnits = 19241;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_InputVoltage_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_InputVoltage_EngineeringUnits = 19247;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_Temperature_EngineeringUnits = 19253;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_Locked = 19263;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_LockingClient = 19264;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_LockingUser = 19265;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RemainingLockTime = 19266;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock_InputArguments = 19268;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock_OutputArguments = 19269;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RenewLock_OutputArguments = 19271;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_ExitLock_OutputArguments = 19273;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_BreakLock_OutputArguments = 19275;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_ParameterSet_HostName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet_HostName = 19280;
        
        /// <summary>
        /// The identifier for the KRC_ControllerConnects_ControllerConnect_ParameterSet_IpAddress Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet_IpAddress = 19281;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_InputArguments = 19291;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_OutputArguments = 19292;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_InputArguments = 19294;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_OutputArguments = 19295;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject_InputArguments = 19297;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_InputArguments = 19299;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Config_User_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_OutputArguments = 19300;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_InputArguments = 19303;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_OutputArguments = 19304;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_InputArguments = 19306;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_OutputArguments = 19307;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject_InputArguments = 19309;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_InputArguments = 19311;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_KRCDiag_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_OutputArguments = 19312;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_InputArguments = 19315;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_OutputArguments = 19316;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_InputArguments = 19318;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_OutputArguments = 19319;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject_InputArguments = 19321;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_InputArguments = 19323;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Krc_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_OutputArguments = 19324;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_InputArguments = 19327;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_OutputArguments = 19328;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_InputArguments = 19330;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_OutputArguments = 19331;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject_InputArguments = 19333;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_InputArguments = 19335;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_LogFiles_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_OutputArguments = 19336;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_InputArguments = 19340;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_OutputArguments = 19341;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_InputArguments = 19343;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_OutputArguments = 19344;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject_InputArguments = 19346;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_InputArguments = 19348;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Definitions_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_OutputArguments = 19349;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_InputArguments = 19352;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_OutputArguments = 19353;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_InputArguments = 19355;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_OutputArguments = 19356;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject_InputArguments = 19358;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_InputArguments = 19360;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Trace_Traces_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_OutputArguments = 19361;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_InputArguments = 19364;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_OutputArguments = 19365;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_InputArguments = 19367;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_OutputArguments = 19368;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject_InputArguments = 19370;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_InputArguments = 19372;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_Histograms_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_OutputArguments = 19373;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_InputArguments = 15003;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_OutputArguments = 15004;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_InputArguments = 15006;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_OutputArguments = 15007;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject_InputArguments = 15009;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_InputArguments = 15011;
        
        /// <summary>
        /// The identifier for the KRC_FileSystem_USER_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_OutputArguments = 15012;
        
        /// <summary>
        /// The identifier for the KRC_KRCDiag_CurrentState Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState = 19375;
        
        /// <summary>
        /// The identifier for the KRC_KRCDiag_CurrentState_Id Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState_Id = 19376;
        
        /// <summary>
        /// The identifier for the KRC_KRCDiag_LastTransition_Id Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag_LastTransition_Id = 19381;
        
        /// <summary>
        /// The identifier for the KRC_KRCDiag_ResultId Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag_ResultId = 19388;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_Locked Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_Locked = 19399;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_LockingClient Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_LockingClient = 19400;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_LockingUser Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_LockingUser = 19401;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RemainingLockTime = 19402;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock_InputArguments = 19404;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock_OutputArguments = 19405;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RenewLock_OutputArguments = 19407;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_ExitLock_OutputArguments = 19409;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_BreakLock_OutputArguments = 19411;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Manufacturer Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Manufacturer = 19412;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Model Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Model = 19414;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_SoftwareRevision Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_SoftwareRevision = 19416;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_Memory Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Memory = 19426;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_ParameterSet_InstallationDate Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_InstallationDate = 19427;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_ParameterSet_SystemProcesses Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_SystemProcesses = 19435;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalCpuUsage Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalCpuUsage = 19436;
        
        /// <summary>
        /// The identifier for the KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalMemoryUse Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet_TotalMemoryUse = 19437;
        
        /// <summary>
        /// The identifier for the KRC_Trace_CurrentState Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_CurrentState = 19439;
        
        /// <summary>
        /// The identifier for the KRC_Trace_CurrentState_Id Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_CurrentState_Id = 19440;
        
        /// <summary>
        /// The identifier for the KRC_Trace_LastTransition_Id Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_LastTransition_Id = 19445;
        
        /// <summary>
        /// The identifier for the KRC_Trace_ResultId Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_ResultId = 19452;
        
        /// <summary>
        /// The identifier for the KRC_Trace_Configuration Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Configuration = 19453;
        
        /// <summary>
        /// The identifier for the KRC_Trace_CurrentMode Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_CurrentMode = 19454;
        
        /// <summary>
        /// The identifier for the KRC_Trace_DropFolderName Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_DropFolderName = 19455;
        
        /// <summary>
        /// The identifier for the KRC_Trace_Name Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Name = 19456;
        
        /// <summary>
        /// The identifier for the KRC_Trace_Start_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Start_InputArguments = 19458;
        
        /// <summary>
        /// The identifier for the KRC_ParameterSet_ControllerUpTime Variable.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet_ControllerUpTime = 19466;
        
        /// <summary>
        /// The identifier for the CustomerInfo_Add_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_CustomerInfo_Add_InputArguments = 18984;
        
        /// <summary>
        /// The identifier for the CustomerInfo_Add_OutputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_CustomerInfo_Add_OutputArguments = 18985;
        
        /// <summary>
        /// The identifier for the CustomerInfo_Delete_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_CustomerInfo_Delete_InputArguments = 18987;
        
        /// <summary>
        /// The identifier for the CustomerInfo_DeleteByNodeId_InputArguments Variable.
        /// </summary>
        public const uint MotionDeviceSystem_CustomerInfo_DeleteByNodeId_InputArguments = 18990;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_Locked Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_Locked = 15311;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_LockingClient Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_LockingClient = 15312;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_LockingUser Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_LockingUser = 15313;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_RemainingLockTime = 15314;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_InitLock_InputArguments = 15316;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_InitLock_OutputArguments = 15317;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_RenewLock_OutputArguments = 15319;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_ExitLock_OutputArguments = 15321;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint IntegrationInfoType_Lock_BreakLock_OutputArguments = 15323;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_Name Variable.
        /// </summary>
        public const uint IntegrationInfoType_Name = 15324;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame = 15325;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates = 17221;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation = 17223;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_X = 17228;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Y = 17229;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Z = 17230;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_A = 17231;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_B = 17232;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_C = 17233;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint = 15334;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates = 17234;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation = 17236;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_X = 17241;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Y = 17242;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Z = 17243;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_A = 17244;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_B = 17245;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_C = 17246;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem = 15343;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates = 17247;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation = 17249;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_X = 17254;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Y = 17255;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Z = 17256;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_A = 17257;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_B = 17258;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_C = 17259;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_ToolMountingPosition Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolMountingPosition = 15352;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame = 15353;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates = 17260;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation = 17262;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_X = 17267;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Y = 17268;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Z = 17269;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_A = 17270;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_B = 17271;
        
        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_C = 17272;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_CurrentState_Id Variable.
        /// </summary>
        public const uint FileResultStateMachineType_CurrentState_Id = 15809;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_LastTransition_Id Variable.
        /// </summary>
        public const uint FileResultStateMachineType_LastTransition_Id = 15814;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_ResultId Variable.
        /// </summary>
        public const uint FileResultStateMachineType_ResultId = 15858;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_Init_StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Init_StateNumber = 15860;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_Result_StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Result_StateNumber = 15861;
        
        /// <summary>
        /// The identifier for the FileResultStateMachineType_Error_StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Error_StateNumber = 15863;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_CurrentState_Id Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_CurrentState_Id = 15680;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_LastTransition_Id Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_LastTransition_Id = 15685;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Init_StateNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_Init_StateNumber = 15866;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Result_StateNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_Result_StateNumber = 15867;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Error_StateNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_Error_StateNumber = 15828;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Running_StateNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_Running_StateNumber = 15695;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_InitToRunning_TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_InitToRunning_TransitionNumber = 15869;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ResultToRunning_TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_ResultToRunning_TransitionNumber = 15871;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ErrorToRunning_TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_ErrorToRunning_TransitionNumber = 15873;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToResult_TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToResult_TransitionNumber = 15875;
        
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToError_TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToError_TransitionNumber = 15830;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_CurrentState_Id Variable.
        /// </summary>
        public const uint TraceStateMachineType_CurrentState_Id = 15704;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_LastTransition_Id Variable.
        /// </summary>
        public const uint TraceStateMachineType_LastTransition_Id = 15709;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Init_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Init_StateNumber = 15878;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Result_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Result_StateNumber = 15879;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Error_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Error_StateNumber = 15881;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Configuration Variable.
        /// </summary>
        public const uint TraceStateMachineType_Configuration = 15716;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_CurrentMode Variable.
        /// </summary>
        public const uint TraceStateMachineType_CurrentMode = 15717;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_DropFolderName Variable.
        /// </summary>
        public const uint TraceStateMachineType_DropFolderName = 15718;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Name Variable.
        /// </summary>
        public const uint TraceStateMachineType_Name = 15719;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Wait_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Wait_StateNumber = 15725;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Triggered_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Triggered_StateNumber = 15723;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Writing_StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Writing_StateNumber = 15727;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_InitToWait_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_InitToWait_TransitionNumber = 15883;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_ResultToWait_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_ResultToWait_TransitionNumber = 15885;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToWriting_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToWriting_TransitionNumber = 15731;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToTriggered_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToTriggered_TransitionNumber = 15733;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToWriting_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToWriting_TransitionNumber = 15735;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToResult_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WritingToResult_TransitionNumber = 15887;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToError_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WritingToError_TransitionNumber = 15693;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_ErrorToWait_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_ErrorToWait_TransitionNumber = 15697;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToInit_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToInit_TransitionNumber = 15699;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToError_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToError_TransitionNumber = 15721;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToInit_TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToInit_TransitionNumber = 15729;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Start_InputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Start_InputArguments = 15739;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Start_OutputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Start_OutputArguments = 15740;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Stop_InputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Stop_InputArguments = 15742;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Stop_OutputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Stop_OutputArguments = 15743;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Trigger_InputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Trigger_InputArguments = 15994;
        
        /// <summary>
        /// The identifier for the TraceStateMachineType_Trigger_OutputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Trigger_OutputArguments = 15995;
        
        /// <summary>
        /// The identifier for the ResultTransitionEventType_Transition_Id Variable.
        /// </summary>
        public const uint ResultTransitionEventType_Transition_Id = 15842;
        
        /// <summary>
        /// The identifier for the ResultTransitionEventType_FromState_Id Variable.
        /// </summary>
        public const uint ResultTransitionEventType_FromState_Id = 15848;
        
        /// <summary>
        /// The identifier for the ResultTransitionEventType_ToState_Id Variable.
        /// </summary>
        public const uint ResultTransitionEventType_ToState_Id = 15853;
        
        /// <summary>
        /// The identifier for the ResultTransitionEventType_ResultId Variable.
        /// </summary>
        public const uint ResultTransitionEventType_ResultId = 15888;
        
        /// <summary>
        /// The identifier for the TraceResultTransitionEventType_Transition_Id Variable.
        /// </summary>
        public const uint TraceResultTransitionEventType_Transition_Id = 15947;
        
        /// <summary>
        /// The identifier for the TraceResultTransitionEventType_FromState_Id Variable.
        /// </summary>
        public const uint TraceResultTransitionEventType_FromState_Id = 15954;
        
        /// <summary>
        /// The identifier for the TraceResultTransitionEventType_ToState_Id Variable.
        /// </summary>
        public const uint TraceResultTransitionEventType_ToState_Id = 15959;
        
        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType_Transition_Id Variable.
        /// </summary>
        public const uint KRCDiagResultTransitionEventType_Transition_Id = 15974;
        
        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType_FromState_Id Variable.
        /// </summary>
        public const uint KRCDiagResultTransitionEventType_FromState_Id = 15982;
        
        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType_ToState_Id Variable.
        /// </summary>
        public const uint KRCDiagResultTransitionEventType_ToState_Id = 15987;
        
        /// <summary>
        /// The identifier for the NotificationType_NotificationCategory Variable.
        /// </summary>
        public const uint NotificationType_NotificationCategory = 15147;
        
        /// <summary>
        /// The identifier for the NotificationType_NotificationId Variable.
        /// </summary>
        public const uint NotificationType_NotificationId = 15148;
        
        /// <summary>
        /// The identifier for the NotificationType_Parameter Variable.
        /// </summary>
        public const uint NotificationType_Parameter = 15149;
        
        /// <summary>
        /// The identifier for the NotificationType_TranslationKey Variable.
        /// </summary>
        public const uint NotificationType_TranslationKey = 15150;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_EnabledState_Id Variable.
        /// </summary>
        public const uint NotificationConditionType_EnabledState_Id = 15169;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_Quality_SourceTimestamp Variable.
        /// </summary>
        public const uint NotificationConditionType_Quality_SourceTimestamp = 15178;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_LastSeverity_SourceTimestamp Variable.
        /// </summary>
        public const uint NotificationConditionType_LastSeverity_SourceTimestamp = 15180;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_Comment_SourceTimestamp Variable.
        /// </summary>
        public const uint NotificationConditionType_Comment_SourceTimestamp = 15182;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_AddComment_InputArguments Variable.
        /// </summary>
        public const uint NotificationConditionType_AddComment_InputArguments = 15187;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_ConditionRefresh_InputArguments Variable.
        /// </summary>
        public const uint NotificationConditionType_ConditionRefresh_InputArguments = 15189;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_ConditionRefresh2_InputArguments Variable.
        /// </summary>
        public const uint NotificationConditionType_ConditionRefresh2_InputArguments = 15191;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_NotificationCategory Variable.
        /// </summary>
        public const uint NotificationConditionType_NotificationCategory = 15192;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_NotificationId Variable.
        /// </summary>
        public const uint NotificationConditionType_NotificationId = 15193;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_Parameter Variable.
        /// </summary>
        public const uint NotificationConditionType_Parameter = 15194;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_TranslationKey Variable.
        /// </summary>
        public const uint NotificationConditionType_TranslationKey = 15195;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_BlockReaction Variable.
        /// </summary>
        public const uint NotificationConditionType_BlockReaction = 15196;
        
        /// <summary>
        /// The identifier for the NotificationConditionType_StopReaction Variable.
        /// </summary>
        public const uint NotificationConditionType_StopReaction = 15197;
        
        /// <summary>
        /// The identifier for the StartType_InputArguments Variable.
        /// </summary>
        public const uint StartType_InputArguments = 16003;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_Locked Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_Locked = 16335;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_LockingClient Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_LockingClient = 16336;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_LockingUser Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_LockingUser = 16337;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_RemainingLockTime = 16338;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_InitLock_InputArguments = 16340;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_InitLock_OutputArguments = 16341;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_RenewLock_OutputArguments = 16343;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_ExitLock_OutputArguments = 16345;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_Lock_BreakLock_OutputArguments = 16347;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_Locked Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_Locked = 16353;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_LockingClient Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_LockingClient = 16354;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_LockingUser Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_LockingUser = 16355;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_RemainingLockTime = 16356;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_InputArguments = 16358;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock_OutputArguments = 16359;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock_OutputArguments = 16361;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock_OutputArguments = 16363;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock_OutputArguments = 16365;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_DHCPEnabled Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_DHCPEnabled = 16367;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_DNSServer Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_DNSServer = 16368;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_HostName Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_HostName = 16370;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_IpAddress Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_IpAddress = 16371;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_MacAddress Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_MacAddress = 16372;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_OpenPorts Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_OpenPorts = 16373;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_SocketName Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_SocketName = 16374;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_StandardGateway Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_StandardGateway = 16670;
        
        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet_SubNetMask Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_SubNetMask = 16671;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_EnabledState_Id Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_EnabledState_Id = 16396;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_Quality_SourceTimestamp Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Quality_SourceTimestamp = 16405;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_LastSeverity_SourceTimestamp Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_LastSeverity_SourceTimestamp = 16407;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_Comment_SourceTimestamp Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Comment_SourceTimestamp = 16409;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_AddComment_InputArguments Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_AddComment_InputArguments = 16414;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_ConditionRefresh_InputArguments Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_ConditionRefresh_InputArguments = 16416;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_ConditionRefresh2_InputArguments Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_ConditionRefresh2_InputArguments = 16418;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_AckedState_Id Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_AckedState_Id = 16420;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_ConfirmedState_Id Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_ConfirmedState_Id = 16429;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_Acknowledge_InputArguments Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Acknowledge_InputArguments = 16438;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_Confirm_InputArguments Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Confirm_InputArguments = 16440;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_BlockReaction Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_BlockReaction = 16441;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_NotificationCategory Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_NotificationCategory = 16442;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_NotificationId Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_NotificationId = 16443;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_Parameter Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Parameter = 16444;
        
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType_StopReaction Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_StopReaction = 16445;
        
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType_Pointer Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer = 16474;
        
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType_Pointer_Module Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer_Module = 16475;
        
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType_Pointer_Line Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer_Line = 16476;
        
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType_Visible Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Visible = 16477;
        
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType_Interrupt Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Interrupt = 16478;
        
        /// <summary>
        /// The identifier for the ModulePointerInfoType_Module Variable.
        /// </summary>
        public const uint ModulePointerInfoType_Module = 16480;
        
        /// <summary>
        /// The identifier for the ModulePointerInfoType_Line Variable.
        /// </summary>
        public const uint ModulePointerInfoType_Line = 16481;
        
        /// <summary>
        /// The identifier for the LoadDataType_Mass Variable.
        /// </summary>
        public const uint LoadDataType_Mass = 16483;
        
        /// <summary>
        /// The identifier for the LoadDataType_Mass_EngineeringUnits Variable.
        /// </summary>
        public const uint LoadDataType_Mass_EngineeringUnits = 16488;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass = 16489;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_CartesianCoordinates Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates = 18354;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_Orientation Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation = 18356;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_X = 18361;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_Y = 18362;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_Z = 18363;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_Orientation_A Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_A = 18364;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_Orientation_B Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_B = 18365;
        
        /// <summary>
        /// The identifier for the LoadDataType_CenterOfMass_Orientation_C Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_C = 18366;
        
        /// <summary>
        /// The identifier for the LoadDataType_Inertia Variable.
        /// </summary>
        public const uint LoadDataType_Inertia = 16498;
        
        /// <summary>
        /// The identifier for the LoadDataType_Inertia_X Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_X = 16499;
        
        /// <summary>
        /// The identifier for the LoadDataType_Inertia_Y Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_Y = 16500;
        
        /// <summary>
        /// The identifier for the LoadDataType_Inertia_Z Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_Z = 16501;
        
        /// <summary>
        /// The identifier for the PosType_CartesianCoordinates Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates = 15662;
        
        /// <summary>
        /// The identifier for the PosType_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_X = 15773;
        
        /// <summary>
        /// The identifier for the PosType_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_Y = 15857;
        
        /// <summary>
        /// The identifier for the PosType_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_Z = 15891;
        
        /// <summary>
        /// The identifier for the PosType_Orientation Variable.
        /// </summary>
        public const uint PosType_Orientation = 15892;
        
        /// <summary>
        /// The identifier for the PosType_Orientation_A Variable.
        /// </summary>
        public const uint PosType_Orientation_A = 15894;
        
        /// <summary>
        /// The identifier for the PosType_Orientation_B Variable.
        /// </summary>
        public const uint PosType_Orientation_B = 15895;
        
        /// <summary>
        /// The identifier for the PosType_Orientation_C Variable.
        /// </summary>
        public const uint PosType_Orientation_C = 15896;
        
        /// <summary>
        /// The identifier for the PosType_Status Variable.
        /// </summary>
        public const uint PosType_Status = 16504;
        
        /// <summary>
        /// The identifier for the PosType_Turn Variable.
        /// </summary>
        public const uint PosType_Turn = 16505;
        
        /// <summary>
        /// The identifier for the AxisPosType_CartesianCoordinates Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates = 15920;
        
        /// <summary>
        /// The identifier for the AxisPosType_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_X = 15922;
        
        /// <summary>
        /// The identifier for the AxisPosType_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_Y = 15923;
        
        /// <summary>
        /// The identifier for the AxisPosType_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_Z = 15924;
        
        /// <summary>
        /// The identifier for the AxisPosType_Orientation Variable.
        /// </summary>
        public const uint AxisPosType_Orientation = 15927;
        
        /// <summary>
        /// The identifier for the AxisPosType_Orientation_A Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_A = 15929;
        
        /// <summary>
        /// The identifier for the AxisPosType_Orientation_B Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_B = 15930;
        
        /// <summary>
        /// The identifier for the AxisPosType_Orientation_C Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_C = 15931;
        
        /// <summary>
        /// The identifier for the AxisPosType_Status Variable.
        /// </summary>
        public const uint AxisPosType_Status = 16106;
        
        /// <summary>
        /// The identifier for the AxisPosType_Turn Variable.
        /// </summary>
        public const uint AxisPosType_Turn = 16142;
        
        /// <summary>
        /// The identifier for the AxisPosType_Axis Variable.
        /// </summary>
        public const uint AxisPosType_Axis = 16507;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A1 Variable.
        /// </summary>
        public const uint KrlAxisType_A1 = 15133;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A2 Variable.
        /// </summary>
        public const uint KrlAxisType_A2 = 15134;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A3 Variable.
        /// </summary>
        public const uint KrlAxisType_A3 = 15135;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A4 Variable.
        /// </summary>
        public const uint KrlAxisType_A4 = 15136;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A5 Variable.
        /// </summary>
        public const uint KrlAxisType_A5 = 15137;
        
        /// <summary>
        /// The identifier for the KrlAxisType_A6 Variable.
        /// </summary>
        public const uint KrlAxisType_A6 = 15151;
        
        /// <summary>
        /// The identifier for the E3AxisType_A1 Variable.
        /// </summary>
        public const uint E3AxisType_A1 = 15094;
        
        /// <summary>
        /// The identifier for the E3AxisType_A2 Variable.
        /// </summary>
        public const uint E3AxisType_A2 = 15095;
        
        /// <summary>
        /// The identifier for the E3AxisType_A3 Variable.
        /// </summary>
        public const uint E3AxisType_A3 = 15096;
        
        /// <summary>
        /// The identifier for the E3AxisType_A4 Variable.
        /// </summary>
        public const uint E3AxisType_A4 = 15097;
        
        /// <summary>
        /// The identifier for the E3AxisType_A5 Variable.
        /// </summary>
        public const uint E3AxisType_A5 = 15098;
        
        /// <summary>
        /// The identifier for the E3AxisType_A6 Variable.
        /// </summary>
        public const uint E3AxisType_A6 = 15099;
        
        /// <summary>
        /// The identifier for the E3AxisType_E1 Variable.
        /// </summary>
        public const uint E3AxisType_E1 = 15100;
        
        /// <summary>
        /// The identifier for the E3AxisType_E2 Variable.
        /// </summary>
        public const uint E3AxisType_E2 = 15101;
        
        /// <summary>
        /// The identifier for the E3AxisType_E3 Variable.
        /// </summary>
        public const uint E3AxisType_E3 = 15102;
        
        /// <summary>
        /// The identifier for the E6AxisType_A1 Variable.
        /// </summary>
        public const uint E6AxisType_A1 = 15104;
        
        /// <summary>
        /// The identifier for the E6AxisType_A2 Variable.
        /// </summary>
        public const uint E6AxisType_A2 = 15105;
        
        /// <summary>
        /// The identifier for the E6AxisType_A3 Variable.
        /// </summary>
        public const uint E6AxisType_A3 = 15106;
        
        /// <summary>
        /// The identifier for the E6AxisType_A4 Variable.
        /// </summary>
        public const uint E6AxisType_A4 = 15107;
        
        /// <summary>
        /// The identifier for the E6AxisType_A5 Variable.
        /// </summary>
        public const uint E6AxisType_A5 = 15108;
        
        /// <summary>
        /// The identifier for the E6AxisType_A6 Variable.
        /// </summary>
        public const uint E6AxisType_A6 = 15109;
        
        /// <summary>
        /// The identifier for the E6AxisType_E1 Variable.
        /// </summary>
        public const uint E6AxisType_E1 = 15110;
        
        /// <summary>
        /// The identifier for the E6AxisType_E2 Variable.
        /// </summary>
        public const uint E6AxisType_E2 = 15111;
        
        /// <summary>
        /// The identifier for the E6AxisType_E3 Variable.
        /// </summary>
        public const uint E6AxisType_E3 = 15112;
        
        /// <summary>
        /// The identifier for the E6AxisType_E4 Variable.
        /// </summary>
        public const uint E6AxisType_E4 = 15113;
        
        /// <summary>
        /// The identifier for the E6AxisType_E5 Variable.
        /// </summary>
        public const uint E6AxisType_E5 = 15114;
        
        /// <summary>
        /// The identifier for the E6AxisType_E6 Variable.
        /// </summary>
        public const uint E6AxisType_E6 = 15115;
        
        /// <summary>
        /// The identifier for the E3PosType_CartesianCoordinates Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates = 15117;
        
        /// <summary>
        /// The identifier for the E3PosType_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_X = 15119;
        
        /// <summary>
        /// The identifier for the E3PosType_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_Y = 15120;
        
        /// <summary>
        /// The identifier for the E3PosType_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_Z = 15121;
        
        /// <summary>
        /// The identifier for the E3PosType_Orientation Variable.
        /// </summary>
        public const uint E3PosType_Orientation = 15122;
        
        /// <summary>
        /// The identifier for the E3PosType_Orientation_A Variable.
        /// </summary>
        public const uint E3PosType_Orientation_A = 15124;
        
        /// <summary>
        /// The identifier for the E3PosType_Orientation_B Variable.
        /// </summary>
        public const uint E3PosType_Orientation_B = 15125;
        
        /// <summary>
        /// The identifier for the E3PosType_Orientation_C Variable.
        /// </summary>
        public const uint E3PosType_Orientation_C = 15126;
        
        /// <summary>
        /// The identifier for the E3PosType_Status Variable.
        /// </summary>
        public const uint E3PosType_Status = 15127;
        
        /// <summary>
        /// The identifier for the E3PosType_Turn Variable.
        /// </summary>
        public const uint E3PosType_Turn = 15128;
        
        /// <summary>
        /// The identifier for the E3PosType_E1 Variable.
        /// </summary>
        public const uint E3PosType_E1 = 15129;
        
        /// <summary>
        /// The identifier for the E3PosType_E2 Variable.
        /// </summary>
        public const uint E3PosType_E2 = 15130;
        
        /// <summary>
        /// The identifier for the E3PosType_E3 Variable.
        /// </summary>
        public const uint E3PosType_E3 = 15131;
        
        /// <summary>
        /// The identifier for the E6PosType_CartesianCoordinates Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates = 15932;
        
        /// <summary>
        /// The identifier for the E6PosType_CartesianCoordinates_X Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_X = 15934;
        
        /// <summary>
        /// The identifier for the E6PosType_CartesianCoordinates_Y Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_Y = 15935;
        
        /// <summary>
        /// The identifier for the E6PosType_CartesianCoordinates_Z Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_Z = 15936;
        
        /// <summary>
        /// The identifier for the E6PosType_Orientation Variable.
        /// </summary>
        public const uint E6PosType_Orientation = 15937;
        
        /// <summary>
        /// The identifier for the E6PosType_Orientation_A Variable.
        /// </summary>
        public const uint E6PosType_Orientation_A = 15939;
        
        /// <summary>
        /// The identifier for the E6PosType_Orientation_B Variable.
        /// </summary>
        public const uint E6PosType_Orientation_B = 15940;
        
        /// <summary>
        /// The identifier for the E6PosType_Orientation_C Variable.
        /// </summary>
        public const uint E6PosType_Orientation_C = 15941;
        
        /// <summary>
        /// The identifier for the E6PosType_Status Variable.
        /// </summary>
        public const uint E6PosType_Status = 16151;
        
        /// <summary>
        /// The identifier for the E6PosType_Turn Variable.
        /// </summary>
        public const uint E6PosType_Turn = 16152;
        
        /// <summary>
        /// The identifier for the E6PosType_E1 Variable.
        /// </summary>
        public const uint E6PosType_E1 = 16509;
        
        /// <summary>
        /// The identifier for the E6PosType_E2 Variable.
        /// </summary>
        public const uint E6PosType_E2 = 16510;
        
        /// <summary>
        /// The identifier for the E6PosType_E3 Variable.
        /// </summary>
        public const uint E6PosType_E3 = 16511;
        
        /// <summary>
        /// The identifier for the E6PosType_E4 Variable.
        /// </summary>
        public const uint E6PosType_E4 = 16512;
        
        /// <summary>
        /// The identifier for the E6PosType_E5 Variable.
        /// </summary>
        public const uint E6PosType_E5 = 16513;
        
        /// <summary>
        /// The identifier for the E6PosType_E6 Variable.
        /// </summary>
        public const uint E6PosType_E6 = 16514;
        
        /// <summary>
        /// The identifier for the ApproachingPointInfoType_Name Variable.
        /// </summary>
        public const uint ApproachingPointInfoType_Name = 16516;
        
        /// <summary>
        /// The identifier for the ApproachingPointInfoType_State Variable.
        /// </summary>
        public const uint ApproachingPointInfoType_State = 16517;
        
        /// <summary>
        /// The identifier for the SignalVariableType_IsInput Variable.
        /// </summary>
        public const uint SignalVariableType_IsInput = 16525;
        
        /// <summary>
        /// The identifier for the SignalVariableType_StartIndex Variable.
        /// </summary>
        public const uint SignalVariableType_StartIndex = 16526;
        
        /// <summary>
        /// The identifier for the SignalDigitalVariableType_Length Variable.
        /// </summary>
        public const uint SignalDigitalVariableType_Length = 16530;

        /// <summary>
        /// The identifier for the ProStateEnum_EnumStrings Variable.
        /// </summary>
        public const uint ProStateEnum_EnumStrings = 15013;

        /// <summary>
        /// The identifier for the ProModeEnum_EnumStrings Variable.
        /// </summary>
        public const uint ProModeEnum_EnumStrings = 15024;

        /// <summary>
        /// The identifier for the BinarySchema Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema = 16564;

        /// <summary>
        /// The identifier for the BinarySchema_NamespaceUri Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_NamespaceUri = 16566;
        
        /// <summary>
        /// The identifier for the BinarySchema_Deprecated Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_Deprecated = 16567;
        
        /// <summary>
        /// The identifier for the BinarySchema_ApproachingPointInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_ApproachingPointInfo = 16574;
        
        /// <summary>
        /// The identifier for the BinarySchema_Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_Pos = 16580;
        
        /// <summary>
        /// The identifier for the BinarySchema_E3Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_E3Pos = 15030;
        
        /// <summary>
        /// The identifier for the BinarySchema_E6Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_E6Pos = 16583;

        /// <summary>
        /// The identifier for the BinarySchema_KrlAxis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_KrlAxis = 15200;

        /// <summary>
        /// The identifier for the BinarySchema_E3Axis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_E3Axis = 15036;

        /// <summary>
        /// The identifier for the BinarySchema_E6Axis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_E6Axis = 15039;

        /// <summary>
        /// The identifier for the BinarySchema_AxisPos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_AxisPos = 16586;

        /// <summary>
        /// The identifier for the BinarySchema_LoadData Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_LoadData = 16595;

        /// <summary>
        /// The identifier for the BinarySchema_ProgInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_ProgInfo = 15042;

        /// <summary>
        /// The identifier for the BinarySchema_ProIP Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_ProIP = 15045;

        /// <summary>
        /// The identifier for the BinarySchema_CallStack Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_CallStack = 15048;

        /// <summary>
        /// The identifier for the BinarySchema_ModuleCallerStackInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_ModuleCallerStackInfo = 16598;

        /// <summary>
        /// The identifier for the BinarySchema_ModulePointerInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_BinarySchema_ModulePointerInfo = 16601;

        /// <summary>
        /// The identifier for the XmlSchema Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema = 16616;

        /// <summary>
        /// The identifier for the XmlSchema_NamespaceUri Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_NamespaceUri = 16618;
        
        /// <summary>
        /// The identifier for the XmlSchema_Deprecated Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_Deprecated = 16619;
        
        /// <summary>
        /// The identifier for the XmlSchema_ApproachingPointInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_ApproachingPointInfo = 16626;
        
        /// <summary>
        /// The identifier for the XmlSchema_Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_Pos = 16632;
        
        /// <summary>
        /// The identifier for the XmlSchema_E3Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_E3Pos = 15058;
        
        /// <summary>
        /// The identifier for the XmlSchema_E6Pos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_E6Pos = 16635;

        /// <summary>
        /// The identifier for the XmlSchema_KrlAxis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_KrlAxis = 15204;

        /// <summary>
        /// The identifier for the XmlSchema_E3Axis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_E3Axis = 15064;

        /// <summary>
        /// The identifier for the XmlSchema_E6Axis Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_E6Axis = 15067;

        /// <summary>
        /// The identifier for the XmlSchema_AxisPos Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_AxisPos = 16638;

        /// <summary>
        /// The identifier for the XmlSchema_LoadData Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_LoadData = 16647;

        /// <summary>
        /// The identifier for the XmlSchema_ProgInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_ProgInfo = 15070;

        /// <summary>
        /// The identifier for the XmlSchema_ProIP Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_ProIP = 15073;

        /// <summary>
        /// The identifier for the XmlSchema_CallStack Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_CallStack = 15076;

        /// <summary>
        /// The identifier for the XmlSchema_ModuleCallerStackInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_ModuleCallerStackInfo = 16650;

        /// <summary>
        /// The identifier for the XmlSchema_ModulePointerInfo Variable.
        /// </summary>
        public const uint UaLandaliaRobotics_XmlSchema_ModulePointerInfo = 16653;
    }
}
