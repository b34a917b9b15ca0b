#region Using Directives
#endregion

namespace NormeTra.UaClient
{
    /// <summary>
    /// Describes the type system to which the dictionary contains type descriptions.
    /// </summary>
    public class DataTypeDictionaryIdentity
    {
        /// <summary>
        /// The NodeId for the dictionary.
        /// </summary>
        public UaBase.ExpandedNodeId DictionaryId { get; set; }

        /// <summary>
        /// The NodeId for the type system to which the dictionary applies.
        /// </summary>
        public UaBase.NodeId TypeSystemId { get; set; }

        /// <summary>
        /// The namespace to which the dictionary applies.
        /// </summary>
        public string NamespaceUri { get; set; }

        /// <summary>
        /// Any user customizations that go along with the dictionary.
        /// </summary>
        public object UserData { get; set; }
    }

    /// <summary>
    /// Describes a Dictionary.
    /// </summary>
    public class DataTypeDictionary : DataTypeDictionaryIdentity
    {
        /// <summary>
        /// The raw data for the dictionary.
        /// </summary>
        public byte[] SchemaData { get; set; }

        /// <summary>
        /// The parsed representation of the schema data (e.g. a XmlSchemaSet object).
        /// </summary>
        public object Schema { get; set; }
    }
}
