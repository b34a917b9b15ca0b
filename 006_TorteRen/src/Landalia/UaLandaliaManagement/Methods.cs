namespace Landalia.UaLandaliaManagement
{
    #region Method Identifiers
    /// <summary>
    /// A class that declares constants for all Methods in the Landalia.UaLandaliaManagement namespace.
    /// </summary>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class Methods
    {
        /// <summary>The identifier for the AggregationDeviationsCounterType_Reset Method.</summary>
        public const uint AggregationDeviationsCounterType_Reset = 15604;

        /// <summary>The identifier for the AggregationNumberOfOperationsCounterType_Reset Method.</summary>
        public const uint AggregationNumberOfOperationsCounterType_Reset = 15614;

        /// <summary>The identifier for the ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId Method.</summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId = 15411;

        /// <summary>The identifier for the ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath Method.</summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath = 15408;

        /// <summary>The identifier for the ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation Method.</summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation = 15414;

        /// <summary>The identifier for the FileLocationType_AddFileLocationByNodeId Method.</summary>
        public const uint FileLocationType_AddFileLocationByNodeId = 15383;

        /// <summary>The identifier for the FileLocationType_AddFileLocationByPath Method.</summary>
        public const uint FileLocationType_AddFileLocationByPath = 15380;

        /// <summary>The identifier for the FileLocationType_DeleteFileLocation Method.</summary>
        public const uint FileLocationType_DeleteFileLocation = 15386;

        /// <summary>The identifier for the Configuration_AccessConfigFileLocations_AddFileLocationByNodeId Method.</summary>
        public const uint Configuration_AccessConfigFileLocations_AddFileLocationByNodeId = 15816;

        /// <summary>The identifier for the Configuration_AccessConfigFileLocations_AddFileLocationByPath Method.</summary>
        public const uint Configuration_AccessConfigFileLocations_AddFileLocationByPath = 15417;

        /// <summary>The identifier for the Configuration_AccessConfigFileLocations_DeleteFileLocation Method.</summary>
        public const uint Configuration_AccessConfigFileLocations_DeleteFileLocation = 15841;

        /// <summary>The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory Method.</summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory = 15817;

        /// <summary>The identifier for the Configuration_ConfigurationCache_AccessConfigurations_CreateFile Method.</summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateFile = 15820;

        /// <summary>The identifier for the Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject Method.</summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject = 15823;

        /// <summary>The identifier for the Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy Method.</summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy = 15825;

        /// <summary>The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory Method.</summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory = 15829;

        /// <summary>The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_CreateFile Method.</summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateFile = 15832;

        /// <summary>The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject Method.</summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject = 15835;

        /// <summary>The identifier for the Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy Method.</summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy = 15837;

        /// <summary>The identifier for the Configuration_PubSubConfigFileLocations_AddFileLocationByNodeId Method.</summary>
        public const uint Configuration_PubSubConfigFileLocations_AddFileLocationByNodeId = 15848;

        /// <summary>The identifier for the Configuration_PubSubConfigFileLocations_AddFileLocationByPath Method.</summary>
        public const uint Configuration_PubSubConfigFileLocations_AddFileLocationByPath = 15845;

        /// <summary>The identifier for the Configuration_PubSubConfigFileLocations_DeleteFileLocation Method.</summary>
        public const uint Configuration_PubSubConfigFileLocations_DeleteFileLocation = 15851;
    }
    #endregion
}
