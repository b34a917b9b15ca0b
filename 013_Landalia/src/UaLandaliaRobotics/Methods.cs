using Opc.Ua;

#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    #region Method Identifiers
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Methods
    {
        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Open = 15788;

        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Close = 15791;

        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Read = 15793;

        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_Write = 15796;

        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_GetPosition = 15798;

        /// <remarks />
        public const uint KUKAROBOTICSNamespaceMetadata_NamespaceFile_SetPosition = 15801;

        /// <remarks />
        public const uint MotionDeviceSystem_Lock_InitLock = 16146;

        /// <remarks />
        public const uint MotionDeviceSystem_Lock_RenewLock = 16149;

        /// <remarks />
        public const uint MotionDeviceSystem_Lock_ExitLock = 16191;

        /// <remarks />
        public const uint MotionDeviceSystem_Lock_BreakLock = 16216;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_InitLock = 16287;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_RenewLock = 16295;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_ExitLock = 16297;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Lock_BreakLock = 16299;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_InitLock = 16519;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_RenewLock = 16522;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_ExitLock = 16545;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_Lock_BreakLock = 18330;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_InitLock = 18666;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_RenewLock = 18669;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_ExitLock = 18671;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains_PowerTrainIdentifier_Lock_BreakLock = 18673;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_InitLock = 18728;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_RenewLock = 18731;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_ExitLock = 18733;

        /// <remarks />
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_AdditionalComponents_AdditionalComponentIdentifier_Lock_BreakLock = 18735;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_InitLock = 18764;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_RenewLock = 18767;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_ExitLock = 18769;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Lock_BreakLock = 18771;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_InitLock = 18803;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_RenewLock = 18806;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_ExitLock = 18808;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Components_ComponentIdentifier_Lock_BreakLock = 18810;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_InitLock = 18839;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_RenewLock = 18842;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_ExitLock = 18844;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software_SoftwareIdentifier_Lock_BreakLock = 18846;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_InitLock = 18875;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_RenewLock = 18878;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_ExitLock = 18880;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_Lock_BreakLock = 18882;

        /// <remarks />
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_InitLock = 18947;

        /// <remarks />
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_RenewLock = 18950;

        /// <remarks />
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_ExitLock = 18952;

        /// <remarks />
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_Lock_BreakLock = 18954;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_InitLock = 19084;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_RenewLock = 19087;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_ExitLock = 19089;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Lock_BreakLock = 19091;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_InitLock = 19123;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_RenewLock = 19126;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_ExitLock = 19128;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Components_ComponentIdentifier_Lock_BreakLock = 19130;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_InitLock = 19159;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_RenewLock = 19162;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_ExitLock = 19164;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Software_SoftwareIdentifier_Lock_BreakLock = 19166;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_InitLock = 19195;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_RenewLock = 19198;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_ExitLock = 19200;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_Lock_BreakLock = 19202;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_InitLock = 19267;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_RenewLock = 19270;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_ExitLock = 19272;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_Lock_BreakLock = 19274;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory = 19290;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile = 19293;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject = 19296;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy = 19298;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory = 19302;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile = 19305;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject = 19308;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy = 19310;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory = 19314;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile = 19317;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject = 19320;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy = 19322;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory = 19326;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile = 19329;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject = 19332;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy = 19334;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory = 19339;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile = 19342;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject = 19345;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy = 19347;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory = 19351;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile = 19354;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject = 19357;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy = 19359;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory = 19363;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile = 19366;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject = 19369;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy = 19371;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory = 15002;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile = 15005;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject = 15008;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy = 15010;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag_Start = 19389;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_InitLock = 19403;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_RenewLock = 19406;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_ExitLock = 19408;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_Lock_BreakLock = 19410;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Start = 19457;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Stop = 19460;

        /// <remarks />
        public const uint MotionDeviceSystem_Controllers_KRC_Trace_Trigger = 19463;

        /// <remarks />
        public const uint MotionDeviceSystem_CustomerInfo_Add = 18983;

        /// <remarks />
        public const uint MotionDeviceSystem_CustomerInfo_Delete = 18986;

        /// <remarks />
        public const uint MotionDeviceSystem_CustomerInfo_DeleteByNodeId = 18989;

        /// <remarks />
        public const uint IntegrationInfoType_Lock_InitLock = 15315;

        /// <remarks />
        public const uint IntegrationInfoType_Lock_RenewLock = 15318;

        /// <remarks />
        public const uint IntegrationInfoType_Lock_ExitLock = 15320;

        /// <remarks />
        public const uint IntegrationInfoType_Lock_BreakLock = 15322;

        /// <remarks />
        public const uint KRCDiagStateMachineType_Start = 15701;

        /// <remarks />
        public const uint TraceStateMachineType_Start = 15738;

        /// <remarks />
        public const uint TraceStateMachineType_Stop = 15741;

        /// <remarks />
        public const uint TraceStateMachineType_Trigger = 15744;

        /// <remarks />
        public const uint StartType = 16002;

        /// <remarks />
        public const uint StopType = 16004;

        /// <remarks />
        public const uint TriggerType = 16005;

        /// <remarks />
        public const uint NetworkConnectionPointType_Lock_InitLock = 16339;

        /// <remarks />
        public const uint NetworkConnectionPointType_Lock_RenewLock = 16342;

        /// <remarks />
        public const uint NetworkConnectionPointType_Lock_ExitLock = 16344;

        /// <remarks />
        public const uint NetworkConnectionPointType_Lock_BreakLock = 16346;

        /// <remarks />
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_InitLock = 16357;

        /// <remarks />
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_RenewLock = 16360;

        /// <remarks />
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_ExitLock = 16362;

        /// <remarks />
        public const uint NetworkConnectionPointType_NetworkIdentifier_Lock_BreakLock = 16364;
    }
    #endregion
}
#pragma warning restore 1591
