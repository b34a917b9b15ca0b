namespace Landalia.UaLandaliaRobotics
{
    using Opc.Ua;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class MethodIds
    {
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open = new ExpandedNodeId(15788, "http://landalia.com/UA/Robotics/");
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_Close.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Close = new ExpandedNodeId(15791, "http://landalia.com/UA/Robotics/");
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read = new ExpandedNodeId(15793, "http://landalia.com/UA/Robotics/");
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_Write.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_Write = new ExpandedNodeId(15796, "http://landalia.com/UA/Robotics/");
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition = new ExpandedNodeId(15798, "http://landalia.com/UA/Robotics/");
        
        // Method KUKAROBOTICSNamespaceMetadata_NamespaceFile_SetPosition.
        public static readonly ExpandedNodeId KUKAROBOTICSNamespaceMetadata_NamespaceFile_SetPosition = new ExpandedNodeId(15801, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_InitLock = new ExpandedNodeId(16146, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_RenewLock = new ExpandedNodeId(16149, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_ExitLock = new ExpandedNodeId(16191, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Lock_BreakLock = new ExpandedNodeId(16216, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock = new ExpandedNodeId(16287, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RenewLock = new ExpandedNodeId(16295, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_ExitLock = new ExpandedNodeId(16297, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_BreakLock = new ExpandedNodeId(16299, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock = new ExpandedNodeId(16519, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock = new ExpandedNodeId(16522, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock = new ExpandedNodeId(16545, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock = new ExpandedNodeId(18330, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock = new ExpandedNodeId(18666, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock = new ExpandedNodeId(18669, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock = new ExpandedNodeId(18671, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock = new ExpandedNodeId(18673, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock = new ExpandedNodeId(18728, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock = new ExpandedNodeId(18731, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock = new ExpandedNodeId(18733, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock = new ExpandedNodeId(18735, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock = new ExpandedNodeId(18764, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RenewLock = new ExpandedNodeId(18767, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_ExitLock = new ExpandedNodeId(18769, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_BreakLock = new ExpandedNodeId(18771, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock = new ExpandedNodeId(18803, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock = new ExpandedNodeId(18806, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock = new ExpandedNodeId(18808, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock = new ExpandedNodeId(18810, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock = new ExpandedNodeId(18839, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock = new ExpandedNodeId(18842, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock = new ExpandedNodeId(18844, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock = new ExpandedNodeId(18846, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock = new ExpandedNodeId(18875, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock = new ExpandedNodeId(18878, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock = new ExpandedNodeId(18880, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock = new ExpandedNodeId(18882, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock = new ExpandedNodeId(18947, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RenewLock = new ExpandedNodeId(18950, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_ExitLock = new ExpandedNodeId(18952, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_BreakLock = new ExpandedNodeId(18954, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_InitLock = new ExpandedNodeId(19084, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_RenewLock = new ExpandedNodeId(19087, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_ExitLock = new ExpandedNodeId(19089, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Lock_BreakLock = new ExpandedNodeId(19091, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock = new ExpandedNodeId(19123, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RenewLock = new ExpandedNodeId(19126, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_ExitLock = new ExpandedNodeId(19128, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_BreakLock = new ExpandedNodeId(19130, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock = new ExpandedNodeId(19159, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RenewLock = new ExpandedNodeId(19162, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_ExitLock = new ExpandedNodeId(19164, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_BreakLock = new ExpandedNodeId(19166, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock = new ExpandedNodeId(19195, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock = new ExpandedNodeId(19198, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock = new ExpandedNodeId(19200, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock = new ExpandedNodeId(19202, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock = new ExpandedNodeId(19267, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RenewLock = new ExpandedNodeId(19270, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_ExitLock = new ExpandedNodeId(19272, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_BreakLock = new ExpandedNodeId(19274, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory = new ExpandedNodeId(19290, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile = new ExpandedNodeId(19293, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject = new ExpandedNodeId(19296, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy = new ExpandedNodeId(19298, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory = new ExpandedNodeId(19302, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile = new ExpandedNodeId(19305, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject = new ExpandedNodeId(19308, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy = new ExpandedNodeId(19310, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory = new ExpandedNodeId(19314, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile = new ExpandedNodeId(19317, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject = new ExpandedNodeId(19320, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy = new ExpandedNodeId(19322, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory = new ExpandedNodeId(19326, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile = new ExpandedNodeId(19329, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject = new ExpandedNodeId(19332, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy = new ExpandedNodeId(19334, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory = new ExpandedNodeId(19339, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile = new ExpandedNodeId(19342, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject = new ExpandedNodeId(19345, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy = new ExpandedNodeId(19347, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory = new ExpandedNodeId(19351, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile = new ExpandedNodeId(19354, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject = new ExpandedNodeId(19357, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy = new ExpandedNodeId(19359, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory = new ExpandedNodeId(19363, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile = new ExpandedNodeId(19366, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject = new ExpandedNodeId(19369, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy = new ExpandedNodeId(19371, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory = new ExpandedNodeId(15002, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile = new ExpandedNodeId(15005, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject = new ExpandedNodeId(15008, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy = new ExpandedNodeId(15010, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_KRCDiag_Start.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_KRCDiag_Start = new ExpandedNodeId(19389, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock = new ExpandedNodeId(19403, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RenewLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RenewLock = new ExpandedNodeId(19406, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_ExitLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_ExitLock = new ExpandedNodeId(19408, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_BreakLock.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_BreakLock = new ExpandedNodeId(19410, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Trace_Start.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Start = new ExpandedNodeId(19457, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Trace_Stop.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Stop = new ExpandedNodeId(19460, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_Controllers_KRC_Trace_Trigger.
        public static readonly ExpandedNodeId MotionDeviceSystem_Controllers_KRC_Trace_Trigger = new ExpandedNodeId(19463, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_CustomerInfo_Add.
        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_Add = new ExpandedNodeId(18983, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_CustomerInfo_Delete.
        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_Delete = new ExpandedNodeId(18986, "http://landalia.com/UA/Robotics/");
        
        // Method MotionDeviceSystem_CustomerInfo_DeleteByNodeId.
        public static readonly ExpandedNodeId MotionDeviceSystem_CustomerInfo_DeleteByNodeId = new ExpandedNodeId(18989, "http://landalia.com/UA/Robotics/");
        
        // Method IntegrationInfoType_Lock_InitLock.
        public static readonly ExpandedNodeId IntegrationInfoType_Lock_InitLock = new ExpandedNodeId(15315, "http://landalia.com/UA/Robotics/");
        
        // Method IntegrationInfoType_Lock_RenewLock.
        public static readonly ExpandedNodeId IntegrationInfoType_Lock_RenewLock = new ExpandedNodeId(15318, "http://landalia.com/UA/Robotics/");
        
        // Method IntegrationInfoType_Lock_ExitLock.
        public static readonly ExpandedNodeId IntegrationInfoType_Lock_ExitLock = new ExpandedNodeId(15320, "http://landalia.com/UA/Robotics/");
        
        // Method IntegrationInfoType_Lock_BreakLock.
        public static readonly ExpandedNodeId IntegrationInfoType_Lock_BreakLock = new ExpandedNodeId(15322, "http://landalia.com/UA/Robotics/");
        
        // Method KRCDiagStateMachineType_Start.
        public static readonly ExpandedNodeId KRCDiagStateMachineType_Start = new ExpandedNodeId(15701, "http://landalia.com/UA/Robotics/");
        
        // Method TraceStateMachineType_Start.
        public static readonly ExpandedNodeId TraceStateMachineType_Start = new ExpandedNodeId(15738, "http://landalia.com/UA/Robotics/");
        
        // Method TraceStateMachineType_Stop.
        public static readonly ExpandedNodeId TraceStateMachineType_Stop = new ExpandedNodeId(15741, "http://landalia.com/UA/Robotics/");
        
        // Method TraceStateMachineType_Trigger.
        public static readonly ExpandedNodeId TraceStateMachineType_Trigger = new ExpandedNodeId(15744, "http://landalia.com/UA/Robotics/");
        
        // Method StartType.
        public static readonly ExpandedNodeId StartType = new ExpandedNodeId(16002, "http://landalia.com/UA/Robotics/");
        
        // Method StopType.
        public static readonly ExpandedNodeId StopType = new ExpandedNodeId(16004, "http://landalia.com/UA/Robotics/");
        
        // Method TriggerType.
        public static readonly ExpandedNodeId TriggerType = new ExpandedNodeId(16005, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_Lock_InitLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_InitLock = new ExpandedNodeId(16339, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_Lock_RenewLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_RenewLock = new ExpandedNodeId(16342, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_Lock_ExitLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_ExitLock = new ExpandedNodeId(16344, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_Lock_BreakLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_Lock_BreakLock = new ExpandedNodeId(16346, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock = new ExpandedNodeId(16357, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock = new ExpandedNodeId(16360, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock = new ExpandedNodeId(16362, "http://landalia.com/UA/Robotics/");
        
        // Method NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock.
        public static readonly ExpandedNodeId NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock = new ExpandedNodeId(16364, "http://landalia.com/UA/Robotics/");
    }
}
