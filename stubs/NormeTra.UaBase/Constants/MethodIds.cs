// Stand-in for the OPC UA SDK (NormeTra.UaBase): method NodeIds of namespace 0, numbers from the OPC UA specification.
namespace NormeTra.UaBase
{
    /// <summary>
    /// Holds only the listed method NodeIds of namespace 0, while the SDK's MethodIds has a field
    /// for every standard method node, so other names resolve there but not here.
    /// </summary>
    public static class MethodIds
    {
        public static readonly NodeId ConditionType_ConditionRefresh = new NodeId(3875u, 0);
        public static readonly NodeId DataSetFolderType_AddDataSetFolder = new NodeId(16994u, 0);
        public static readonly NodeId DataSetFolderType_AddPublishedDataItems = new NodeId(14493u, 0);
        public static readonly NodeId DataSetFolderType_AddPublishedEvents = new NodeId(14496u, 0);
        public static readonly NodeId DataSetFolderType_RemoveDataSetFolder = new NodeId(16997u, 0);
        public static readonly NodeId DataSetFolderType_RemovePublishedDataSet = new NodeId(14499u, 0);
        public static readonly NodeId FileType_Close = new NodeId(11583u, 0);
        public static readonly NodeId FileType_GetPosition = new NodeId(11590u, 0);
        public static readonly NodeId FileType_Open = new NodeId(11580u, 0);
        public static readonly NodeId FileType_Read = new NodeId(11585u, 0);
        public static readonly NodeId FileType_SetPosition = new NodeId(11593u, 0);
        public static readonly NodeId FileType_Write = new NodeId(11588u, 0);
        public static readonly NodeId PubSubConnectionType_AddWriterGroup = new NodeId(17427u, 0);
        public static readonly NodeId PubSubConnectionType_RemoveGroup = new NodeId(14225u, 0);
        public static readonly NodeId PubSubStatusType_Disable = new NodeId(14646u, 0);
        public static readonly NodeId PubSubStatusType_Enable = new NodeId(14645u, 0);
        public static readonly NodeId PublishedDataItemsType_AddVariables = new NodeId(14555u, 0);
        public static readonly NodeId PublishedDataItemsType_RemoveVariables = new NodeId(14558u, 0);
        public static readonly NodeId PublishedEventsType_ModifyFieldSelection = new NodeId(15052u, 0);
        public static readonly NodeId WriterGroupType_AddDataSetWriter = new NodeId(17969u, 0);
        public static readonly NodeId WriterGroupType_RemoveDataSetWriter = new NodeId(17992u, 0);
    }
}
