// Stand-in for the OPC UA SDK (NormeTra.UaBase): object type NodeIds of namespace 0, numbers from the OPC UA specification.
namespace NormeTra.UaBase
{
    /// <summary>
    /// Holds only the listed object type NodeIds of namespace 0, while the SDK's ObjectTypeIds has
    /// a field for every standard object type, so other names resolve there but not here.
    /// </summary>
    public static class ObjectTypeIds
    {
        public static readonly NodeId BaseEventType = new NodeId(2041u, 0);
        public static readonly NodeId BaseObjectType = new NodeId(58u, 0);
        public static readonly NodeId FileType = new NodeId(11575u, 0);
        public static readonly NodeId BrokerConnectionTransportType = new NodeId(15155u, 0);
        public static readonly NodeId BrokerDataSetWriterTransportType = new NodeId(21138u, 0);
        public static readonly NodeId BrokerWriterGroupTransportType = new NodeId(21136u, 0);
        public static readonly NodeId ConditionType = new NodeId(2782u, 0);
        public static readonly NodeId DataSetFolderType = new NodeId(14477u, 0);
        public static readonly NodeId DataSetWriterType = new NodeId(15298u, 0);
        public static readonly NodeId DataTypeSystemType = new NodeId(75u, 0);
        public static readonly NodeId FileDirectoryType = new NodeId(13353u, 0);
        public static readonly NodeId FolderType = new NodeId(61u, 0);
        public static readonly NodeId GeneralModelChangeEventType = new NodeId(2133u, 0);
        public static readonly NodeId JsonDataSetWriterMessageType = new NodeId(21128u, 0);
        public static readonly NodeId JsonWriterGroupMessageType = new NodeId(21126u, 0);
        public static readonly NodeId NetworkAddressUrlType = new NodeId(21147u, 0);
        public static readonly NodeId ProcessConditionClassType = new NodeId(11164u, 0);
        public static readonly NodeId PubSubConnectionType = new NodeId(14209u, 0);
        public static readonly NodeId PublishedDataItemsType = new NodeId(14534u, 0);
        public static readonly NodeId PublishedEventsType = new NodeId(14572u, 0);
        public static readonly NodeId RsaMinApplicationCertificateType = new NodeId(12559u, 0);
        public static readonly NodeId RsaSha256ApplicationCertificateType = new NodeId(12560u, 0);
        public static readonly NodeId TransitionEventType = new NodeId(2311u, 0);
        public static readonly NodeId WriterGroupType = new NodeId(17725u, 0);
    }
}
