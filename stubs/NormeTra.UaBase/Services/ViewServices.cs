// Stand-in for the OPC UA SDK (NormeTra.UaBase): Browse, BrowseNext, TranslateBrowsePathsToNodeIds, RegisterNodes and Query services and their structures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    public class ViewDescription : IEncodeable, ICloneable
    {
        public NodeId ViewId { get; set; }
        public DateTime Timestamp { get; set; }
        public uint ViewVersion { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ViewDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ViewDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ViewDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("ViewId", ViewId);
            encoder.WriteDateTime("Timestamp", Timestamp);
            encoder.WriteUInt32("ViewVersion", ViewVersion);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ViewId = decoder.ReadNodeId("ViewId");
            Timestamp = decoder.ReadDateTime("Timestamp");
            ViewVersion = decoder.ReadUInt32("ViewVersion");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseDescription : IEncodeable, ICloneable
    {
        public NodeId NodeId { get; set; }
        public BrowseDirection BrowseDirection { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public bool IncludeSubtypes { get; set; } = true;
        public uint NodeClassMask { get; set; }
        public uint ResultMask { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("NodeId", NodeId);
            encoder.WriteEnumerated("BrowseDirection", BrowseDirection);
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteBoolean("IncludeSubtypes", IncludeSubtypes);
            encoder.WriteUInt32("NodeClassMask", NodeClassMask);
            encoder.WriteUInt32("ResultMask", ResultMask);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NodeId = decoder.ReadNodeId("NodeId");
            BrowseDirection = (BrowseDirection)decoder.ReadEnumerated("BrowseDirection", typeof(BrowseDirection));
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            IncludeSubtypes = decoder.ReadBoolean("IncludeSubtypes");
            NodeClassMask = decoder.ReadUInt32("NodeClassMask");
            ResultMask = decoder.ReadUInt32("ResultMask");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseDescriptionCollection : CloneableList<BrowseDescription>
    {
        public BrowseDescriptionCollection() { }

        public BrowseDescriptionCollection(IEnumerable<BrowseDescription> collection) : base(collection) { }

        public static implicit operator BrowseDescriptionCollection(BrowseDescription[] values) => values != null ? new BrowseDescriptionCollection(values) : new BrowseDescriptionCollection();
    }

    public class ReferenceDescription : IEncodeable, ICloneable
    {
        public NodeId ReferenceTypeId { get; set; }
        public bool IsForward { get; set; }
        public ExpandedNodeId NodeId { get; set; }
        public QualifiedName BrowseName { get; set; }
        public LocalizedText DisplayName { get; set; }
        public NodeClass NodeClass { get; set; }
        public ExpandedNodeId TypeDefinition { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ReferenceDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ReferenceDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ReferenceDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteBoolean("IsForward", IsForward);
            encoder.WriteExpandedNodeId("NodeId", NodeId);
            encoder.WriteQualifiedName("BrowseName", BrowseName);
            encoder.WriteLocalizedText("DisplayName", DisplayName);
            encoder.WriteEnumerated("NodeClass", NodeClass);
            encoder.WriteExpandedNodeId("TypeDefinition", TypeDefinition);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            IsForward = decoder.ReadBoolean("IsForward");
            NodeId = decoder.ReadExpandedNodeId("NodeId");
            BrowseName = decoder.ReadQualifiedName("BrowseName");
            DisplayName = decoder.ReadLocalizedText("DisplayName");
            NodeClass = (NodeClass)decoder.ReadEnumerated("NodeClass", typeof(NodeClass));
            TypeDefinition = decoder.ReadExpandedNodeId("TypeDefinition");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ReferenceDescriptionCollection : CloneableList<ReferenceDescription>
    {
        public ReferenceDescriptionCollection() { }

        public ReferenceDescriptionCollection(IEnumerable<ReferenceDescription> collection) : base(collection) { }

        public static implicit operator ReferenceDescriptionCollection(ReferenceDescription[] values) => values != null ? new ReferenceDescriptionCollection(values) : new ReferenceDescriptionCollection();
    }

    public class BrowseResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public byte[] ContinuationPoint { get; set; }
        public ReferenceDescriptionCollection References { get; set; } = new ReferenceDescriptionCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteByteString("ContinuationPoint", ContinuationPoint);
            encoder.WriteEncodeableArray("References", References?.ToArray(), typeof(ReferenceDescription));
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            ContinuationPoint = decoder.ReadByteString("ContinuationPoint");
            References = (ReferenceDescription[])decoder.ReadEncodeableArray("References", typeof(ReferenceDescription));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseResultCollection : CloneableList<BrowseResult>
    {
        public BrowseResultCollection() { }

        public BrowseResultCollection(IEnumerable<BrowseResult> collection) : base(collection) { }

        public static implicit operator BrowseResultCollection(BrowseResult[] values) => values != null ? new BrowseResultCollection(values) : new BrowseResultCollection();
    }

    public class BrowseRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public ViewDescription View { get; set; } = new ViewDescription();
        public uint RequestedMaxReferencesPerNode { get; set; }
        public BrowseDescriptionCollection NodesToBrowse { get; set; } = new BrowseDescriptionCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeable("View", View, typeof(ViewDescription));
            encoder.WriteUInt32("RequestedMaxReferencesPerNode", RequestedMaxReferencesPerNode);
            encoder.WriteEncodeableArray("NodesToBrowse", NodesToBrowse?.ToArray(), typeof(BrowseDescription));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            View = (ViewDescription)decoder.ReadEncodeable("View", typeof(ViewDescription));
            RequestedMaxReferencesPerNode = decoder.ReadUInt32("RequestedMaxReferencesPerNode");
            NodesToBrowse = (BrowseDescription[])decoder.ReadEncodeableArray("NodesToBrowse", typeof(BrowseDescription));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public BrowseResultCollection Results { get; set; } = new BrowseResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(BrowseResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (BrowseResult[])decoder.ReadEncodeableArray("Results", typeof(BrowseResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseNextRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public bool ReleaseContinuationPoints { get; set; }
        public ByteStringCollection ContinuationPoints { get; set; } = new ByteStringCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseNextRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseNextRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseNextRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteBoolean("ReleaseContinuationPoints", ReleaseContinuationPoints);
            encoder.WriteByteStringArray("ContinuationPoints", ContinuationPoints);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ReleaseContinuationPoints = decoder.ReadBoolean("ReleaseContinuationPoints");
            ContinuationPoints = decoder.ReadByteStringArray("ContinuationPoints");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowseNextResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public BrowseResultCollection Results { get; set; } = new BrowseResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowseNextResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowseNextResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowseNextResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(BrowseResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (BrowseResult[])decoder.ReadEncodeableArray("Results", typeof(BrowseResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RelativePathElement : IEncodeable, ICloneable
    {
        public NodeId ReferenceTypeId { get; set; }
        public bool IsInverse { get; set; }
        public bool IncludeSubtypes { get; set; }
        public QualifiedName TargetName { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.RelativePathElement;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RelativePathElement_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RelativePathElement_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteBoolean("IsInverse", IsInverse);
            encoder.WriteBoolean("IncludeSubtypes", IncludeSubtypes);
            encoder.WriteQualifiedName("TargetName", TargetName);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            IsInverse = decoder.ReadBoolean("IsInverse");
            IncludeSubtypes = decoder.ReadBoolean("IncludeSubtypes");
            TargetName = decoder.ReadQualifiedName("TargetName");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RelativePathElementCollection : CloneableList<RelativePathElement>
    {
        public RelativePathElementCollection() { }

        public RelativePathElementCollection(IEnumerable<RelativePathElement> collection) : base(collection) { }

        public static implicit operator RelativePathElementCollection(RelativePathElement[] values) => values != null ? new RelativePathElementCollection(values) : new RelativePathElementCollection();
    }

    public class RelativePath : IEncodeable, ICloneable
    {
        public RelativePathElementCollection Elements { get; set; } = new RelativePathElementCollection();

        public RelativePath() { }

        public RelativePath(NodeId referenceTypeId, QualifiedName browseName)
        {
            Elements.Add(new RelativePathElement { ReferenceTypeId = referenceTypeId, IncludeSubtypes = true, TargetName = browseName });
        }

        public virtual ExpandedNodeId TypeId => DataTypeIds.RelativePath;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RelativePath_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RelativePath_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeableArray("Elements", Elements?.ToArray(), typeof(RelativePathElement));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Elements = (RelativePathElement[])decoder.ReadEncodeableArray("Elements", typeof(RelativePathElement));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowsePath : IEncodeable, ICloneable
    {
        public NodeId StartingNode { get; set; }
        public RelativePath RelativePath { get; set; } = new RelativePath();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowsePath;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowsePath_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowsePath_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("StartingNode", StartingNode);
            encoder.WriteEncodeable("RelativePath", RelativePath, typeof(RelativePath));
        }

        public virtual void Decode(IDecoder decoder)
        {
            StartingNode = decoder.ReadNodeId("StartingNode");
            RelativePath = (RelativePath)decoder.ReadEncodeable("RelativePath", typeof(RelativePath));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowsePathCollection : CloneableList<BrowsePath>
    {
        public BrowsePathCollection() { }

        public BrowsePathCollection(IEnumerable<BrowsePath> collection) : base(collection) { }

        public static implicit operator BrowsePathCollection(BrowsePath[] values) => values != null ? new BrowsePathCollection(values) : new BrowsePathCollection();
    }

    public class BrowsePathTarget : IEncodeable, ICloneable
    {
        public ExpandedNodeId TargetId { get; set; }
        public uint RemainingPathIndex { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowsePathTarget;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowsePathTarget_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowsePathTarget_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteExpandedNodeId("TargetId", TargetId);
            encoder.WriteUInt32("RemainingPathIndex", RemainingPathIndex);
        }

        public virtual void Decode(IDecoder decoder)
        {
            TargetId = decoder.ReadExpandedNodeId("TargetId");
            RemainingPathIndex = decoder.ReadUInt32("RemainingPathIndex");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowsePathTargetCollection : CloneableList<BrowsePathTarget>
    {
        public BrowsePathTargetCollection() { }

        public BrowsePathTargetCollection(IEnumerable<BrowsePathTarget> collection) : base(collection) { }

        public static implicit operator BrowsePathTargetCollection(BrowsePathTarget[] values) => values != null ? new BrowsePathTargetCollection(values) : new BrowsePathTargetCollection();
    }

    public class BrowsePathResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public BrowsePathTargetCollection Targets { get; set; } = new BrowsePathTargetCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrowsePathResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrowsePathResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrowsePathResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteEncodeableArray("Targets", Targets?.ToArray(), typeof(BrowsePathTarget));
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            Targets = (BrowsePathTarget[])decoder.ReadEncodeableArray("Targets", typeof(BrowsePathTarget));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrowsePathResultCollection : CloneableList<BrowsePathResult>
    {
        public BrowsePathResultCollection() { }

        public BrowsePathResultCollection(IEnumerable<BrowsePathResult> collection) : base(collection) { }

        public static implicit operator BrowsePathResultCollection(BrowsePathResult[] values) => values != null ? new BrowsePathResultCollection(values) : new BrowsePathResultCollection();
    }

    public class TranslateBrowsePathsToNodeIdsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public BrowsePathCollection BrowsePaths { get; set; } = new BrowsePathCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.TranslateBrowsePathsToNodeIdsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("BrowsePaths", BrowsePaths?.ToArray(), typeof(BrowsePath));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            BrowsePaths = (BrowsePath[])decoder.ReadEncodeableArray("BrowsePaths", typeof(BrowsePath));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class TranslateBrowsePathsToNodeIdsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public BrowsePathResultCollection Results { get; set; } = new BrowsePathResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.TranslateBrowsePathsToNodeIdsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(BrowsePathResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (BrowsePathResult[])decoder.ReadEncodeableArray("Results", typeof(BrowsePathResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RegisterNodesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public NodeIdCollection NodesToRegister { get; set; } = new NodeIdCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.RegisterNodesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RegisterNodesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RegisterNodesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteNodeIdArray("NodesToRegister", NodesToRegister);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            NodesToRegister = decoder.ReadNodeIdArray("NodesToRegister");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RegisterNodesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public NodeIdCollection RegisteredNodeIds { get; set; } = new NodeIdCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.RegisterNodesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RegisterNodesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RegisterNodesResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteNodeIdArray("RegisteredNodeIds", RegisteredNodeIds);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            RegisteredNodeIds = decoder.ReadNodeIdArray("RegisteredNodeIds");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class UnregisterNodesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public NodeIdCollection NodesToUnregister { get; set; } = new NodeIdCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.UnregisterNodesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.UnregisterNodesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.UnregisterNodesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteNodeIdArray("NodesToUnregister", NodesToUnregister);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            NodesToUnregister = decoder.ReadNodeIdArray("NodesToUnregister");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class UnregisterNodesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();

        public virtual ExpandedNodeId TypeId => DataTypeIds.UnregisterNodesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.UnregisterNodesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.UnregisterNodesResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryDataDescription : IEncodeable, ICloneable
    {
        public RelativePath RelativePath { get; set; } = new RelativePath();
        public uint AttributeId { get; set; }
        public string IndexRange { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryDataDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryDataDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryDataDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RelativePath", RelativePath, typeof(RelativePath));
            encoder.WriteUInt32("AttributeId", AttributeId);
            encoder.WriteString("IndexRange", IndexRange);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RelativePath = (RelativePath)decoder.ReadEncodeable("RelativePath", typeof(RelativePath));
            AttributeId = decoder.ReadUInt32("AttributeId");
            IndexRange = decoder.ReadString("IndexRange");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryDataDescriptionCollection : CloneableList<QueryDataDescription>
    {
        public QueryDataDescriptionCollection() { }

        public QueryDataDescriptionCollection(IEnumerable<QueryDataDescription> collection) : base(collection) { }

        public static implicit operator QueryDataDescriptionCollection(QueryDataDescription[] values) => values != null ? new QueryDataDescriptionCollection(values) : new QueryDataDescriptionCollection();
    }

    public class NodeTypeDescription : IEncodeable, ICloneable
    {
        public ExpandedNodeId TypeDefinitionNode { get; set; }
        public bool IncludeSubTypes { get; set; }
        public QueryDataDescriptionCollection DataToReturn { get; set; } = new QueryDataDescriptionCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.NodeTypeDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.NodeTypeDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.NodeTypeDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteExpandedNodeId("TypeDefinitionNode", TypeDefinitionNode);
            encoder.WriteBoolean("IncludeSubTypes", IncludeSubTypes);
            encoder.WriteEncodeableArray("DataToReturn", DataToReturn?.ToArray(), typeof(QueryDataDescription));
        }

        public virtual void Decode(IDecoder decoder)
        {
            TypeDefinitionNode = decoder.ReadExpandedNodeId("TypeDefinitionNode");
            IncludeSubTypes = decoder.ReadBoolean("IncludeSubTypes");
            DataToReturn = (QueryDataDescription[])decoder.ReadEncodeableArray("DataToReturn", typeof(QueryDataDescription));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class NodeTypeDescriptionCollection : CloneableList<NodeTypeDescription>
    {
        public NodeTypeDescriptionCollection() { }

        public NodeTypeDescriptionCollection(IEnumerable<NodeTypeDescription> collection) : base(collection) { }

        public static implicit operator NodeTypeDescriptionCollection(NodeTypeDescription[] values) => values != null ? new NodeTypeDescriptionCollection(values) : new NodeTypeDescriptionCollection();
    }

    public class QueryDataSet : IEncodeable, ICloneable
    {
        public ExpandedNodeId NodeId { get; set; }
        public ExpandedNodeId TypeDefinitionNode { get; set; }
        public VariantCollection Values { get; set; } = new VariantCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryDataSet;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryDataSet_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryDataSet_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteExpandedNodeId("NodeId", NodeId);
            encoder.WriteExpandedNodeId("TypeDefinitionNode", TypeDefinitionNode);
            encoder.WriteVariantArray("Values", Values);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NodeId = decoder.ReadExpandedNodeId("NodeId");
            TypeDefinitionNode = decoder.ReadExpandedNodeId("TypeDefinitionNode");
            Values = decoder.ReadVariantArray("Values");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryDataSetCollection : CloneableList<QueryDataSet>
    {
        public QueryDataSetCollection() { }

        public QueryDataSetCollection(IEnumerable<QueryDataSet> collection) : base(collection) { }

        public static implicit operator QueryDataSetCollection(QueryDataSet[] values) => values != null ? new QueryDataSetCollection(values) : new QueryDataSetCollection();
    }

    public class ParsingResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public StatusCodeCollection DataStatusCodes { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DataDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ParsingResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ParsingResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ParsingResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteStatusCodeArray("DataStatusCodes", DataStatusCodes);
            encoder.WriteDiagnosticInfoArray("DataDiagnosticInfos", DataDiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            DataStatusCodes = decoder.ReadStatusCodeArray("DataStatusCodes");
            DataDiagnosticInfos = decoder.ReadDiagnosticInfoArray("DataDiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ParsingResultCollection : CloneableList<ParsingResult>
    {
        public ParsingResultCollection() { }

        public ParsingResultCollection(IEnumerable<ParsingResult> collection) : base(collection) { }

        public static implicit operator ParsingResultCollection(ParsingResult[] values) => values != null ? new ParsingResultCollection(values) : new ParsingResultCollection();
    }

    public class QueryFirstRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public ViewDescription View { get; set; } = new ViewDescription();
        public NodeTypeDescriptionCollection NodeTypes { get; set; } = new NodeTypeDescriptionCollection();
        public ContentFilter Filter { get; set; } = new ContentFilter();
        public uint MaxDataSetsToReturn { get; set; }
        public uint MaxReferencesToReturn { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryFirstRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryFirstRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryFirstRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeable("View", View, typeof(ViewDescription));
            encoder.WriteEncodeableArray("NodeTypes", NodeTypes?.ToArray(), typeof(NodeTypeDescription));
            encoder.WriteEncodeable("Filter", Filter, typeof(ContentFilter));
            encoder.WriteUInt32("MaxDataSetsToReturn", MaxDataSetsToReturn);
            encoder.WriteUInt32("MaxReferencesToReturn", MaxReferencesToReturn);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            View = (ViewDescription)decoder.ReadEncodeable("View", typeof(ViewDescription));
            NodeTypes = (NodeTypeDescription[])decoder.ReadEncodeableArray("NodeTypes", typeof(NodeTypeDescription));
            Filter = (ContentFilter)decoder.ReadEncodeable("Filter", typeof(ContentFilter));
            MaxDataSetsToReturn = decoder.ReadUInt32("MaxDataSetsToReturn");
            MaxReferencesToReturn = decoder.ReadUInt32("MaxReferencesToReturn");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryFirstResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public QueryDataSetCollection QueryDataSets { get; set; } = new QueryDataSetCollection();
        public byte[] ContinuationPoint { get; set; }
        public ParsingResultCollection ParsingResults { get; set; } = new ParsingResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();
        public ContentFilterResult FilterResult { get; set; } = new ContentFilterResult();

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryFirstResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryFirstResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryFirstResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("QueryDataSets", QueryDataSets?.ToArray(), typeof(QueryDataSet));
            encoder.WriteByteString("ContinuationPoint", ContinuationPoint);
            encoder.WriteEncodeableArray("ParsingResults", ParsingResults?.ToArray(), typeof(ParsingResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
            encoder.WriteEncodeable("FilterResult", FilterResult, typeof(ContentFilterResult));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            QueryDataSets = (QueryDataSet[])decoder.ReadEncodeableArray("QueryDataSets", typeof(QueryDataSet));
            ContinuationPoint = decoder.ReadByteString("ContinuationPoint");
            ParsingResults = (ParsingResult[])decoder.ReadEncodeableArray("ParsingResults", typeof(ParsingResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
            FilterResult = (ContentFilterResult)decoder.ReadEncodeable("FilterResult", typeof(ContentFilterResult));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryNextRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public bool ReleaseContinuationPoint { get; set; }
        public byte[] ContinuationPoint { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryNextRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryNextRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryNextRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteBoolean("ReleaseContinuationPoint", ReleaseContinuationPoint);
            encoder.WriteByteString("ContinuationPoint", ContinuationPoint);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ReleaseContinuationPoint = decoder.ReadBoolean("ReleaseContinuationPoint");
            ContinuationPoint = decoder.ReadByteString("ContinuationPoint");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class QueryNextResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public QueryDataSetCollection QueryDataSets { get; set; } = new QueryDataSetCollection();
        public byte[] RevisedContinuationPoint { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.QueryNextResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.QueryNextResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.QueryNextResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("QueryDataSets", QueryDataSets?.ToArray(), typeof(QueryDataSet));
            encoder.WriteByteString("RevisedContinuationPoint", RevisedContinuationPoint);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            QueryDataSets = (QueryDataSet[])decoder.ReadEncodeableArray("QueryDataSets", typeof(QueryDataSet));
            RevisedContinuationPoint = decoder.ReadByteString("RevisedContinuationPoint");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
