#region Using Directives
#endregion

namespace NormeTra.UaClient
{
    /// <summary>
    /// Contains the complete description of a data type.
    /// </summary>
    public class DataTypeDescription
    {
        /// <summary>
        /// The DataType Node Id.
        /// </summary>
        public UaBase.NodeId DataTypeId { get; internal set; }

        /// <summary>
        /// The Encoding Id for the encoded data. 
        /// </summary>
        public UaBase.NodeId EncodingId { get; internal set; }

        /// <summary>
        /// The type name for the data type in XML schema.
        /// </summary>
        public string TypeName { get; internal set; }

        /// <summary>
        /// The dictionary where the description was defined.
        /// </summary>
        public DataTypeDictionary Dictionary { get; internal set; }

        /// <summary>
        /// Any user customizations that go along with the description.
        /// </summary>
        public object UserData { get; set; }
    }
}
