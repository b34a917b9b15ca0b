namespace Landalia.UaLandaliaManagement
{
    #region Variable Identifiers
    /// <summary>
    /// A class that declares constants for all Variables in the Model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Variables
    {
        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceUri Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceUri = 15002;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceVersion Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceVersion = 15003;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespacePublicationDate Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespacePublicationDate = 15004;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_IsNamespaceSubset Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_IsNamespaceSubset = 15005;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_StaticNodeIdTypes Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_StaticNodeIdTypes = 15006;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_StaticNumericNodeIdRange Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_StaticNumericNodeIdRange = 15007;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_StaticStringNodeIdPattern Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_StaticStringNodeIdPattern = 15008;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Size Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Size = 15010;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Writable Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Writable = 15011;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_UserWritable Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_UserWritable = 15012;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_OpenCount Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_OpenCount = 15013;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Open_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Open_InputArguments = 15016;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Open_OutputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Open_OutputArguments = 15017;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Close_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Close_InputArguments = 15019;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Read_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Read_InputArguments = 15021;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Read_OutputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Read_OutputArguments = 15022;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Write_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Write_InputArguments = 15024;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_GetPosition_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_GetPosition_InputArguments = 15026;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_GetPosition_OutputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_GetPosition_OutputArguments = 15027;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_SetPosition_InputArguments Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_SetPosition_InputArguments = 15029;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_DefaultRolePermissions Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_DefaultRolePermissions = 15031;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_DefaultUserRolePermissions Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_DefaultUserRolePermissions = 15032;

        /// <summary>
        /// The identifier for the KUKAMANAGEMENTNamespaceMetadata_DefaultAccessRestrictions Variable.
        /// </summary>
        public const uint KUKAMANAGEMENTNamespaceMetadata_DefaultAccessRestrictions = 15033;

        /// <summary>
        /// The identifier for the AccessConfigFileLocations_AddFileLocationByPath_InputArguments Variable.
        /// </summary>
        public const uint AccessConfigFileLocations_AddFileLocationByPath_InputArguments = 15418;

        /// <summary>
        /// The identifier for the AccessConfigFileLocations_AddFileLocationByNodeId_InputArguments Variable.
        /// </summary>
        public const uint AccessConfigFileLocations_AddFileLocationByNodeId_InputArguments = 15828;

        /// <summary>
        /// The identifier for the AccessConfigFileLocations_DeleteFileLocation_InputArguments Variable.
        /// </summary>
        public const uint AccessConfigFileLocations_DeleteFileLocation_InputArguments = 15842;

        /// <summary>
        /// The identifier for the PubSubConfigFileLocations_AddFileLocationByPath_InputArguments Variable.
        /// </summary>
        public const uint PubSubConfigFileLocations_AddFileLocationByPath_InputArguments = 15846;

        /// <summary>
        /// The identifier for the PubSubConfigFileLocations_AddFileLocationByNodeId_InputArguments Variable.
        /// </summary>
        public const uint PubSubConfigFileLocations_AddFileLocationByNodeId_InputArguments = 15849;

        /// <summary>
        /// The identifier for the PubSubConfigFileLocations_DeleteFileLocation_InputArguments Variable.
        /// </summary>
        public const uint PubSubConfigFileLocations_DeleteFileLocation_InputArguments = 15852;

        /// <summary>
        /// The identifier for the VariablesFolderType_VariableIdentifier Variable.
        /// </summary>
        public const uint VariablesFolderType_VariableIdentifier = 15813;

        /// <summary>
        /// The identifier for the AddType_InputArguments Variable.
        /// </summary>
        public const uint AddType_InputArguments = 15035;

        /// <summary>
        /// The identifier for the AddType_OutputArguments Variable.
        /// </summary>
        public const uint AddType_OutputArguments = 15036;

        /// <summary>
        /// The identifier for the DeleteType_InputArguments Variable.
        /// </summary>
        public const uint DeleteType_InputArguments = 15038;

        /// <summary>
        /// The identifier for the DeleteByNodeIdType_InputArguments Variable.
        /// </summary>
        public const uint DeleteByNodeIdType_InputArguments = 15040;

        /// <summary>
        /// The identifier for the LandaliaFileType_Open_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Open_InputArguments = 15048;

        /// <summary>
        /// The identifier for the LandaliaFileType_Open_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Open_OutputArguments = 15049;

        /// <summary>
        /// The identifier for the LandaliaFileType_Close_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Close_InputArguments = 15051;

        /// <summary>
        /// The identifier for the LandaliaFileType_Read_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Read_InputArguments = 15053;

        /// <summary>
        /// The identifier for the LandaliaFileType_Read_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Read_OutputArguments = 15054;

        /// <summary>
        /// The identifier for the LandaliaFileType_Write_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_Write_InputArguments = 15056;

        /// <summary>
        /// The identifier for the LandaliaFileType_GetPosition_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_GetPosition_InputArguments = 15058;

        /// <summary>
        /// The identifier for the LandaliaFileType_GetPosition_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_GetPosition_OutputArguments = 15059;

        /// <summary>
        /// The identifier for the LandaliaFileType_SetPosition_InputArguments Variable.
        /// </summary>
        public const uint LandaliaFileType_SetPosition_InputArguments = 15061;

        /// <summary>
        /// The identifier for the LandaliaFileType_CreationTime Variable.
        /// </summary>
        public const uint LandaliaFileType_CreationTime = 15062;

        /// <summary>
        /// The identifier for the LandaliaFileType_LastWriteTime Variable.
        /// </summary>
        public const uint LandaliaFileType_LastWriteTime = 15063;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_Locked Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_Locked = 15864;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_LockingClient Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_LockingClient = 15865;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_LockingUser Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_LockingUser = 15866;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_RemainingLockTime = 15867;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_InitLock_InputArguments = 15869;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_InitLock_OutputArguments = 15870;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_RenewLock_OutputArguments = 15872;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_ExitLock_OutputArguments = 15874;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Lock_BreakLock_OutputArguments = 15876;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_Description Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_Description = 15891;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_ParameterSet_InstallationDate Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_ParameterSet_InstallationDate = 15892;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_ParameterSet_InstalledIntegrated Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_ParameterSet_InstalledIntegrated = 15893;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType_ParameterSet_ReleaseDate Variable.
        /// </summary>
        public const uint LandaliaSoftwareType_ParameterSet_ReleaseDate = 15894;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_Locked Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_Locked = 15074;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_LockingClient Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_LockingClient = 15075;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_LockingUser Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_LockingUser = 15076;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_RemainingLockTime Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_RemainingLockTime = 15077;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_InitLock_InputArguments Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_InitLock_InputArguments = 15079;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_InitLock_OutputArguments Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_InitLock_OutputArguments = 15080;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_RenewLock_OutputArguments Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_RenewLock_OutputArguments = 15082;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_ExitLock_OutputArguments Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_ExitLock_OutputArguments = 15084;

        /// <summary>
        /// The identifier for the OperatingSystemType_Lock_BreakLock_OutputArguments Variable.
        /// </summary>
        public const uint OperatingSystemType_Lock_BreakLock_OutputArguments = 15086;

        /// <summary>
        /// The identifier for the OperatingSystemType_Memory Variable.
        /// </summary>
        public const uint OperatingSystemType_Memory = 15101;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_InstallationDate Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_InstallationDate = 15102;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_ReleaseDate Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_ReleaseDate = 15103;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_AvailableMemory Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_AvailableMemory = 15104;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_IdleTime Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_IdleTime = 15105;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_Processes Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_Processes = 15106;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_SecurityUpdate Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_SecurityUpdate = 15107;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_Services Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_Services = 15108;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_Partitions Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_Partitions = 15109;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_SystemProcesses Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_SystemProcesses = 15110;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_TotalCpuUsage Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_TotalCpuUsage = 15111;

        /// <summary>
        /// The identifier for the OperatingSystemType_ParameterSet_TotalMemoryUse Variable.
        /// </summary>
        public const uint OperatingSystemType_ParameterSet_TotalMemoryUse = 15112;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_DataSetWriterId Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_DataSetWriterId = 15115;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_DataSetFieldContentMask Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_DataSetFieldContentMask = 15116;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_DataSetWriterProperties Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_DataSetWriterProperties = 15118;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Status_State Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Status_State = 15122;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel = 15126;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation = 15127;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active = 15128;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification = 15129;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel = 15130;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError = 15132;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active = 15133;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification = 15134;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel = 15135;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_SubError Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_SubError = 15138;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError = 15140;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active = 15141;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification = 15142;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel = 15143;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod = 15145;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active = 15146;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification = 15147;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel = 15148;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent = 15150;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active = 15151;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification = 15152;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel = 15153;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError = 15155;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active = 15156;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification = 15157;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel = 15158;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent = 15160;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active = 15161;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification = 15162;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel = 15163;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod = 15165;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active = 15166;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification = 15167;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel = 15168;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages = 15171;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active = 15172;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification = 15173;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel = 15174;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel = 15177;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel = 15179;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel = 15181;

        /// <summary>
        /// The identifier for the PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel = 15183;

        /// <summary>
        /// The identifier for the PublishedFilesType_ExtensionFields_AddExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedFilesType_ExtensionFields_AddExtensionField_InputArguments = 15189;

        /// <summary>
        /// The identifier for the PublishedFilesType_ExtensionFields_AddExtensionField_OutputArguments Variable.
        /// </summary>
        public const uint PublishedFilesType_ExtensionFields_AddExtensionField_OutputArguments = 15190;

        /// <summary>
        /// The identifier for the PublishedFilesType_ExtensionFields_RemoveExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedFilesType_ExtensionFields_RemoveExtensionField_InputArguments = 15192;

        /// <summary>
        /// The identifier for the PublishedFilesType_DirectoryId Variable.
        /// </summary>
        public const uint PublishedFilesType_DirectoryId = 15193;

        /// <summary>
        /// The identifier for the PublishedFilesType_FileName Variable.
        /// </summary>
        public const uint PublishedFilesType_FileName = 15194;

        /// <summary>
        /// The identifier for the PublishedFilesType_TransmissionInterval Variable.
        /// </summary>
        public const uint PublishedFilesType_TransmissionInterval = 15195;

        /// <summary>
        /// The identifier for the PublishedFilesType_TransmitOnlyChanges Variable.
        /// </summary>
        public const uint PublishedFilesType_TransmitOnlyChanges = 15196;

        /// <summary>
        /// The identifier for the PublishedFilesType_TransmitAtLeastOnce Variable.
        /// </summary>
        public const uint PublishedFilesType_TransmitAtLeastOnce = 15197;

        /// <summary>
        /// The identifier for the PublishedFilesType_TransmitOnlyNewestFile Variable.
        /// </summary>
        public const uint PublishedFilesType_TransmitOnlyNewestFile = 15198;

        /// <summary>
        /// The identifier for the PublishedFilesType_HashAlgorithm Variable.
        /// </summary>
        public const uint PublishedFilesType_HashAlgorithm = 15199;

        /// <summary>
        /// The identifier for the PublishedFilesType_CompressStrategy Variable.
        /// </summary>
        public const uint PublishedFilesType_CompressStrategy = 15200;

        /// <summary>
        /// The identifier for the PublishedFilesType_ChunkSize Variable.
        /// </summary>
        public const uint PublishedFilesType_ChunkSize = 15201;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetWriterId Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetWriterId = 15204;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetFieldContentMask Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetFieldContentMask = 15205;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetWriterProperties Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_DataSetWriterProperties = 15207;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Status_State Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Status_State = 15211;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel = 15215;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation = 15216;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active = 15217;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification = 15218;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel = 15219;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError = 15221;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active = 15222;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification = 15223;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel = 15224;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_SubError Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_SubError = 15227;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError = 15229;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active = 15230;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification = 15231;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel = 15232;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod = 15234;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active = 15235;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification = 15236;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel = 15237;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent = 15239;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active = 15240;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification = 15241;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel = 15242;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError = 15244;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active = 15245;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification = 15246;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel = 15247;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent = 15249;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active = 15250;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification = 15251;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel = 15252;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod = 15254;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active = 15255;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification = 15256;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel = 15257;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages = 15260;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active = 15261;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification = 15262;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel = 15263;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel = 15266;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel = 15268;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel = 15270;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel = 15272;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_ExtensionFields_AddExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_ExtensionFields_AddExtensionField_InputArguments = 15278;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_ExtensionFields_AddExtensionField_OutputArguments Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_ExtensionFields_AddExtensionField_OutputArguments = 15279;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_ExtensionFields_RemoveExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_ExtensionFields_RemoveExtensionField_InputArguments = 15281;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_PubSubEventNotifier Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_PubSubEventNotifier = 15282;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_ModifyFieldSelection_InputArguments Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_ModifyFieldSelection_InputArguments = 15286;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_ModifyFieldSelection_OutputArguments Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_ModifyFieldSelection_OutputArguments = 15287;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType_DaysToPast Variable.
        /// </summary>
        public const uint PublishedHistoricalEventsType_DaysToPast = 15288;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetWriterId Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetWriterId = 15291;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetFieldContentMask Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetFieldContentMask = 15292;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetWriterProperties Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_DataSetWriterProperties = 15294;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Status_State Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Status_State = 15298;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel = 15302;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation = 15303;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active = 15304;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification = 15305;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel = 15306;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError = 15308;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active = 15309;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification = 15310;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel = 15311;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_SubError Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_SubError = 15314;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError = 15316;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active = 15317;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification = 15318;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel = 15319;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod = 15321;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active = 15322;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification = 15323;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel = 15324;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent = 15326;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active = 15327;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification = 15328;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel = 15329;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError = 15331;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active = 15332;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification = 15333;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel = 15334;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent = 15336;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active = 15337;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification = 15338;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel = 15339;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod = 15341;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active = 15342;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification = 15343;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel = 15344;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages = 15347;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active = 15348;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification = 15349;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel = 15350;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel = 15353;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel = 15355;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel = 15357;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel = 15359;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_ExtensionFields_AddExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_ExtensionFields_AddExtensionField_InputArguments = 15365;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_ExtensionFields_AddExtensionField_OutputArguments Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_ExtensionFields_AddExtensionField_OutputArguments = 15366;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_ExtensionFields_RemoveExtensionField_InputArguments Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_ExtensionFields_RemoveExtensionField_InputArguments = 15368;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_StateMachineId Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_StateMachineId = 15369;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_TriggerMethodId Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_TriggerMethodId = 15370;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_InputArguments Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_InputArguments = 15371;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_HashAlgorithm Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_HashAlgorithm = 15372;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_CompressStrategy Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_CompressStrategy = 15373;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_ChunkSize Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_ChunkSize = 15374;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_TriggerInterval Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_TriggerInterval = 15375;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_RetryCount Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_RetryCount = 15376;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_RetryDelay Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_RetryDelay = 15377;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType_DeleteAfterTransfer Variable.
        /// </summary>
        public const uint PublishedTriggeredFilesType_DeleteAfterTransfer = 15378;

        /// <summary>
        /// The identifier for the FileLocationType_AddFileLocationByPath_InputArguments Variable.
        /// </summary>
        public const uint FileLocationType_AddFileLocationByPath_InputArguments = 15381;

        /// <summary>
        /// The identifier for the FileLocationType_AddFileLocationByPath_OutputArguments Variable.
        /// </summary>
        public const uint FileLocationType_AddFileLocationByPath_OutputArguments = 15382;

        /// <summary>
        /// The identifier for the FileLocationType_AddFileLocationByNodeId_InputArguments Variable.
        /// </summary>
        public const uint FileLocationType_AddFileLocationByNodeId_InputArguments = 15384;

        /// <summary>
        /// The identifier for the FileLocationType_AddFileLocationByNodeId_OutputArguments Variable.
        /// </summary>
        public const uint FileLocationType_AddFileLocationByNodeId_OutputArguments = 15385;

        /// <summary>
        /// The identifier for the FileLocationType_DeleteFileLocation_InputArguments Variable.
        /// </summary>
        public const uint FileLocationType_DeleteFileLocation_InputArguments = 15387;

        /// <summary>
        /// The identifier for the FileLocationType_DeleteFileLocation_OutputArguments Variable.
        /// </summary>
        public const uint FileLocationType_DeleteFileLocation_OutputArguments = 15388;

        /// <summary>
        /// The identifier for the AddFileLocationByPathType_InputArguments Variable.
        /// </summary>
        public const uint AddFileLocationByPathType_InputArguments = 15390;

        /// <summary>
        /// The identifier for the AddFileLocationByNodeIdType_InputArguments Variable.
        /// </summary>
        public const uint AddFileLocationByNodeIdType_InputArguments = 15392;

        /// <summary>
        /// The identifier for the DeleteFileLocationType_InputArguments Variable.
        /// </summary>
        public const uint DeleteFileLocationType_InputArguments = 15394;

        /// <summary>
        /// The identifier for the Configuration_FileLocationTypeIdentifier_AddFileLocationByPath_InputArguments Variable.
        /// </summary>
        public const uint Configuration_FileLocationTypeIdentifier_AddFileLocationByPath_InputArguments = 15398;

        /// <summary>
        /// The identifier for the Configuration_FileLocationTypeIdentifier_AddFileLocationByNodeId_InputArguments Variable.
        /// </summary>
        public const uint Configuration_FileLocationTypeIdentifier_AddFileLocationByNodeId_InputArguments = 15401;

        /// <summary>
        /// The identifier for the Configuration_FileLocationTypeIdentifier_DeleteFileLocation_InputArguments Variable.
        /// </summary>
        public const uint Configuration_FileLocationTypeIdentifier_DeleteFileLocation_InputArguments = 15404;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_InputArguments = 15818;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_OutputArguments = 15819;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateFile_InputArguments = 15821;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateFile_OutputArguments = 15822;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject_InputArguments = 15824;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_InputArguments = 15826;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_OutputArguments = 15827;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_InputArguments = 15830;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_OutputArguments = 15831;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_InputArguments = 15833;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_OutputArguments = 15834;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject_InputArguments = 15836;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_InputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_InputArguments = 15838;

        /// <summary>
        /// The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_OutputArguments Variable.
        /// </summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_OutputArguments = 15839;

        /// <summary>
        /// The identifier for the ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath_InputArguments Variable.
        /// </summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath_InputArguments = 15409;

        /// <summary>
        /// The identifier for the ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId_InputArguments Variable.
        /// </summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId_InputArguments = 15412;

        /// <summary>
        /// The identifier for the ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation_InputArguments Variable.
        /// </summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation_InputArguments = 15415;

        /// <summary>
        /// The identifier for the DataSourceDiagnostics_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnostics_Enabled = 6001;

        /// <summary>
        /// The identifier for the DataSourceDiagnostics_DataSourceDiagnosticsIdentifier_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnostics_DataSourceDiagnosticsIdentifier_Enabled = 15420;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsSummaryType_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnosticsSummaryType_Enabled = 15474;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier_Enabled = 15476;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsType_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnosticsType_Enabled = 15530;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_Enabled Variable.
        /// </summary>
        public const uint DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_Enabled = 15584;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_StartTime Variable.
        /// </summary>
        public const uint DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_StartTime = 15585;

        /// <summary>
        /// The identifier for the DiagnosticsCounterType_Enabled Variable.
        /// </summary>
        public const uint DiagnosticsCounterType_Enabled = 15587;

        /// <summary>
        /// The identifier for the DiagnosticsCounterType_StartTime Variable.
        /// </summary>
        public const uint DiagnosticsCounterType_StartTime = 15588;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_HistogramRange Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_HistogramRange = 15592;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_HistogramBinNumber Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_HistogramBinNumber = 15593;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value = 15594;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Count Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Count = 15595;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Min Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Min = 15596;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Max Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Max = 15597;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Mean Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Mean = 15598;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Variance Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Variance = 15599;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_StdDeviation Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_StdDeviation = 15600;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_MeasurementTime Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_MeasurementTime = 15601;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_Histogram Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_Histogram = 15602;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType_Value_EngineeringUnits Variable.
        /// </summary>
        public const uint AggregationDeviationsCounterType_Value_EngineeringUnits = 15603;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value = 15608;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value_Count Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value_Count = 15609;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value_Error Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value_Error = 15610;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value_MeasurementTime Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value_MeasurementTime = 15611;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value_CountPerSecond Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value_CountPerSecond = 15612;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType_Value_ErrorPerSecond Variable.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType_Value_ErrorPerSecond = 15613;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_WindowSize Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_WindowSize = 15618;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_HistogramRange Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_HistogramRange = 15619;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_HistogramBinNumber Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_HistogramBinNumber = 15620;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value = 15621;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Count Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Count = 15622;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Min Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Min = 15623;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Max Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Max = 15624;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Mean Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Mean = 15625;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Variance Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Variance = 15626;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_StdDeviation Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_StdDeviation = 15627;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_MeasurementTime Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_MeasurementTime = 15628;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_Histogram Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_Histogram = 15629;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType_Value_EngineeringUnits Variable.
        /// </summary>
        public const uint AverageDeviationsCounterType_Value_EngineeringUnits = 15630;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_WindowSize Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_WindowSize = 15634;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value = 15635;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value_Count Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value_Count = 15636;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value_Error Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value_Error = 15637;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value_MeasurementTime Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value_MeasurementTime = 15638;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value_CountPerSecond Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value_CountPerSecond = 15639;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType_Value_ErrorPerSecond Variable.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType_Value_ErrorPerSecond = 15640;

        /// <summary>
        /// The identifier for the ProcessResourceType_CpuUsage Variable.
        /// </summary>
        public const uint ProcessResourceType_CpuUsage = 15642;

        /// <summary>
        /// The identifier for the ProcessResourceType_FileVersion Variable.
        /// </summary>
        public const uint ProcessResourceType_FileVersion = 15643;

        /// <summary>
        /// The identifier for the ProcessResourceType_Memory Variable.
        /// </summary>
        public const uint ProcessResourceType_Memory = 15644;

        /// <summary>
        /// The identifier for the ProcessResourceType_ModuleName Variable.
        /// </summary>
        public const uint ProcessResourceType_ModuleName = 15645;

        /// <summary>
        /// The identifier for the ProcessResourceType_Name Variable.
        /// </summary>
        public const uint ProcessResourceType_Name = 15646;

        /// <summary>
        /// The identifier for the ProcessResourceType_PID Variable.
        /// </summary>
        public const uint ProcessResourceType_PID = 15647;

        /// <summary>
        /// The identifier for the ProcessResourceType_ProductName Variable.
        /// </summary>
        public const uint ProcessResourceType_ProductName = 15648;

        /// <summary>
        /// The identifier for the ProcessResourceType_ProductVersion Variable.
        /// </summary>
        public const uint ProcessResourceType_ProductVersion = 15649;

        /// <summary>
        /// The identifier for the ProcessResourceType_StartTime Variable.
        /// </summary>
        public const uint ProcessResourceType_StartTime = 15650;

        /// <summary>
        /// The identifier for the ProcessResourceType_User Variable.
        /// </summary>
        public const uint ProcessResourceType_User = 15651;

        /// <summary>
        /// The identifier for the ServiceResourceType_Description Variable.
        /// </summary>
        public const uint ServiceResourceType_Description = 15653;

        /// <summary>
        /// The identifier for the ServiceResourceType_DisplayName Variable.
        /// </summary>
        public const uint ServiceResourceType_DisplayName = 15654;

        /// <summary>
        /// The identifier for the ServiceResourceType_Name Variable.
        /// </summary>
        public const uint ServiceResourceType_Name = 15655;

        /// <summary>
        /// The identifier for the ServiceResourceType_PID Variable.
        /// </summary>
        public const uint ServiceResourceType_PID = 15656;

        /// <summary>
        /// The identifier for the ServiceResourceType_StartType Variable.
        /// </summary>
        public const uint ServiceResourceType_StartType = 15657;

        /// <summary>
        /// The identifier for the ServiceResourceType_Status Variable.
        /// </summary>
        public const uint ServiceResourceType_Status = 15658;

        /// <summary>
        /// The identifier for the ServiceResourceType_User Variable.
        /// </summary>
        public const uint ServiceResourceType_User = 15659;

        /// <summary>
        /// The identifier for the PartitionInformationType_Name Variable.
        /// </summary>
        public const uint PartitionInformationType_Name = 15661;

        /// <summary>
        /// The identifier for the PartitionInformationType_VolumeLabel Variable.
        /// </summary>
        public const uint PartitionInformationType_VolumeLabel = 15662;

        /// <summary>
        /// The identifier for the PartitionInformationType_FileSystem Variable.
        /// </summary>
        public const uint PartitionInformationType_FileSystem = 15663;

        /// <summary>
        /// The identifier for the PartitionInformationType_Size Variable.
        /// </summary>
        public const uint PartitionInformationType_Size = 15664;

        /// <summary>
        /// The identifier for the PartitionInformationType_FreeSpace Variable.
        /// </summary>
        public const uint PartitionInformationType_FreeSpace = 15665;

        /// <summary>
        /// The identifier for the SmartAttributeType_Current Variable.
        /// </summary>
        public const uint SmartAttributeType_Current = 15667;

        /// <summary>
        /// The identifier for the SmartAttributeType_Flags Variable.
        /// </summary>
        public const uint SmartAttributeType_Flags = 15668;

        /// <summary>
        /// The identifier for the SmartAttributeType_Id Variable.
        /// </summary>
        public const uint SmartAttributeType_Id = 15669;

        /// <summary>
        /// The identifier for the SmartAttributeType_Name Variable.
        /// </summary>
        public const uint SmartAttributeType_Name = 15670;

        /// <summary>
        /// The identifier for the SmartAttributeType_RawValue Variable.
        /// </summary>
        public const uint SmartAttributeType_RawValue = 15671;

        /// <summary>
        /// The identifier for the SmartAttributeType_Threshold Variable.
        /// </summary>
        public const uint SmartAttributeType_Threshold = 15672;

        /// <summary>
        /// The identifier for the SmartAttributeType_Worst Variable.
        /// </summary>
        public const uint SmartAttributeType_Worst = 15673;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType_Count Variable.
        /// </summary>
        public const uint NumberOfOperationsVariableType_Count = 15675;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType_Error Variable.
        /// </summary>
        public const uint NumberOfOperationsVariableType_Error = 15676;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType_MeasurementTime Variable.
        /// </summary>
        public const uint NumberOfOperationsVariableType_MeasurementTime = 15677;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType_CountPerSecond Variable.
        /// </summary>
        public const uint NumberOfOperationsVariableType_CountPerSecond = 15678;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType_ErrorPerSecond Variable.
        /// </summary>
        public const uint NumberOfOperationsVariableType_ErrorPerSecond = 15679;

        /// <summary>
        /// The identifier for the DeviationVariableType_Count Variable.
        /// </summary>
        public const uint DeviationVariableType_Count = 15681;

        /// <summary>
        /// The identifier for the DeviationVariableType_Min Variable.
        /// </summary>
        public const uint DeviationVariableType_Min = 15682;

        /// <summary>
        /// The identifier for the DeviationVariableType_Max Variable.
        /// </summary>
        public const uint DeviationVariableType_Max = 15683;

        /// <summary>
        /// The identifier for the DeviationVariableType_Mean Variable.
        /// </summary>
        public const uint DeviationVariableType_Mean = 15684;

        /// <summary>
        /// The identifier for the DeviationVariableType_Variance Variable.
        /// </summary>
        public const uint DeviationVariableType_Variance = 15685;

        /// <summary>
        /// The identifier for the DeviationVariableType_StdDeviation Variable.
        /// </summary>
        public const uint DeviationVariableType_StdDeviation = 15686;

        /// <summary>
        /// The identifier for the DeviationVariableType_MeasurementTime Variable.
        /// </summary>
        public const uint DeviationVariableType_MeasurementTime = 15687;

        /// <summary>
        /// The identifier for the DeviationVariableType_Histogram Variable.
        /// </summary>
        public const uint DeviationVariableType_Histogram = 15688;

        /// <summary>
        /// The identifier for the DeviationVariableType_EngineeringUnits Variable.
        /// </summary>
        public const uint DeviationVariableType_EngineeringUnits = 15689;

        /// <summary>
        /// The identifier for the SmartAttributeFlags_EnumValues Variable.
        /// </summary>
        public const uint SmartAttributeFlags_EnumValues = 15702;

        /// <summary>
        /// The identifier for the CompressionStrategy_EnumStrings Variable.
        /// </summary>
        public const uint CompressionStrategy_EnumStrings = 15704;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema = 15716;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_NamespaceUri Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_NamespaceUri = 15718;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_Deprecated Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_Deprecated = 15719;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_ProcessResource Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_ProcessResource = 15720;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_ServiceResource Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_ServiceResource = 15723;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_PartitionInformation Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_PartitionInformation = 15726;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_SmartAttribute Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_SmartAttribute = 15729;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_PublishedFilesDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_PublishedFilesDataType = 15732;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_PublishedHistoricalEventsDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_PublishedHistoricalEventsDataType = 15735;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_PublishedTriggeredFilesDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_PublishedTriggeredFilesDataType = 15738;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_CounterValueDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_CounterValueDataType = 15741;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_NumberOfOperationsDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_NumberOfOperationsDataType = 15744;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_DeviationDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_DeviationDataType = 15747;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_BinarySchema_HistogramBinDataTyp Variable.
        /// </summary>
        public const uint UaLandaliaManagement_BinarySchema_HistogramBinDataTyp = 15750;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema = 15764;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_NamespaceUri Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_NamespaceUri = 15766;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_Deprecated Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_Deprecated = 15767;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_ProcessResource Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_ProcessResource = 15768;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_ServiceResource Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_ServiceResource = 15771;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_PartitionInformation Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_PartitionInformation = 15774;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_SmartAttribute Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_SmartAttribute = 15777;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_PublishedFilesDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_PublishedFilesDataType = 15780;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_PublishedHistoricalEventsDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_PublishedHistoricalEventsDataType = 15783;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_PublishedTriggeredFilesDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_PublishedTriggeredFilesDataType = 15786;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_CounterValueDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_CounterValueDataType = 15789;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_NumberOfOperationsDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_NumberOfOperationsDataType = 15792;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_DeviationDataType Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_DeviationDataType = 15795;

        /// <summary>
        /// The identifier for the UaLandaliaManagement_XmlSchema_HistogramBinDataTyp Variable.
        /// </summary>
        public const uint UaLandaliaManagement_XmlSchema_HistogramBinDataTyp = 15798;
    }
    #endregion
}
