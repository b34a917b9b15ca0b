// Stand-in for the OPC UA SDK (NormeTra.UaBase): AddNodes, AddReferences, DeleteNodes and DeleteReferences services and the model change structure.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    /// <summary>
    /// The SDK's AddNodesItem carries DataContract and DataMember attributes for its fields, so the
    /// DataContractSerializer can write it directly; this stub and the other types in this file
    /// have none, so that serializer does not treat them the way it treats the library types.
    /// </summary>
    public class AddNodesItem : IEncodeable, ICloneable
    {
        public ExpandedNodeId ParentNodeId { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public ExpandedNodeId RequestedNewNodeId { get; set; }
        public QualifiedName BrowseName { get; set; }
        public NodeClass NodeClass { get; set; }
        public ExtensionObject NodeAttributes { get; set; }
        public ExpandedNodeId TypeDefinition { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddNodesItem;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddNodesItem_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddNodesItem_Encoding_DefaultXml;

        /// <summary>
        /// The SDK's generated Encode pushes the OPC UA XSD namespace on the encoder before writing
        /// the fields and pops it afterwards, and Decode does the same on the decoder. Every Encode
        /// and Decode in this stub writes or reads the fields without that push and pop, so an XML
        /// encoder keeps whatever namespace is current for these elements.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteExpandedNodeId("ParentNodeId", ParentNodeId);
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteExpandedNodeId("RequestedNewNodeId", RequestedNewNodeId);
            encoder.WriteQualifiedName("BrowseName", BrowseName);
            encoder.WriteEnumerated("NodeClass", NodeClass);
            encoder.WriteExtensionObject("NodeAttributes", NodeAttributes);
            encoder.WriteExpandedNodeId("TypeDefinition", TypeDefinition);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ParentNodeId = decoder.ReadExpandedNodeId("ParentNodeId");
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            RequestedNewNodeId = decoder.ReadExpandedNodeId("RequestedNewNodeId");
            BrowseName = decoder.ReadQualifiedName("BrowseName");
            NodeClass = (NodeClass)decoder.ReadEnumerated("NodeClass", typeof(NodeClass));
            NodeAttributes = decoder.ReadExtensionObject("NodeAttributes");
            TypeDefinition = decoder.ReadExpandedNodeId("TypeDefinition");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddNodesItemCollection : CloneableList<AddNodesItem>
    {
        /// <summary>
        /// The SDK collection also has a constructor that takes an initial capacity and an explicit
        /// conversion back to an array, which none of the collection stubs in this file offer. The
        /// implicit conversion from an array does match the SDK: a null array gives an empty
        /// collection.
        /// </summary>
        public AddNodesItemCollection() { }

        public AddNodesItemCollection(IEnumerable<AddNodesItem> collection) : base(collection) { }

        public static implicit operator AddNodesItemCollection(AddNodesItem[] values) => values != null ? new AddNodesItemCollection(values) : new AddNodesItemCollection();
    }

    public class AddNodesResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public NodeId AddedNodeId { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddNodesResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddNodesResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddNodesResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteNodeId("AddedNodeId", AddedNodeId);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            AddedNodeId = decoder.ReadNodeId("AddedNodeId");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddNodesResultCollection : CloneableList<AddNodesResult>
    {
        public AddNodesResultCollection() { }

        public AddNodesResultCollection(IEnumerable<AddNodesResult> collection) : base(collection) { }

        public static implicit operator AddNodesResultCollection(AddNodesResult[] values) => values != null ? new AddNodesResultCollection(values) : new AddNodesResultCollection();
    }

    public class AddNodesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        /// <summary>
        /// In the SDK, the setter of a collection property such as NodesToAdd replaces null with a
        /// new empty collection, so the property is never null. Here it is a plain auto-property
        /// that keeps a null, which is why Encode reaches it through ?.ToArray(). The same holds
        /// for ReferencesToAdd, NodesToDelete and ReferencesToDelete.
        /// </summary>
        public AddNodesItemCollection NodesToAdd { get; set; } = new AddNodesItemCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddNodesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddNodesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddNodesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("NodesToAdd", NodesToAdd?.ToArray(), typeof(AddNodesItem));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            NodesToAdd = (AddNodesItem[])decoder.ReadEncodeableArray("NodesToAdd", typeof(AddNodesItem));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddNodesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        /// <summary>
        /// In the SDK, assigning null to Results or DiagnosticInfos on a response stores a new
        /// empty collection instead. In this stub, and in the other responses here, null is stored
        /// as given and then passed unchanged to the encoder's array writers.
        /// </summary>
        public AddNodesResultCollection Results { get; set; } = new AddNodesResultCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddNodesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddNodesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddNodesResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Results", Results?.ToArray(), typeof(AddNodesResult));
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Results = (AddNodesResult[])decoder.ReadEncodeableArray("Results", typeof(AddNodesResult));
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddReferencesItem : IEncodeable, ICloneable
    {
        public NodeId SourceNodeId { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public bool IsForward { get; set; }
        public string TargetServerUri { get; set; }
        public ExpandedNodeId TargetNodeId { get; set; }
        public NodeClass TargetNodeClass { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddReferencesItem;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddReferencesItem_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddReferencesItem_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("SourceNodeId", SourceNodeId);
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteBoolean("IsForward", IsForward);
            encoder.WriteString("TargetServerUri", TargetServerUri);
            encoder.WriteExpandedNodeId("TargetNodeId", TargetNodeId);
            encoder.WriteEnumerated("TargetNodeClass", TargetNodeClass);
        }

        public virtual void Decode(IDecoder decoder)
        {
            SourceNodeId = decoder.ReadNodeId("SourceNodeId");
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            IsForward = decoder.ReadBoolean("IsForward");
            TargetServerUri = decoder.ReadString("TargetServerUri");
            TargetNodeId = decoder.ReadExpandedNodeId("TargetNodeId");
            TargetNodeClass = (NodeClass)decoder.ReadEnumerated("TargetNodeClass", typeof(NodeClass));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddReferencesItemCollection : CloneableList<AddReferencesItem>
    {
        public AddReferencesItemCollection() { }

        public AddReferencesItemCollection(IEnumerable<AddReferencesItem> collection) : base(collection) { }

        public static implicit operator AddReferencesItemCollection(AddReferencesItem[] values) => values != null ? new AddReferencesItemCollection(values) : new AddReferencesItemCollection();
    }

    public class AddReferencesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public AddReferencesItemCollection ReferencesToAdd { get; set; } = new AddReferencesItemCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddReferencesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddReferencesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddReferencesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("ReferencesToAdd", ReferencesToAdd?.ToArray(), typeof(AddReferencesItem));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ReferencesToAdd = (AddReferencesItem[])decoder.ReadEncodeableArray("ReferencesToAdd", typeof(AddReferencesItem));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class AddReferencesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.AddReferencesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.AddReferencesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.AddReferencesResponse_Encoding_DefaultXml;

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

    public class DeleteNodesItem : IEncodeable, ICloneable
    {
        public NodeId NodeId { get; set; }
        public bool DeleteTargetReferences { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteNodesItem;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteNodesItem_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteNodesItem_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("NodeId", NodeId);
            encoder.WriteBoolean("DeleteTargetReferences", DeleteTargetReferences);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NodeId = decoder.ReadNodeId("NodeId");
            DeleteTargetReferences = decoder.ReadBoolean("DeleteTargetReferences");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteNodesItemCollection : CloneableList<DeleteNodesItem>
    {
        public DeleteNodesItemCollection() { }

        public DeleteNodesItemCollection(IEnumerable<DeleteNodesItem> collection) : base(collection) { }

        public static implicit operator DeleteNodesItemCollection(DeleteNodesItem[] values) => values != null ? new DeleteNodesItemCollection(values) : new DeleteNodesItemCollection();
    }

    public class DeleteNodesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public DeleteNodesItemCollection NodesToDelete { get; set; } = new DeleteNodesItemCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteNodesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteNodesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteNodesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("NodesToDelete", NodesToDelete?.ToArray(), typeof(DeleteNodesItem));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            NodesToDelete = (DeleteNodesItem[])decoder.ReadEncodeableArray("NodesToDelete", typeof(DeleteNodesItem));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteNodesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteNodesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteNodesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteNodesResponse_Encoding_DefaultXml;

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

    public class DeleteReferencesItem : IEncodeable, ICloneable
    {
        public NodeId SourceNodeId { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public bool IsForward { get; set; }
        public ExpandedNodeId TargetNodeId { get; set; }
        public bool DeleteBidirectional { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteReferencesItem;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteReferencesItem_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteReferencesItem_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("SourceNodeId", SourceNodeId);
            encoder.WriteNodeId("ReferenceTypeId", ReferenceTypeId);
            encoder.WriteBoolean("IsForward", IsForward);
            encoder.WriteExpandedNodeId("TargetNodeId", TargetNodeId);
            encoder.WriteBoolean("DeleteBidirectional", DeleteBidirectional);
        }

        public virtual void Decode(IDecoder decoder)
        {
            SourceNodeId = decoder.ReadNodeId("SourceNodeId");
            ReferenceTypeId = decoder.ReadNodeId("ReferenceTypeId");
            IsForward = decoder.ReadBoolean("IsForward");
            TargetNodeId = decoder.ReadExpandedNodeId("TargetNodeId");
            DeleteBidirectional = decoder.ReadBoolean("DeleteBidirectional");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteReferencesItemCollection : CloneableList<DeleteReferencesItem>
    {
        public DeleteReferencesItemCollection() { }

        public DeleteReferencesItemCollection(IEnumerable<DeleteReferencesItem> collection) : base(collection) { }

        public static implicit operator DeleteReferencesItemCollection(DeleteReferencesItem[] values) => values != null ? new DeleteReferencesItemCollection(values) : new DeleteReferencesItemCollection();
    }

    public class DeleteReferencesRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public DeleteReferencesItemCollection ReferencesToDelete { get; set; } = new DeleteReferencesItemCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteReferencesRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteReferencesRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteReferencesRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeableArray("ReferencesToDelete", ReferencesToDelete?.ToArray(), typeof(DeleteReferencesItem));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ReferencesToDelete = (DeleteReferencesItem[])decoder.ReadEncodeableArray("ReferencesToDelete", typeof(DeleteReferencesItem));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DeleteReferencesResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.DeleteReferencesResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DeleteReferencesResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DeleteReferencesResponse_Encoding_DefaultXml;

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

    public class ModelChangeStructureDataType : IEncodeable, ICloneable
    {
        public NodeId Affected { get; set; }
        public NodeId AffectedType { get; set; }
        public byte Verb { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ModelChangeStructureDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ModelChangeStructureDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ModelChangeStructureDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("Affected", Affected);
            encoder.WriteNodeId("AffectedType", AffectedType);
            encoder.WriteByte("Verb", Verb);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Affected = decoder.ReadNodeId("Affected");
            AffectedType = decoder.ReadNodeId("AffectedType");
            Verb = decoder.ReadByte("Verb");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
