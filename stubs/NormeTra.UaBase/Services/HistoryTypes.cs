// Stand-in for the OPC UA SDK (NormeTra.UaBase): HistoryRead and HistoryUpdate services, their details and results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Stub data types for the HistoryRead and HistoryUpdate services: their requests, responses,
    /// details and results, each tagged with its data type id and its binary and XML encoding ids.
    /// Encode writes the fields in a fixed order, and Decode reads them back in that same order.
    /// Subclasses of the details types run their base part first, so an update's NodeId always
    /// comes first. A read request carries its details as one ExtensionObject, and an update
    /// request carries a list of them. A read result holds its data as an ExtensionObject too, so
    /// the concrete type travels with each value. Arrays of structures come back as arrays, and a
    /// null array becomes an empty collection. IsEqual and Clone pass to EncodeableHelper's
    /// reflection-based field walk.
    /// </summary>
    public class HistoryReadValueId : IEncodeable, ICloneable
    {
        public NodeId NodeId { get; set; }
        public string IndexRange { get; set; }
        public QualifiedName DataEncoding { get; set; }
        public byte[] ContinuationPoint { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryReadValueId;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryReadValueId_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryReadValueId_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("NodeId", NodeId);
            encoder.WriteString("IndexRange", IndexRange);
            encoder.WriteQualifiedName("DataEncoding", DataEncoding);
            encoder.WriteByteString("ContinuationPoint", ContinuationPoint);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NodeId = decoder.ReadNodeId("NodeId");
            IndexRange = decoder.ReadString("IndexRange");
            DataEncoding = decoder.ReadQualifiedName("DataEncoding");
            ContinuationPoint = decoder.ReadByteString("ContinuationPoint");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryReadValueIdCollection : CloneableList<HistoryReadValueId>
    {
        public HistoryReadValueIdCollection() { }

        public HistoryReadValueIdCollection(IEnumerable<HistoryReadValueId> collection) : base(collection) { }

        public static implicit operator HistoryReadValueIdCollection(HistoryReadValueId[] values) => values != null ? new HistoryReadValueIdCollection(values) : new HistoryReadValueIdCollection();
    }

    public class HistoryReadResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public byte[] ContinuationPoint { get; set; }
        public ExtensionObject HistoryData { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryReadResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryReadResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryReadResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteByteString("ContinuationPoint", ContinuationPoint);
            encoder.WriteExtensionObject("HistoryData", HistoryData);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            ContinuationPoint = decoder.ReadByteString("ContinuationPoint");
            HistoryData = decoder.ReadExtensionObject("HistoryData");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryReadResultCollection : CloneableList<HistoryReadResult>
    {
        public HistoryReadResultCollection() { }

        public HistoryReadResultCollection(IEnumerable<HistoryReadResult> collection) : base(collection) { }

        public static implicit operator HistoryReadResultCollection(HistoryReadResult[] values) => values != null ? new HistoryReadResultCollection(values) : new HistoryReadResultCollection();
    }

    public class HistoryReadDetails : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryReadDetails;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryReadDetails_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryReadDetails_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ReadEventDetails : HistoryReadDetails
    {
        public uint NumValuesPerNode { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public EventFilter Filter { get; set; } = new EventFilter();

        public override ExpandedNodeId TypeId => DataTypeIds.ReadEventDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ReadEventDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ReadEventDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteUInt32("NumValuesPerNode", NumValuesPerNode);
            encoder.WriteDateTime("StartTime", StartTime);
            encoder.WriteDateTime("EndTime", EndTime);
            encoder.WriteEncodeable("Filter", Filter, typeof(EventFilter));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            NumValuesPerNode = decoder.ReadUInt32("NumValuesPerNode");
            StartTime = decoder.ReadDateTime("StartTime");
            EndTime = decoder.ReadDateTime("EndTime");
            Filter = (EventFilter)decoder.ReadEncodeable("Filter", typeof(EventFilter));
        }
    }

    public class ReadRawModifiedDetails : HistoryReadDetails
    {
        public bool IsReadModified { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public uint NumValuesPerNode { get; set; }
        public bool ReturnBounds { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.ReadRawModifiedDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ReadRawModifiedDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ReadRawModifiedDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteBoolean("IsReadModified", IsReadModified);
            encoder.WriteDateTime("StartTime", StartTime);
            encoder.WriteDateTime("EndTime", EndTime);
            encoder.WriteUInt32("NumValuesPerNode", NumValuesPerNode);
            encoder.WriteBoolean("ReturnBounds", ReturnBounds);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            IsReadModified = decoder.ReadBoolean("IsReadModified");
            StartTime = decoder.ReadDateTime("StartTime");
            EndTime = decoder.ReadDateTime("EndTime");
            NumValuesPerNode = decoder.ReadUInt32("NumValuesPerNode");
            ReturnBounds = decoder.ReadBoolean("ReturnBounds");
        }
    }

    public class AggregateConfiguration : IEncodeable, ICloneable
    {
        public bool UseServerCapabilitiesDefaults { get; set; }
        public bool TreatUncertainAsBad { get; set; }
        public byte PercentDataBad { get; set; }
        public byte PercentDataGood { get; set; }
        public bool UseSlopedExtrapolation { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.AggregateConfiguration;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AggregateConfiguration_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AggregateConfiguration_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteBoolean("UseServerCapabilitiesDefaults", UseServerCapabilitiesDefaults);
            encoder.WriteBoolean("TreatUncertainAsBad", TreatUncertainAsBad);
            encoder.WriteByte("PercentDataBad", PercentDataBad);
            encoder.WriteByte("PercentDataGood", PercentDataGood);
            encoder.WriteBoolean("UseSlopedExtrapolation", UseSlopedExtrapolation);
        }

        public virtual void Decode(IDecoder decoder)
        {
            UseServerCapabilitiesDefaults = decoder.ReadBoolean("UseServerCapabilitiesDefaults");
            TreatUncertainAsBad = decoder.ReadBoolean("TreatUncertainAsBad");
            PercentDataBad = decoder.ReadByte("PercentDataBad");
            PercentDataGood = decoder.ReadByte("PercentDataGood");
            UseSlopedExtrapolation = decoder.ReadBoolean("UseSlopedExtrapolation");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ReadProcessedDetails : HistoryReadDetails
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public double ProcessingInterval { get; set; }
        public NodeIdCollection AggregateType { get; set; } = new NodeIdCollection();
        public AggregateConfiguration AggregateConfiguration { get; set; } = new AggregateConfiguration();

        public override ExpandedNodeId TypeId => DataTypeIds.ReadProcessedDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ReadProcessedDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ReadProcessedDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteDateTime("StartTime", StartTime);
            encoder.WriteDateTime("EndTime", EndTime);
            encoder.WriteDouble("ProcessingInterval", ProcessingInterval);
            encoder.WriteNodeIdArray("AggregateType", AggregateType);
            encoder.WriteEncodeable("AggregateConfiguration", AggregateConfiguration, typeof(AggregateConfiguration));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            StartTime = decoder.ReadDateTime("StartTime");
            EndTime = decoder.ReadDateTime("EndTime");
            ProcessingInterval = decoder.ReadDouble("ProcessingInterval");
            AggregateType = decoder.ReadNodeIdArray("AggregateType");
            AggregateConfiguration = (AggregateConfiguration)decoder.ReadEncodeable("AggregateConfiguration", typeof(AggregateConfiguration));
        }
    }

    public class ReadAtTimeDetails : HistoryReadDetails
    {
        public DateTimeCollection ReqTimes { get; set; } = new DateTimeCollection();
        public bool UseSimpleBounds { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.ReadAtTimeDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ReadAtTimeDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ReadAtTimeDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteDateTimeArray("ReqTimes", ReqTimes);
            encoder.WriteBoolean("UseSimpleBounds", UseSimpleBounds);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            ReqTimes = decoder.ReadDateTimeArray("ReqTimes");
            UseSimpleBounds = decoder.ReadBoolean("UseSimpleBounds");
        }
    }

    public class HistoryData : IEncodeable, ICloneable
    {
        public DataValueCollection DataValues { get; set; } = new DataValueCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryData;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryData_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryData_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDataValueArray("DataValues", DataValues);
        }

        public virtual void Decode(IDecoder decoder)
        {
            DataValues = decoder.ReadDataValueArray("DataValues");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ModificationInfo : IEncodeable, ICloneable
    {
        public DateTime ModificationTime { get; set; }
        public HistoryUpdateType UpdateType { get; set; }
        public string UserName { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModificationInfo;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModificationInfo_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModificationInfo_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDateTime("ModificationTime", ModificationTime);
            encoder.WriteEnumerated("UpdateType", UpdateType);
            encoder.WriteString("UserName", UserName);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ModificationTime = decoder.ReadDateTime("ModificationTime");
            UpdateType = (HistoryUpdateType)decoder.ReadEnumerated("UpdateType", typeof(HistoryUpdateType));
            UserName = decoder.ReadString("UserName");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ModificationInfoCollection : CloneableList<ModificationInfo>
    {
        public ModificationInfoCollection() { }

        public ModificationInfoCollection(IEnumerable<ModificationInfo> collection) : base(collection) { }

        public static implicit operator ModificationInfoCollection(ModificationInfo[] values) => values != null ? new ModificationInfoCollection(values) : new ModificationInfoCollection();
    }

    public class HistoryModifiedData : HistoryData
    {
        public ModificationInfoCollection ModificationInfos { get; set; } = new ModificationInfoCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.HistoryModifiedData;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryModifiedData_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.HistoryModifiedData_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEncodeableArray("ModificationInfos", ModificationInfos?.ToArray(), typeof(ModificationInfo));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            ModificationInfos = (ModificationInfo[])decoder.ReadEncodeableArray("ModificationInfos", typeof(ModificationInfo));
        }
    }

    public class HistoryEventFieldList : IEncodeable, ICloneable
    {
        public VariantCollection EventFields { get; set; } = new VariantCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryEventFieldList;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryEventFieldList_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryEventFieldList_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteVariantArray("EventFields", EventFields);
        }

        public virtual void Decode(IDecoder decoder)
        {
            EventFields = decoder.ReadVariantArray("EventFields");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryEventFieldListCollection : CloneableList<HistoryEventFieldList>
    {
        public HistoryEventFieldListCollection() { }

        public HistoryEventFieldListCollection(IEnumerable<HistoryEventFieldList> collection) : base(collection) { }

        public static implicit operator HistoryEventFieldListCollection(HistoryEventFieldList[] values) => values != null ? new HistoryEventFieldListCollection(values) : new HistoryEventFieldListCollection();
    }

    public class HistoryEvent : IEncodeable, ICloneable
    {
        public HistoryEventFieldListCollection Events { get; set; } = new HistoryEventFieldListCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryEvent;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryEvent_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryEvent_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeableArray("Events", Events?.ToArray(), typeof(HistoryEventFieldList));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Events = (HistoryEventFieldList[])decoder.ReadEncodeableArray("Events", typeof(HistoryEventFieldList));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryReadRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public ExtensionObject HistoryReadDetails { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        public bool ReleaseContinuationPoints { get; set; }
        public HistoryReadValueIdCollection NodesToRead { get; set; } = new HistoryReadValueIdCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryReadRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryReadRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryReadRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteExtensionObject("HistoryReadDetails", HistoryReadDetails);
            encoder.WriteEnumerated("TimestampsToReturn", TimestampsToReturn);
            encoder.WriteBoolean("ReleaseContinuationPoints", ReleaseContinuationPoints);
            encoder.WriteEncodeableArray("NodesToRead", NodesToRead?.ToArray(), typeof(HistoryReadValueId));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            HistoryReadDetails = decoder.ReadExtensionObject("HistoryReadDetails");
            TimestampsToReturn = (TimestampsToReturn)decoder.ReadEnumerated("TimestampsToReturn", typeof(TimestampsToReturn));
            ReleaseContinuationPoints = decoder.ReadBoolean("ReleaseContinuationPoints");
            NodesToRead = (HistoryReadValueId[])decoder.ReadEncodeableArray("NodesToRead", typeof(HistoryReadValueId));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryReadResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public HistoryReadResultCollection Results { get; set; } = new HistoryReadResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryReadResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryReadResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryReadResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(HistoryReadResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (HistoryReadResult[])decoder.ReadEncodeableArray("Results", typeof(HistoryReadResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryUpdateDetails : IEncodeable, ICloneable
    {
        public NodeId NodeId { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryUpdateDetails;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryUpdateDetails_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryUpdateDetails_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("NodeId", NodeId);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NodeId = decoder.ReadNodeId("NodeId");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class UpdateDataDetails : HistoryUpdateDetails
    {
        public PerformUpdateType PerformInsertReplace { get; set; }
        public DataValueCollection UpdateValues { get; set; } = new DataValueCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.UpdateDataDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.UpdateDataDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.UpdateDataDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEnumerated("PerformInsertReplace", PerformInsertReplace);
            encoder.WriteDataValueArray("UpdateValues", UpdateValues);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            PerformInsertReplace = (PerformUpdateType)decoder.ReadEnumerated("PerformInsertReplace", typeof(PerformUpdateType));
            UpdateValues = decoder.ReadDataValueArray("UpdateValues");
        }
    }

    public class UpdateStructureDataDetails : HistoryUpdateDetails
    {
        public PerformUpdateType PerformInsertReplace { get; set; }
        public DataValueCollection UpdateValues { get; set; } = new DataValueCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.UpdateStructureDataDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.UpdateStructureDataDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.UpdateStructureDataDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEnumerated("PerformInsertReplace", PerformInsertReplace);
            encoder.WriteDataValueArray("UpdateValues", UpdateValues);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            PerformInsertReplace = (PerformUpdateType)decoder.ReadEnumerated("PerformInsertReplace", typeof(PerformUpdateType));
            UpdateValues = decoder.ReadDataValueArray("UpdateValues");
        }
    }

    public class UpdateEventDetails : HistoryUpdateDetails
    {
        public PerformUpdateType PerformInsertReplace { get; set; }
        public EventFilter Filter { get; set; } = new EventFilter();
        public HistoryEventFieldListCollection EventData { get; set; } = new HistoryEventFieldListCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.UpdateEventDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.UpdateEventDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.UpdateEventDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEnumerated("PerformInsertReplace", PerformInsertReplace);
            encoder.WriteEncodeable("Filter", Filter, typeof(EventFilter));
            encoder.WriteEncodeableArray("EventData", EventData?.ToArray(), typeof(HistoryEventFieldList));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            PerformInsertReplace = (PerformUpdateType)decoder.ReadEnumerated("PerformInsertReplace", typeof(PerformUpdateType));
            Filter = (EventFilter)decoder.ReadEncodeable("Filter", typeof(EventFilter));
            EventData = (HistoryEventFieldList[])decoder.ReadEncodeableArray("EventData", typeof(HistoryEventFieldList));
        }
    }

    public class DeleteRawModifiedDetails : HistoryUpdateDetails
    {
        public bool IsDeleteModified { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.DeleteRawModifiedDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteRawModifiedDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.DeleteRawModifiedDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteBoolean("IsDeleteModified", IsDeleteModified);
            encoder.WriteDateTime("StartTime", StartTime);
            encoder.WriteDateTime("EndTime", EndTime);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            IsDeleteModified = decoder.ReadBoolean("IsDeleteModified");
            StartTime = decoder.ReadDateTime("StartTime");
            EndTime = decoder.ReadDateTime("EndTime");
        }
    }

    public class DeleteAtTimeDetails : HistoryUpdateDetails
    {
        public DateTimeCollection ReqTimes { get; set; } = new DateTimeCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.DeleteAtTimeDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteAtTimeDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.DeleteAtTimeDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteDateTimeArray("ReqTimes", ReqTimes);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            ReqTimes = decoder.ReadDateTimeArray("ReqTimes");
        }
    }

    public class DeleteEventDetails : HistoryUpdateDetails
    {
        public ByteStringCollection EventIds { get; set; } = new ByteStringCollection();

        public override ExpandedNodeId TypeId => DataTypeIds.DeleteEventDetails;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteEventDetails_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.DeleteEventDetails_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteByteStringArray("EventIds", EventIds);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            EventIds = decoder.ReadByteStringArray("EventIds");
        }
    }

    public class HistoryUpdateResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public StatusCodeCollection OperationResults { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryUpdateResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryUpdateResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryUpdateResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteStatusCodeArray("OperationResults", OperationResults);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            OperationResults = decoder.ReadStatusCodeArray("OperationResults");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryUpdateResultCollection : CloneableList<HistoryUpdateResult>
    {
        public HistoryUpdateResultCollection() { }

        public HistoryUpdateResultCollection(IEnumerable<HistoryUpdateResult> collection) : base(collection) { }

        public static implicit operator HistoryUpdateResultCollection(HistoryUpdateResult[] values) => values != null ? new HistoryUpdateResultCollection(values) : new HistoryUpdateResultCollection();
    }

    public class HistoryUpdateRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public ExtensionObjectCollection HistoryUpdateDetails { get; set; } = new ExtensionObjectCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryUpdateRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryUpdateRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryUpdateRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteExtensionObjectArray("HistoryUpdateDetails", HistoryUpdateDetails);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            HistoryUpdateDetails = decoder.ReadExtensionObjectArray("HistoryUpdateDetails");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class HistoryUpdateResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public HistoryUpdateResultCollection Results { get; set; } = new HistoryUpdateResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.HistoryUpdateResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.HistoryUpdateResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.HistoryUpdateResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(HistoryUpdateResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (HistoryUpdateResult[])decoder.ReadEncodeableArray("Results", typeof(HistoryUpdateResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
