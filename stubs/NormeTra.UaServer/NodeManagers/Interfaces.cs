// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the interfaces between the server's dispatch engine and the node, IO, method, mapping and user-access managers.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public interface INodeManager
    {
        void Startup();
        void Shutdown();
        void SessionOpened(Session session);
        void SessionActivated(Session session);
        void SessionClosed(Session session);
        StatusCode GetViewHandle(RequestContext context, ViewDescription view, out ViewHandle handle);
        StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId, out BrowseHandle handle);
        StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId, out NodeAttributeHandle handle);
        StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle);
        StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId, out MethodHandle handle);
        StatusCode GetHistoryDataHandle(RequestContext context, NodeId variableId, out HistoryDataHandle handle);
        StatusCode GetHistoryEventHandle(RequestContext context, NodeId notifierId, out HistoryEventHandle handle);
        StatusCode BeginBrowse(RequestContext context, BrowseOperationHandle nodeToBrowse, ContinuationPoint continuationPoint, bool releaseContinuationPoint, Delegate callback, object callbackData);
        StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse, RelativePath relativePath, uint index, Delegate callback, object callbackData);
    }

    public interface IAdvancedNodeManager
    {
        AdvancedNodeManagerMethods SupportedMethods { get; }
        NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter);
        Node GetNodeAttributes(RequestContext context, BrowseHandle browseHandle, NodeClass expectedNodeClass);
        DataValue ReadAttribute(RequestContext context, NodeAttributeHandle nodeHandle);
        T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName, T defaultValue);
        T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath, T defaultValue);
        StatusCode? WriteAttribute(RequestContext context, NodeAttributeHandle nodeHandle, Variant valueToWrite);
        StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName, Variant valueToWrite);
        StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath, Variant valueToWrite);
    }

    public interface IIOManager
    {
        StatusCode BeginDataTransaction(RequestContext context, uint totalItemCountHint, double maxAge, TimestampsToReturn timestampsToReturn, TransactionType transactionType, Delegate callback, object callbackData, out TransactionHandle handle);
        void FinishDataTransaction(TransactionHandle transaction);
        StatusCode BeginRead(NodeAttributeOperationHandle operationHandle, ReadValueId settings);
        StatusCode BeginWrite(NodeAttributeOperationHandle operationHandle, WriteValue settings);
        StatusCode BeginStartDataMonitoring(NodeAttributeOperationHandle operationHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, DataChangeEventHandler callback);
        StatusCode BeginModifyDataMonitoring(MonitoredItemOperationHandle operationHandle, MonitoredItemModifyRequest settings);
        StatusCode BeginStopDataMonitoring(MonitoredItemOperationHandle operationHandle);
        StatusCode BeginSetDataMonitoringMode(MonitoredItemOperationHandle operationHandle, MonitoringMode monitoringMode, MonitoringParameters parameters);
    }

    public interface IMethodManager
    {
        StatusCode BeginCallTransaction(RequestContext context, uint totalItemCountHint, CallCompleteEventHandler callback, object callbackData, out TransactionHandle handle);
        void FinishCallTransaction(TransactionHandle transaction);
        StatusCode BeginCall(MethodOperationHandle methodHandle, IList<Variant> inputArguments);
    }

    public interface IMethodDispatcher
    {
        CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId);
    }

    public interface IObjectMappingManager
    {
        ModelHandle LinkModelToNode(NodeId rootId, object instance, object syncLock = null, IModelMapper mapper = null, double minimumSamplingInterval = 1000);
        void UnlinkModelFromNode(NodeId rootId, ModelHandle handle);
    }

    public interface INodeManagementManager
    {
        StatusCode AddNode(RequestContext context, AddNodeSettings settings, out NodeId assignedNodeId);
        StatusCode DeleteNode(RequestContext context, NodeId nodeId, bool deleteChildren);
        StatusCode AddReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool addBiDirectional);
        StatusCode DeleteReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool deleteBiDirectional);
    }

    public interface IUserAccessManager
    {
        bool HasAccess(RequestContext context, BrowseHandle browseHandle);
        bool HasAccess(RequestContext context, MethodHandle methodHandle);
        bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks);
        bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks);
        bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks);
    }
}
