// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the method interfaces of the PubSub configuration models (one method per method of the OPC UA PubSub types).
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public interface IPublishSubscribeMethods
    {
        StatusCode AddConnection(RequestContext context, PublishSubscribeModel model, PubSubConnectionDataType configuration, out NodeId connectionId);
        StatusCode RemoveConnection(RequestContext context, PublishSubscribeModel model, NodeId connectionId);
        StatusCode SetSecurityKeys(RequestContext context, PublishSubscribeModel model, string securityGroupId, string securityPolicyUri, uint currentTokenId, byte[] currentKey, byte[][] futureKeys, double timeToNextKey, double keyLifetime);
    }

    public interface IPubSubKeyServiceMethods
    {
        StatusCode GetSecurityGroup(RequestContext context, PubSubKeyServiceModel model, string securityGroupId, out NodeId securityGroupNodeId);
        StatusCode GetSecurityKeys(RequestContext context, PubSubKeyServiceModel model, string securityGroupId, uint startingTokenId, uint requestedKeyCount, out string securityPolicyUri, out uint firstTokenId, out byte[][] keys, out double timeToNextKey, out double keyLifetime);
    }

    public interface IPubSubConnectionMethods
    {
        StatusCode AddWriterGroup(RequestContext context, PubSubConnectionModel model, WriterGroupDataType configuration, out NodeId groupId);
        StatusCode AddReaderGroup(RequestContext context, PubSubConnectionModel model, ReaderGroupDataType configuration, out NodeId groupId);
        StatusCode RemoveGroup(RequestContext context, PubSubConnectionModel model, NodeId groupId);
    }

    public interface IWriterGroupMethods
    {
        StatusCode AddDataSetWriter(RequestContext context, WriterGroupModel model, DataSetWriterDataType configuration, out NodeId dataSetWriterNodeId);
        StatusCode RemoveDataSetWriter(RequestContext context, WriterGroupModel model, NodeId dataSetWriterNodeId);
    }

    public interface IDataSetFolderMethods
    {
        StatusCode AddPublishedDataItems(RequestContext context, DataSetFolderModel model, string name, string[] fieldNameAliases, ushort[] fieldFlags, PublishedVariableDataType[] variablesToAdd, out NodeId dataSetNodeId, out ConfigurationVersionDataType configurationVersion, out StatusCode[] addResults);
        StatusCode AddPublishedEvents(RequestContext context, DataSetFolderModel model, string name, NodeId eventNotifier, string[] fieldNameAliases, ushort[] fieldFlags, SimpleAttributeOperand[] selectedFields, ContentFilter filter, out ConfigurationVersionDataType configurationVersion, out NodeId dataSetNodeId);
        StatusCode AddPublishedDataItemsTemplate(RequestContext context, DataSetFolderModel model, string name, DataSetMetaDataType dataSetMetaData, PublishedVariableDataType[] variablesToAdd, out NodeId dataSetNodeId, out StatusCode[] addResults);
        StatusCode AddPublishedEventsTemplate(RequestContext context, DataSetFolderModel model, string name, DataSetMetaDataType dataSetMetaData, NodeId eventNotifier, SimpleAttributeOperand[] selectedFields, ContentFilter filter, out NodeId dataSetNodeId);
        StatusCode RemovePublishedDataSet(RequestContext context, DataSetFolderModel model, NodeId dataSetNodeId);
        StatusCode AddDataSetFolder(RequestContext context, DataSetFolderModel model, string name, out NodeId dataSetFolderNodeId);
        StatusCode RemoveDataSetFolder(RequestContext context, DataSetFolderModel model, NodeId dataSetFolderNodeId);
    }

    public interface IPublishedDataItemsMethods
    {
        StatusCode AddVariables(RequestContext context, PublishedDataItemsModel model, ConfigurationVersionDataType configurationVersion, string[] fieldNameAliases, bool[] promotedFields, PublishedVariableDataType[] variablesToAdd, out ConfigurationVersionDataType newConfigurationVersion, out StatusCode[] addResults);
        StatusCode RemoveVariables(RequestContext context, PublishedDataItemsModel model, ConfigurationVersionDataType configurationVersion, uint[] variablesToRemove, out ConfigurationVersionDataType newConfigurationVersion, out StatusCode[] removeResults);
    }

    public interface IPublishedEventsMethods
    {
        StatusCode ModifyFieldSelection(RequestContext context, PublishedEventsModel model, ConfigurationVersionDataType configurationVersion, string[] fieldNameAliases, bool[] promotedFields, SimpleAttributeOperand[] selectedFields, out ConfigurationVersionDataType newConfigurationVersion);
    }

    public interface IPubSubStatusMethods
    {
        StatusCode Enable(RequestContext context, PubSubStatusModel model);
        StatusCode Disable(RequestContext context, PubSubStatusModel model);
    }
}
