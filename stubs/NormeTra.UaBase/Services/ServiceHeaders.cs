// Stand-in for the OPC UA SDK (NormeTra.UaBase): request and response headers, service faults and the session, discovery and secure channel service messages.
using System;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Models OPC UA request and response headers, the service fault, and the discovery, secure
    /// channel and session messages, each serialized field by field through IEncoder and read back
    /// through IDecoder in the same named order, since a decoder reading out of order would
    /// misassign fields. Every request here writes its RequestHeader first, and every response and
    /// the fault write a ResponseHeader first. Collection properties start empty; encodeable
    /// collections are written as arrays via ToArray and assigned from decoded arrays by cast.
    /// IsEqual and Clone hand off to EncodeableHelper, with Clone passing it a MemberwiseClone of
    /// the instance.
    /// </summary>
    public class RequestHeader : IEncodeable, ICloneable
    {
        public NodeId AuthenticationToken { get; set; }
        public DateTime Timestamp { get; set; }
        public uint RequestHandle { get; set; }
        public uint ReturnDiagnostics { get; set; }
        public string AuditEntryId { get; set; }
        public uint TimeoutHint { get; set; }
        public ExtensionObject AdditionalHeader { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.RequestHeader;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RequestHeader_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RequestHeader_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("AuthenticationToken", AuthenticationToken);
            encoder.WriteDateTime("Timestamp", Timestamp);
            encoder.WriteUInt32("RequestHandle", RequestHandle);
            encoder.WriteUInt32("ReturnDiagnostics", ReturnDiagnostics);
            encoder.WriteString("AuditEntryId", AuditEntryId);
            encoder.WriteUInt32("TimeoutHint", TimeoutHint);
            encoder.WriteExtensionObject("AdditionalHeader", AdditionalHeader);
        }

        public virtual void Decode(IDecoder decoder)
        {
            AuthenticationToken = decoder.ReadNodeId("AuthenticationToken");
            Timestamp = decoder.ReadDateTime("Timestamp");
            RequestHandle = decoder.ReadUInt32("RequestHandle");
            ReturnDiagnostics = decoder.ReadUInt32("ReturnDiagnostics");
            AuditEntryId = decoder.ReadString("AuditEntryId");
            TimeoutHint = decoder.ReadUInt32("TimeoutHint");
            AdditionalHeader = decoder.ReadExtensionObject("AdditionalHeader");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ResponseHeader : IEncodeable, ICloneable
    {
        public DateTime Timestamp { get; set; }
        public uint RequestHandle { get; set; }
        public StatusCode ServiceResult { get; set; }
        public DiagnosticInfo ServiceDiagnostics { get; set; }
        public StringCollection StringTable { get; set; } = new StringCollection();
        public ExtensionObject AdditionalHeader { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ResponseHeader;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ResponseHeader_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ResponseHeader_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDateTime("Timestamp", Timestamp);
            encoder.WriteUInt32("RequestHandle", RequestHandle);
            encoder.WriteStatusCode("ServiceResult", ServiceResult);
            encoder.WriteDiagnosticInfo("ServiceDiagnostics", ServiceDiagnostics);
            encoder.WriteStringArray("StringTable", StringTable);
            encoder.WriteExtensionObject("AdditionalHeader", AdditionalHeader);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Timestamp = decoder.ReadDateTime("Timestamp");
            RequestHandle = decoder.ReadUInt32("RequestHandle");
            ServiceResult = decoder.ReadStatusCode("ServiceResult");
            ServiceDiagnostics = decoder.ReadDiagnosticInfo("ServiceDiagnostics");
            StringTable = decoder.ReadStringArray("StringTable");
            AdditionalHeader = decoder.ReadExtensionObject("AdditionalHeader");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ServiceFault : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ServiceFault;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ServiceFault_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ServiceFault_Encoding_DefaultXml;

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

    public class FindServersRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public string EndpointUrl { get; set; }
        public StringCollection LocaleIds { get; set; } = new StringCollection();
        public StringCollection ServerUris { get; set; } = new StringCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.FindServersRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FindServersRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FindServersRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteString("EndpointUrl", EndpointUrl);
            encoder.WriteStringArray("LocaleIds", LocaleIds);
            encoder.WriteStringArray("ServerUris", ServerUris);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            EndpointUrl = decoder.ReadString("EndpointUrl");
            LocaleIds = decoder.ReadStringArray("LocaleIds");
            ServerUris = decoder.ReadStringArray("ServerUris");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class FindServersResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public ApplicationDescriptionCollection Servers { get; set; } = new ApplicationDescriptionCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.FindServersResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FindServersResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FindServersResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Servers", Servers?.ToArray(), typeof(ApplicationDescription));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Servers = (ApplicationDescription[])decoder.ReadEncodeableArray("Servers", typeof(ApplicationDescription));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class FindServersOnNetworkRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint StartingRecordId { get; set; }
        public uint MaxRecordsToReturn { get; set; }
        public StringCollection ServerCapabilityFilter { get; set; } = new StringCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.FindServersOnNetworkRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FindServersOnNetworkRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FindServersOnNetworkRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("StartingRecordId", StartingRecordId);
            encoder.WriteUInt32("MaxRecordsToReturn", MaxRecordsToReturn);
            encoder.WriteStringArray("ServerCapabilityFilter", ServerCapabilityFilter);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            StartingRecordId = decoder.ReadUInt32("StartingRecordId");
            MaxRecordsToReturn = decoder.ReadUInt32("MaxRecordsToReturn");
            ServerCapabilityFilter = decoder.ReadStringArray("ServerCapabilityFilter");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class FindServersOnNetworkResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public DateTime LastCounterResetTime { get; set; }
        public ServerOnNetworkCollection Servers { get; set; } = new ServerOnNetworkCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.FindServersOnNetworkResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FindServersOnNetworkResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FindServersOnNetworkResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteDateTime("LastCounterResetTime", LastCounterResetTime);
            encoder.WriteEncodeableArray("Servers", Servers?.ToArray(), typeof(ServerOnNetwork));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            LastCounterResetTime = decoder.ReadDateTime("LastCounterResetTime");
            Servers = (ServerOnNetwork[])decoder.ReadEncodeableArray("Servers", typeof(ServerOnNetwork));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class GetEndpointsRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public string EndpointUrl { get; set; }
        public StringCollection LocaleIds { get; set; } = new StringCollection();
        public StringCollection ProfileUris { get; set; } = new StringCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.GetEndpointsRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.GetEndpointsRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.GetEndpointsRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteString("EndpointUrl", EndpointUrl);
            encoder.WriteStringArray("LocaleIds", LocaleIds);
            encoder.WriteStringArray("ProfileUris", ProfileUris);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            EndpointUrl = decoder.ReadString("EndpointUrl");
            LocaleIds = decoder.ReadStringArray("LocaleIds");
            ProfileUris = decoder.ReadStringArray("ProfileUris");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class GetEndpointsResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public EndpointDescriptionCollection Endpoints { get; set; } = new EndpointDescriptionCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.GetEndpointsResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.GetEndpointsResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.GetEndpointsResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteEncodeableArray("Endpoints", Endpoints?.ToArray(), typeof(EndpointDescription));
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            Endpoints = (EndpointDescription[])decoder.ReadEncodeableArray("Endpoints", typeof(EndpointDescription));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CloseSecureChannelRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();

        public virtual ExpandedNodeId TypeId => DataTypeIds.CloseSecureChannelRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CloseSecureChannelRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CloseSecureChannelRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CloseSecureChannelResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();

        public virtual ExpandedNodeId TypeId => DataTypeIds.CloseSecureChannelResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CloseSecureChannelResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CloseSecureChannelResponse_Encoding_DefaultXml;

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

    public class CreateSessionRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public ApplicationDescription ClientDescription { get; set; } = new ApplicationDescription();
        public string ServerUri { get; set; }
        public string EndpointUrl { get; set; }
        public string SessionName { get; set; }
        public byte[] ClientNonce { get; set; }
        public byte[] ClientCertificate { get; set; }
        public double RequestedSessionTimeout { get; set; }
        public uint MaxResponseMessageSize { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateSessionRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateSessionRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateSessionRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeable("ClientDescription", ClientDescription, typeof(ApplicationDescription));
            encoder.WriteString("ServerUri", ServerUri);
            encoder.WriteString("EndpointUrl", EndpointUrl);
            encoder.WriteString("SessionName", SessionName);
            encoder.WriteByteString("ClientNonce", ClientNonce);
            encoder.WriteByteString("ClientCertificate", ClientCertificate);
            encoder.WriteDouble("RequestedSessionTimeout", RequestedSessionTimeout);
            encoder.WriteUInt32("MaxResponseMessageSize", MaxResponseMessageSize);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ClientDescription = (ApplicationDescription)decoder.ReadEncodeable("ClientDescription", typeof(ApplicationDescription));
            ServerUri = decoder.ReadString("ServerUri");
            EndpointUrl = decoder.ReadString("EndpointUrl");
            SessionName = decoder.ReadString("SessionName");
            ClientNonce = decoder.ReadByteString("ClientNonce");
            ClientCertificate = decoder.ReadByteString("ClientCertificate");
            RequestedSessionTimeout = decoder.ReadDouble("RequestedSessionTimeout");
            MaxResponseMessageSize = decoder.ReadUInt32("MaxResponseMessageSize");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CreateSessionResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public NodeId SessionId { get; set; }
        public NodeId AuthenticationToken { get; set; }
        public double RevisedSessionTimeout { get; set; }
        public byte[] ServerNonce { get; set; }
        public byte[] ServerCertificate { get; set; }
        public EndpointDescriptionCollection ServerEndpoints { get; set; } = new EndpointDescriptionCollection();
        public SignedSoftwareCertificateCollection ServerSoftwareCertificates { get; set; } = new SignedSoftwareCertificateCollection();
        public SignatureData ServerSignature { get; set; } = new SignatureData();
        public uint MaxRequestMessageSize { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CreateSessionResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CreateSessionResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CreateSessionResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteNodeId("SessionId", SessionId);
            encoder.WriteNodeId("AuthenticationToken", AuthenticationToken);
            encoder.WriteDouble("RevisedSessionTimeout", RevisedSessionTimeout);
            encoder.WriteByteString("ServerNonce", ServerNonce);
            encoder.WriteByteString("ServerCertificate", ServerCertificate);
            encoder.WriteEncodeableArray("ServerEndpoints", ServerEndpoints?.ToArray(), typeof(EndpointDescription));
            encoder.WriteEncodeableArray("ServerSoftwareCertificates", ServerSoftwareCertificates?.ToArray(), typeof(SignedSoftwareCertificate));
            encoder.WriteEncodeable("ServerSignature", ServerSignature, typeof(SignatureData));
            encoder.WriteUInt32("MaxRequestMessageSize", MaxRequestMessageSize);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            SessionId = decoder.ReadNodeId("SessionId");
            AuthenticationToken = decoder.ReadNodeId("AuthenticationToken");
            RevisedSessionTimeout = decoder.ReadDouble("RevisedSessionTimeout");
            ServerNonce = decoder.ReadByteString("ServerNonce");
            ServerCertificate = decoder.ReadByteString("ServerCertificate");
            ServerEndpoints = (EndpointDescription[])decoder.ReadEncodeableArray("ServerEndpoints", typeof(EndpointDescription));
            ServerSoftwareCertificates = (SignedSoftwareCertificate[])decoder.ReadEncodeableArray("ServerSoftwareCertificates", typeof(SignedSoftwareCertificate));
            ServerSignature = (SignatureData)decoder.ReadEncodeable("ServerSignature", typeof(SignatureData));
            MaxRequestMessageSize = decoder.ReadUInt32("MaxRequestMessageSize");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ActivateSessionRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public SignatureData ClientSignature { get; set; } = new SignatureData();
        public SignedSoftwareCertificateCollection ClientSoftwareCertificates { get; set; } = new SignedSoftwareCertificateCollection();
        public StringCollection LocaleIds { get; set; } = new StringCollection();
        public ExtensionObject UserIdentityToken { get; set; }
        public SignatureData UserTokenSignature { get; set; } = new SignatureData();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ActivateSessionRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ActivateSessionRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ActivateSessionRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteEncodeable("ClientSignature", ClientSignature, typeof(SignatureData));
            encoder.WriteEncodeableArray("ClientSoftwareCertificates", ClientSoftwareCertificates?.ToArray(), typeof(SignedSoftwareCertificate));
            encoder.WriteStringArray("LocaleIds", LocaleIds);
            encoder.WriteExtensionObject("UserIdentityToken", UserIdentityToken);
            encoder.WriteEncodeable("UserTokenSignature", UserTokenSignature, typeof(SignatureData));
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            ClientSignature = (SignatureData)decoder.ReadEncodeable("ClientSignature", typeof(SignatureData));
            ClientSoftwareCertificates = (SignedSoftwareCertificate[])decoder.ReadEncodeableArray("ClientSoftwareCertificates", typeof(SignedSoftwareCertificate));
            LocaleIds = decoder.ReadStringArray("LocaleIds");
            UserIdentityToken = decoder.ReadExtensionObject("UserIdentityToken");
            UserTokenSignature = (SignatureData)decoder.ReadEncodeable("UserTokenSignature", typeof(SignatureData));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ActivateSessionResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public byte[] ServerNonce { get; set; }
        public StatusCodeCollection Results { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection DiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ActivateSessionResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ActivateSessionResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ActivateSessionResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteByteString("ServerNonce", ServerNonce);
            encoder.WriteStatusCodeArray("Results", Results);
            encoder.WriteDiagnosticInfoArray("DiagnosticInfos", DiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            ServerNonce = decoder.ReadByteString("ServerNonce");
            Results = decoder.ReadStatusCodeArray("Results");
            DiagnosticInfos = decoder.ReadDiagnosticInfoArray("DiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CloseSessionRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public bool DeleteSubscriptions { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CloseSessionRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CloseSessionRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CloseSessionRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteBoolean("DeleteSubscriptions", DeleteSubscriptions);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            DeleteSubscriptions = decoder.ReadBoolean("DeleteSubscriptions");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CloseSessionResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();

        public virtual ExpandedNodeId TypeId => DataTypeIds.CloseSessionResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CloseSessionResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CloseSessionResponse_Encoding_DefaultXml;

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

    public class CancelRequest : ICloneable, IServiceRequest
    {
        public RequestHeader RequestHeader { get; set; } = new RequestHeader();
        public uint RequestHandle { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CancelRequest;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CancelRequest_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CancelRequest_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("RequestHeader", RequestHeader, typeof(RequestHeader));
            encoder.WriteUInt32("RequestHandle", RequestHandle);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RequestHeader = (RequestHeader)decoder.ReadEncodeable("RequestHeader", typeof(RequestHeader));
            RequestHandle = decoder.ReadUInt32("RequestHandle");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class CancelResponse : ICloneable, IServiceResponse
    {
        public ResponseHeader ResponseHeader { get; set; } = new ResponseHeader();
        public uint CancelCount { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.CancelResponse;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.CancelResponse_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.CancelResponse_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("ResponseHeader", ResponseHeader, typeof(ResponseHeader));
            encoder.WriteUInt32("CancelCount", CancelCount);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResponseHeader = (ResponseHeader)decoder.ReadEncodeable("ResponseHeader", typeof(ResponseHeader));
            CancelCount = decoder.ReadUInt32("CancelCount");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
