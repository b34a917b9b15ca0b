// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the callback delegates of the node-manager dispatch contract.
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    /// <summary>
    /// Declares the callback signatures of the node-manager dispatch: a method call returns its
    /// status, while each completion callback returns nothing and gets back the operation handle,
    /// the caller's callbackData and the result.
    /// </summary>
    public delegate StatusCode CallMethodEventHandler(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments);

    public delegate void DataChangeEventHandler(RequestContext context, MonitoredItemHandle itemHandle, DataValue value, bool doNotBlock);

    public delegate void EventNotificationEventHandler(RequestContext context, MonitoredItemHandle itemHandle, GenericEvent e, bool doNotBlock);

    public delegate void ReadCompleteEventHandler(NodeAttributeOperationHandle operationHandle, object callbackData, DataValue value, bool doNotBlock);

    public delegate void WriteCompleteEventHandler(NodeAttributeOperationHandle operationHandle, object callbackData, StatusCode result, bool doNotBlock);

    public delegate void StartDataMonitoringCompleteEventHandler(NodeAttributeOperationHandle operationHandle, object callbackData, MonitoredItemHandle itemHandle, DataMonitoringResult result, bool doNotBlock);

    public delegate void ModifyDataMonitoringCompleteEventHandler(MonitoredItemOperationHandle operationHandle, object callbackData, DataMonitoringResult result, bool doNotBlock);

    public delegate void SetMonitoringModeCompleteEventHandler(MonitoredItemOperationHandle operationHandle, object callbackData, StatusCode result, bool doNotBlock);

    public delegate void StopMonitoringCompleteEventHandler(MonitoredItemOperationHandle operationHandle, object callbackData, StatusCode result, bool doNotBlock);

    public delegate void CallCompleteEventHandler(MethodOperationHandle operationHandle, object callbackData, CallMethodResult result, bool doNotBlock);

    public delegate void BrowseCompletedEventHandler(BrowseOperationHandle operationHandle, object callbackData, BrowseResult result, ContinuationPoint continuationPoint, bool doNotBlock);

    public delegate void TranslateCompletedEventHandler(BrowseOperationHandle operationHandle, object callbackData, BrowsePathResult result, bool doNotBlock);

    public delegate DataValue ModelMappingGetValueHandler(IMapperContext context);

    public delegate void InternalClientDataChangeEventHandler(RequestContext context, InternalClientFullDataMonitoredItem monitoredItem, DataValue value);

    public delegate void ImpersonateEventHandler(Session session, ImpersonateEventArgs args);

    public delegate void SessionEventHandler(Session session, SessionEventReason reason);

    public delegate void SubscriptionEventHandler(Subscription subscription, bool deleted);
}
