namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A class that declares constants for all VariableTypes in the namespace used by the model design.
    /// </summary>
    /// <remarks>
    /// Every VariableType has a symbolic identifier which is used to initialize instances of the type.
    /// </remarks>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class VariableTypes
    {
        /// <summary>
        /// The identifier for the DeviationVariableType VariableType.
        /// </summary>
        public const uint DeviationVariableType = 15680;

        /// <summary>
        /// The identifier for the NumberOfOperationsVariableType VariableType.
        /// </summary>
        public const uint NumberOfOperationsVariableType = 15674;

        /// <summary>
        /// The identifier for the PartitionInformationType VariableType.
        /// </summary>
        public const uint PartitionInformationType = 15660;

        /// <summary>
        /// The identifier for the ProcessResourceType VariableType.
        /// </summary>
        public const uint ProcessResourceType = 15641;

        /// <summary>
        /// The identifier for the ServiceResourceType VariableType.
        /// </summary>
        public const uint ServiceResourceType = 15652;

        /// <summary>
        /// The identifier for the SmartAttributeType VariableType.
        /// </summary>
        public const uint SmartAttributeType = 15666;
    }
}
