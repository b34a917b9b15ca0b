// Stand-in for the OPC UA SDK (NormeTra.UaBase): monitored item, subscription and notification services and structures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    public class MonitoringParameters : IEncodeable, ICloneable
    {
        public uint ClientHandle { get; set; }
        public double SamplingInterval { get; set; }
        public ExtensionObject Filter { get; set; }
        public uint QueueSize { get; set; }
        public bool DiscardOldest { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoringParameters;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoringParameters_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoringParameters_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("ClientHandle", ClientHandle);
            encoder.WriteDouble("SamplingInterval", SamplingInterval);
            encoder.WriteExtensionObject("Filter", Filter);
            encoder.WriteUInt32("QueueSize", QueueSize);
            encoder.WriteBoolean("DiscardOldest", DiscardOldest);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ClientHandle = decoder.ReadUInt32("ClientHandle");
            SamplingInterval = decoder.ReadDouble("SamplingInterval");
            Filter = decoder.ReadExtensionObject("Filter");
            QueueSize = decoder.ReadUInt32("QueueSize");
            DiscardOldest = decoder.ReadBoolean("DiscardOldest");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemCreateRequest : IEncodeable, ICloneable
    {
        public ReadValueId ItemToMonitor { get; set; } = new ReadValueId();
        public MonitoringMode MonitoringMode { get; set; }
        public MonitoringParameters RequestedParameters { get; set; } = new MonitoringParameters();

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoredItemCreateRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoredItemCreateRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoredItemCreateRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ItemToMonitor", ItemToMonitor, typeof(ReadValueId));
            encoder.WriteEnumerated("MonitoringMode", MonitoringMode);
            encoder.WriteEncodeable("RequestedParameters", RequestedParameters, typeof(MonitoringParameters));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ItemToMonitor = (ReadValueId)decoder.ReadEncodeable("ItemToMonitor", typeof(ReadValueId));
            MonitoringMode = (MonitoringMode)decoder.ReadEnumerated("MonitoringMode", typeof(MonitoringMode));
            RequestedParameters = (MonitoringParameters)decoder.ReadEncodeable("RequestedParameters", typeof(MonitoringParameters));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemCreateRequestCollection : CloneableList<MonitoredItemCreateRequest>
    {
        public MonitoredItemCreateRequestCollection() { }

        public MonitoredItemCreateRequestCollection(IEnumerable<MonitoredItemCreateRequest> collection) : base(collection) { }

        public static implicit operator MonitoredItemCreateRequestCollection(MonitoredItemCreateRequest[] values) => values != null ? new MonitoredItemCreateRequestCollection(values) : new MonitoredItemCreateRequestCollection();
    }

    public class MonitoredItemCreateResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public uint MonitoredItemId { get; set; }
        public double RevisedSamplingInterval { get; set; }
        public uint RevisedQueueSize { get; set; }
        public ExtensionObject FilterResult { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoredItemCreateResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoredItemCreateResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoredItemCreateResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteUInt32("MonitoredItemId", MonitoredItemId);
            encoder.WriteDouble("RevisedSamplingInterval", RevisedSamplingInterval);
            encoder.WriteUInt32("RevisedQueueSize", RevisedQueueSize);
            encoder.WriteExtensionObject("FilterResult", FilterResult);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            MonitoredItemId = decoder.ReadUInt32("MonitoredItemId");
            RevisedSamplingInterval = decoder.ReadDouble("RevisedSamplingInterval");
            RevisedQueueSize = decoder.ReadUInt32("RevisedQueueSize");
            FilterResult = decoder.ReadExtensionObject("FilterResult");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemCreateResultCollection : CloneableList<MonitoredItemCreateResult>
    {
        public MonitoredItemCreateResultCollection() { }

        public MonitoredItemCreateResultCollection(IEnumerable<MonitoredItemCreateResult> collection) : base(collection) { }

        public static implicit operator MonitoredItemCreateResultCollection(MonitoredItemCreateResult[] values) => values != null ? new MonitoredItemCreateResultCollection(values) : new MonitoredItemCreateResultCollection();
    }

    public class CreateMonitoredItemsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        public MonitoredItemCreateRequestCollection ItemsToCreate { get; set; } = new MonitoredItemCreateRequestCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateMonitoredItemsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateMonitoredItemsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateMonitoredItemsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteEnumerated("TimestampsToReturn", TimestampsToReturn);
            encoder.WriteEncodeableArray("ItemsToCreate", ItemsToCreate?.ToArray(), typeof(MonitoredItemCreateRequest));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            TimestampsToReturn = (TimestampsToReturn)decoder.ReadEnumerated("TimestampsToReturn", typeof(TimestampsToReturn));
            ItemsToCreate = (MonitoredItemCreateRequest[])decoder.ReadEncodeableArray("ItemsToCreate", typeof(MonitoredItemCreateRequest));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CreateMonitoredItemsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public MonitoredItemCreateResultCollection Results { get; set; } = new MonitoredItemCreateResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateMonitoredItemsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateMonitoredItemsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateMonitoredItemsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(MonitoredItemCreateResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (MonitoredItemCreateResult[])decoder.ReadEncodeableArray("Results", typeof(MonitoredItemCreateResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemModifyRequest : IEncodeable, ICloneable
    {
        public uint MonitoredItemId { get; set; }
        public MonitoringParameters RequestedParameters { get; set; } = new MonitoringParameters();

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoredItemModifyRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoredItemModifyRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoredItemModifyRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("MonitoredItemId", MonitoredItemId);
            encoder.WriteEncodeable("RequestedParameters", RequestedParameters, typeof(MonitoringParameters));
        }

        public virtual void Decode(IDecoder decoder)
        {
            MonitoredItemId = decoder.ReadUInt32("MonitoredItemId");
            RequestedParameters = (MonitoringParameters)decoder.ReadEncodeable("RequestedParameters", typeof(MonitoringParameters));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemModifyRequestCollection : CloneableList<MonitoredItemModifyRequest>
    {
        public MonitoredItemModifyRequestCollection() { }

        public MonitoredItemModifyRequestCollection(IEnumerable<MonitoredItemModifyRequest> collection) : base(collection) { }

        public static implicit operator MonitoredItemModifyRequestCollection(MonitoredItemModifyRequest[] values) => values != null ? new MonitoredItemModifyRequestCollection(values) : new MonitoredItemModifyRequestCollection();
    }

    public class MonitoredItemModifyResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public double RevisedSamplingInterval { get; set; }
        public uint RevisedQueueSize { get; set; }
        public ExtensionObject FilterResult { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoredItemModifyResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoredItemModifyResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoredItemModifyResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteDouble("RevisedSamplingInterval", RevisedSamplingInterval);
            encoder.WriteUInt32("RevisedQueueSize", RevisedQueueSize);
            encoder.WriteExtensionObject("FilterResult", FilterResult);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            RevisedSamplingInterval = decoder.ReadDouble("RevisedSamplingInterval");
            RevisedQueueSize = decoder.ReadUInt32("RevisedQueueSize");
            FilterResult = decoder.ReadExtensionObject("FilterResult");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemModifyResultCollection : CloneableList<MonitoredItemModifyResult>
    {
        public MonitoredItemModifyResultCollection() { }

        public MonitoredItemModifyResultCollection(IEnumerable<MonitoredItemModifyResult> collection) : base(collection) { }

        public static implicit operator MonitoredItemModifyResultCollection(MonitoredItemModifyResult[] values) => values != null ? new MonitoredItemModifyResultCollection(values) : new MonitoredItemModifyResultCollection();
    }

    public class ModifyMonitoredItemsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        public MonitoredItemModifyRequestCollection ItemsToModify { get; set; } = new MonitoredItemModifyRequestCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModifyMonitoredItemsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModifyMonitoredItemsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModifyMonitoredItemsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteEnumerated("TimestampsToReturn", TimestampsToReturn);
            encoder.WriteEncodeableArray("ItemsToModify", ItemsToModify?.ToArray(), typeof(MonitoredItemModifyRequest));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            TimestampsToReturn = (TimestampsToReturn)decoder.ReadEnumerated("TimestampsToReturn", typeof(TimestampsToReturn));
            ItemsToModify = (MonitoredItemModifyRequest[])decoder.ReadEncodeableArray("ItemsToModify", typeof(MonitoredItemModifyRequest));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ModifyMonitoredItemsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public MonitoredItemModifyResultCollection Results { get; set; } = new MonitoredItemModifyResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModifyMonitoredItemsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModifyMonitoredItemsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModifyMonitoredItemsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(MonitoredItemModifyResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (MonitoredItemModifyResult[])decoder.ReadEncodeableArray("Results", typeof(MonitoredItemModifyResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetMonitoringModeRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public MonitoringMode MonitoringMode { get; set; }
        public UInt32Collection MonitoredItemIds { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetMonitoringModeRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetMonitoringModeRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetMonitoringModeRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteEnumerated("MonitoringMode", MonitoringMode);
            encoder.WriteUInt32Array("MonitoredItemIds", MonitoredItemIds);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            MonitoringMode = (MonitoringMode)decoder.ReadEnumerated("MonitoringMode", typeof(MonitoringMode));
            MonitoredItemIds = decoder.ReadUInt32Array("MonitoredItemIds");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetMonitoringModeResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetMonitoringModeResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetMonitoringModeResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetMonitoringModeResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetTriggeringRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public uint TriggeringItemId { get; set; }
        public UInt32Collection LinksToAdd { get; set; } = new UInt32Collection();
        public UInt32Collection LinksToRemove { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetTriggeringRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetTriggeringRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetTriggeringRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteUInt32("TriggeringItemId", TriggeringItemId);
            encoder.WriteUInt32Array("LinksToAdd", LinksToAdd);
            encoder.WriteUInt32Array("LinksToRemove", LinksToRemove);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            TriggeringItemId = decoder.ReadUInt32("TriggeringItemId");
            LinksToAdd = decoder.ReadUInt32Array("LinksToAdd");
            LinksToRemove = decoder.ReadUInt32Array("LinksToRemove");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetTriggeringResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection AddResults { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection AddDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();
        public StatusCodeCollection RemoveResults { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection RemoveDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetTriggeringResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetTriggeringResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetTriggeringResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteStatusCodeArray("AddResults", AddResults);
            encoder.WriteDiagnosticInfoArray("AddDiagnosticInfos", AddDiagnosticInfos);
            encoder.WriteStatusCodeArray("RemoveResults", RemoveResults);
            encoder.WriteDiagnosticInfoArray("RemoveDiagnosticInfos", RemoveDiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            AddResults = decoder.ReadStatusCodeArray("AddResults");
            AddDiagnosticInfos = decoder.ReadDiagnosticInfoArray("AddDiagnosticInfos");
            RemoveResults = decoder.ReadStatusCodeArray("RemoveResults");
            RemoveDiagnosticInfos = decoder.ReadDiagnosticInfoArray("RemoveDiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteMonitoredItemsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public UInt32Collection MonitoredItemIds { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteMonitoredItemsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteMonitoredItemsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteMonitoredItemsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteUInt32Array("MonitoredItemIds", MonitoredItemIds);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            MonitoredItemIds = decoder.ReadUInt32Array("MonitoredItemIds");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteMonitoredItemsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteMonitoredItemsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteMonitoredItemsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteMonitoredItemsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CreateSubscriptionRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public double RequestedPublishingInterval { get; set; }
        public uint RequestedLifetimeCount { get; set; }
        public uint RequestedMaxKeepAliveCount { get; set; }
        public uint MaxNotificationsPerPublish { get; set; }
        public bool PublishingEnabled { get; set; }
        public byte Priority { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateSubscriptionRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateSubscriptionRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateSubscriptionRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteDouble("RequestedPublishingInterval", RequestedPublishingInterval);
            encoder.WriteUInt32("RequestedLifetimeCount", RequestedLifetimeCount);
            encoder.WriteUInt32("RequestedMaxKeepAliveCount", RequestedMaxKeepAliveCount);
            encoder.WriteUInt32("MaxNotificationsPerPublish", MaxNotificationsPerPublish);
            encoder.WriteBoolean("PublishingEnabled", PublishingEnabled);
            encoder.WriteByte("Priority", Priority);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            RequestedPublishingInterval = decoder.ReadDouble("RequestedPublishingInterval");
            RequestedLifetimeCount = decoder.ReadUInt32("RequestedLifetimeCount");
            RequestedMaxKeepAliveCount = decoder.ReadUInt32("RequestedMaxKeepAliveCount");
            MaxNotificationsPerPublish = decoder.ReadUInt32("MaxNotificationsPerPublish");
            PublishingEnabled = decoder.ReadBoolean("PublishingEnabled");
            Priority = decoder.ReadByte("Priority");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CreateSubscriptionResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public uint SubscriptionId { get; set; }
        public double RevisedPublishingInterval { get; set; }
        public uint RevisedLifetimeCount { get; set; }
        public uint RevisedMaxKeepAliveCount { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateSubscriptionResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateSubscriptionResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateSubscriptionResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteDouble("RevisedPublishingInterval", RevisedPublishingInterval);
            encoder.WriteUInt32("RevisedLifetimeCount", RevisedLifetimeCount);
            encoder.WriteUInt32("RevisedMaxKeepAliveCount", RevisedMaxKeepAliveCount);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            RevisedPublishingInterval = decoder.ReadDouble("RevisedPublishingInterval");
            RevisedLifetimeCount = decoder.ReadUInt32("RevisedLifetimeCount");
            RevisedMaxKeepAliveCount = decoder.ReadUInt32("RevisedMaxKeepAliveCount");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ModifySubscriptionRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public double RequestedPublishingInterval { get; set; }
        public uint RequestedLifetimeCount { get; set; }
        public uint RequestedMaxKeepAliveCount { get; set; }
        public uint MaxNotificationsPerPublish { get; set; }
        public byte Priority { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModifySubscriptionRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModifySubscriptionRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModifySubscriptionRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteDouble("RequestedPublishingInterval", RequestedPublishingInterval);
            encoder.WriteUInt32("RequestedLifetimeCount", RequestedLifetimeCount);
            encoder.WriteUInt32("RequestedMaxKeepAliveCount", RequestedMaxKeepAliveCount);
            encoder.WriteUInt32("MaxNotificationsPerPublish", MaxNotificationsPerPublish);
            encoder.WriteByte("Priority", Priority);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            RequestedPublishingInterval = decoder.ReadDouble("RequestedPublishingInterval");
            RequestedLifetimeCount = decoder.ReadUInt32("RequestedLifetimeCount");
            RequestedMaxKeepAliveCount = decoder.ReadUInt32("RequestedMaxKeepAliveCount");
            MaxNotificationsPerPublish = decoder.ReadUInt32("MaxNotificationsPerPublish");
            Priority = decoder.ReadByte("Priority");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ModifySubscriptionResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public double RevisedPublishingInterval { get; set; }
        public uint RevisedLifetimeCount { get; set; }
        public uint RevisedMaxKeepAliveCount { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModifySubscriptionResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModifySubscriptionResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModifySubscriptionResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteDouble("RevisedPublishingInterval", RevisedPublishingInterval);
            encoder.WriteUInt32("RevisedLifetimeCount", RevisedLifetimeCount);
            encoder.WriteUInt32("RevisedMaxKeepAliveCount", RevisedMaxKeepAliveCount);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            RevisedPublishingInterval = decoder.ReadDouble("RevisedPublishingInterval");
            RevisedLifetimeCount = decoder.ReadUInt32("RevisedLifetimeCount");
            RevisedMaxKeepAliveCount = decoder.ReadUInt32("RevisedMaxKeepAliveCount");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetPublishingModeRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public bool PublishingEnabled { get; set; }
        public UInt32Collection SubscriptionIds { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetPublishingModeRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetPublishingModeRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetPublishingModeRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteBoolean("PublishingEnabled", PublishingEnabled);
            encoder.WriteUInt32Array("SubscriptionIds", SubscriptionIds);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            PublishingEnabled = decoder.ReadBoolean("PublishingEnabled");
            SubscriptionIds = decoder.ReadUInt32Array("SubscriptionIds");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SetPublishingModeResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.SetPublishingModeResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SetPublishingModeResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SetPublishingModeResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class NotificationMessage : IEncodeable, ICloneable
    {
        public uint SequenceNumber { get; set; }
        public DateTime PublishTime { get; set; }
        public ExtensionObjectCollection NotificationData { get; set; } = new ExtensionObjectCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.NotificationMessage;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.NotificationMessage_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.NotificationMessage_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("SequenceNumber", SequenceNumber);
            encoder.WriteDateTime("PublishTime", PublishTime);
            encoder.WriteExtensionObjectArray("NotificationData", NotificationData);
        }

        public virtual void Decode(IDecoder decoder)
        {
            SequenceNumber = decoder.ReadUInt32("SequenceNumber");
            PublishTime = decoder.ReadDateTime("PublishTime");
            NotificationData = decoder.ReadExtensionObjectArray("NotificationData");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class NotificationData : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.NotificationData;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.NotificationData_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.NotificationData_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemNotification : IEncodeable, ICloneable
    {
        public uint ClientHandle { get; set; }
        public DataValue Value { get; set; } = new DataValue();

        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoredItemNotification;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoredItemNotification_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoredItemNotification_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("ClientHandle", ClientHandle);
            encoder.WriteDataValue("Value", Value);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ClientHandle = decoder.ReadUInt32("ClientHandle");
            Value = decoder.ReadDataValue("Value");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoredItemNotificationCollection : CloneableList<MonitoredItemNotification>
    {
        public MonitoredItemNotificationCollection() { }

        public MonitoredItemNotificationCollection(IEnumerable<MonitoredItemNotification> collection) : base(collection) { }

        public static implicit operator MonitoredItemNotificationCollection(MonitoredItemNotification[] values) => values != null ? new MonitoredItemNotificationCollection(values) : new MonitoredItemNotificationCollection();
    }

    public class DataChangeNotification : NotificationData
    {
        public MonitoredItemNotificationCollection MonitoredItems { get; set; } = new MonitoredItemNotificationCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.DataChangeNotification;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.DataChangeNotification_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.DataChangeNotification_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEncodeableArray("MonitoredItems", MonitoredItems?.ToArray(), typeof(MonitoredItemNotification));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            MonitoredItems = (MonitoredItemNotification[])decoder.ReadEncodeableArray("MonitoredItems", typeof(MonitoredItemNotification));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }
    }

    public class EventFieldList : IEncodeable, ICloneable
    {
        public uint ClientHandle { get; set; }
        public VariantCollection EventFields { get; set; } = new VariantCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.EventFieldList;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.EventFieldList_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.EventFieldList_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("ClientHandle", ClientHandle);
            encoder.WriteVariantArray("EventFields", EventFields);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ClientHandle = decoder.ReadUInt32("ClientHandle");
            EventFields = decoder.ReadVariantArray("EventFields");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class EventFieldListCollection : CloneableList<EventFieldList>
    {
        public EventFieldListCollection() { }

        public EventFieldListCollection(IEnumerable<EventFieldList> collection) : base(collection) { }

        public static implicit operator EventFieldListCollection(EventFieldList[] values) => values != null ? new EventFieldListCollection(values) : new EventFieldListCollection();
    }

    public class EventNotificationList : NotificationData
    {
        public EventFieldListCollection Events { get; set; } = new EventFieldListCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.EventNotificationList;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.EventNotificationList_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.EventNotificationList_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEncodeableArray("Events", Events?.ToArray(), typeof(EventFieldList));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Events = (EventFieldList[])decoder.ReadEncodeableArray("Events", typeof(EventFieldList));
        }
    }

    public class StatusChangeNotification : NotificationData
    {
        public StatusCode Status { get; set; }
        public DiagnosticInfo DiagnosticInfo { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.StatusChangeNotification;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.StatusChangeNotification_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.StatusChangeNotification_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteStatusCode("Status", Status);
            encoder.WriteDiagnosticInfo("DiagnosticInfo", DiagnosticInfo);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Status = decoder.ReadStatusCode("Status");
            DiagnosticInfo = decoder.ReadDiagnosticInfo("DiagnosticInfo");
        }
    }

    public class SubscriptionAcknowledgement : IEncodeable, ICloneable
    {
        public uint SubscriptionId { get; set; }
        public uint SequenceNumber { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.SubscriptionAcknowledgement;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SubscriptionAcknowledgement_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SubscriptionAcknowledgement_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteUInt32("SequenceNumber", SequenceNumber);
        }

        public virtual void Decode(IDecoder decoder)
        {
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            SequenceNumber = decoder.ReadUInt32("SequenceNumber");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SubscriptionAcknowledgementCollection : CloneableList<SubscriptionAcknowledgement>
    {
        public SubscriptionAcknowledgementCollection() { }

        public SubscriptionAcknowledgementCollection(IEnumerable<SubscriptionAcknowledgement> collection) : base(collection) { }

        public static implicit operator SubscriptionAcknowledgementCollection(SubscriptionAcknowledgement[] values) => values != null ? new SubscriptionAcknowledgementCollection(values) : new SubscriptionAcknowledgementCollection();
    }

    public class PublishRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public SubscriptionAcknowledgementCollection SubscriptionAcknowledgements { get; set; } = new SubscriptionAcknowledgementCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.PublishRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PublishRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PublishRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("SubscriptionAcknowledgements", SubscriptionAcknowledgements?.ToArray(), typeof(SubscriptionAcknowledgement));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionAcknowledgements = (SubscriptionAcknowledgement[])decoder.ReadEncodeableArray("SubscriptionAcknowledgements", typeof(SubscriptionAcknowledgement));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class PublishResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public uint SubscriptionId { get; set; }
        public UInt32Collection AvailableSequenceNumbers { get; set; } = new UInt32Collection();
        public bool MoreNotifications { get; set; }
        public NotificationMessage NotificationMessage { get; set; } = new NotificationMessage();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.PublishResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PublishResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PublishResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteUInt32Array("AvailableSequenceNumbers", AvailableSequenceNumbers);
            encoder.WriteBoolean("MoreNotifications", MoreNotifications);
            encoder.WriteEncodeable("NotificationMessage", NotificationMessage, typeof(NotificationMessage));
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            AvailableSequenceNumbers = decoder.ReadUInt32Array("AvailableSequenceNumbers");
            MoreNotifications = decoder.ReadBoolean("MoreNotifications");
            NotificationMessage = (NotificationMessage)decoder.ReadEncodeable("NotificationMessage", typeof(NotificationMessage));
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RepublishRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint SubscriptionId { get; set; }
        public uint RetransmitSequenceNumber { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.RepublishRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RepublishRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RepublishRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteUInt32("RetransmitSequenceNumber", RetransmitSequenceNumber);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            RetransmitSequenceNumber = decoder.ReadUInt32("RetransmitSequenceNumber");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RepublishResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public NotificationMessage NotificationMessage { get; set; } = new NotificationMessage();

        public virtual ExpandedNodeId TypeId => DataTypeIds.RepublishResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RepublishResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RepublishResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeable("NotificationMessage", NotificationMessage, typeof(NotificationMessage));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            NotificationMessage = (NotificationMessage)decoder.ReadEncodeable("NotificationMessage", typeof(NotificationMessage));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class TransferResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public UInt32Collection AvailableSequenceNumbers { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.TransferResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TransferResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TransferResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteUInt32Array("AvailableSequenceNumbers", AvailableSequenceNumbers);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            AvailableSequenceNumbers = decoder.ReadUInt32Array("AvailableSequenceNumbers");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class TransferResultCollection : CloneableList<TransferResult>
    {
        public TransferResultCollection() { }

        public TransferResultCollection(IEnumerable<TransferResult> collection) : base(collection) { }

        public static implicit operator TransferResultCollection(TransferResult[] values) => values != null ? new TransferResultCollection(values) : new TransferResultCollection();
    }

    public class TransferSubscriptionsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public UInt32Collection SubscriptionIds { get; set; } = new UInt32Collection();
        public bool SendInitialValues { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.TransferSubscriptionsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TransferSubscriptionsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TransferSubscriptionsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32Array("SubscriptionIds", SubscriptionIds);
            encoder.WriteBoolean("SendInitialValues", SendInitialValues);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionIds = decoder.ReadUInt32Array("SubscriptionIds");
            SendInitialValues = decoder.ReadBoolean("SendInitialValues");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class TransferSubscriptionsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public TransferResultCollection Results { get; set; } = new TransferResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.TransferSubscriptionsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TransferSubscriptionsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TransferSubscriptionsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(TransferResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (TransferResult[])decoder.ReadEncodeableArray("Results", typeof(TransferResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteSubscriptionsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public UInt32Collection SubscriptionIds { get; set; } = new UInt32Collection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteSubscriptionsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteSubscriptionsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteSubscriptionsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32Array("SubscriptionIds", SubscriptionIds);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            SubscriptionIds = decoder.ReadUInt32Array("SubscriptionIds");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteSubscriptionsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteSubscriptionsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteSubscriptionsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteSubscriptionsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
