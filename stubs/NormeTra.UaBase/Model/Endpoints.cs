// Stand-in for the OPC UA SDK (NormeTra.UaBase): application and endpoint descriptions, user token policies and their settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    public enum ApplicationType
    {
        Server = 0,
        Client = 1,
        ClientAndServer = 2,
        DiscoveryServer = 3
    }

    public enum MessageSecurityMode
    {
        Invalid = 0,
        None = 1,
        Sign = 2,
        SignAndEncrypt = 3
    }

    public class ApplicationDescription : IEncodeable, ICloneable
    {
        public ApplicationDescription()
        {
            DiscoveryUrls = new StringCollection();
        }

        public string ApplicationUri { get; set; }
        public string ProductUri { get; set; }
        public LocalizedText ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public string GatewayServerUri { get; set; }
        public string DiscoveryProfileUri { get; set; }
        public StringCollection DiscoveryUrls { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ApplicationDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ApplicationDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ApplicationDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("ApplicationUri", ApplicationUri);
            encoder.WriteString("ProductUri", ProductUri);
            encoder.WriteLocalizedText("ApplicationName", ApplicationName);
            encoder.WriteEnumerated("ApplicationType", ApplicationType);
            encoder.WriteString("GatewayServerUri", GatewayServerUri);
            encoder.WriteString("DiscoveryProfileUri", DiscoveryProfileUri);
            encoder.WriteStringArray("DiscoveryUrls", DiscoveryUrls);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ApplicationUri = decoder.ReadString("ApplicationUri");
            ProductUri = decoder.ReadString("ProductUri");
            ApplicationName = decoder.ReadLocalizedText("ApplicationName");
            ApplicationType = (ApplicationType)decoder.ReadEnumerated("ApplicationType", typeof(ApplicationType));
            GatewayServerUri = decoder.ReadString("GatewayServerUri");
            DiscoveryProfileUri = decoder.ReadString("DiscoveryProfileUri");
            DiscoveryUrls = decoder.ReadStringArray("DiscoveryUrls");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class ApplicationDescriptionCollection : CloneableList<ApplicationDescription>
    {
        public ApplicationDescriptionCollection() { }

        public ApplicationDescriptionCollection(IEnumerable<ApplicationDescription> collection) : base(collection) { }

        public static implicit operator ApplicationDescriptionCollection(ApplicationDescription[] values) => values != null ? new ApplicationDescriptionCollection(values) : new ApplicationDescriptionCollection();
    }

    public class UserTokenPolicy : IEncodeable, ICloneable
    {
        public string PolicyId { get; set; }
        public UserTokenType TokenType { get; set; }
        public string IssuedTokenType { get; set; }
        public string IssuerEndpointUrl { get; set; }
        public string SecurityPolicyUri { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.UserTokenPolicy;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.UserTokenPolicy_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.UserTokenPolicy_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("PolicyId", PolicyId);
            encoder.WriteEnumerated("TokenType", TokenType);
            encoder.WriteString("IssuedTokenType", IssuedTokenType);
            encoder.WriteString("IssuerEndpointUrl", IssuerEndpointUrl);
            encoder.WriteString("SecurityPolicyUri", SecurityPolicyUri);
        }

        public virtual void Decode(IDecoder decoder)
        {
            PolicyId = decoder.ReadString("PolicyId");
            TokenType = (UserTokenType)decoder.ReadEnumerated("TokenType", typeof(UserTokenType));
            IssuedTokenType = decoder.ReadString("IssuedTokenType");
            IssuerEndpointUrl = decoder.ReadString("IssuerEndpointUrl");
            SecurityPolicyUri = decoder.ReadString("SecurityPolicyUri");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class UserTokenPolicyCollection : CloneableList<UserTokenPolicy>
    {
        public UserTokenPolicyCollection() { }

        public UserTokenPolicyCollection(IEnumerable<UserTokenPolicy> collection) : base(collection) { }

        public static implicit operator UserTokenPolicyCollection(UserTokenPolicy[] values) => values != null ? new UserTokenPolicyCollection(values) : new UserTokenPolicyCollection();
    }

    public class EndpointDescription : IEncodeable, ICloneable
    {
        public EndpointDescription()
        {
            Server = new ApplicationDescription();
            UserIdentityTokens = new UserTokenPolicyCollection();
        }

        public string EndpointUrl { get; set; }
        public ApplicationDescription Server { get; set; }
        public byte[] ServerCertificate { get; set; }
        public MessageSecurityMode SecurityMode { get; set; }
        public string SecurityPolicyUri { get; set; }
        public UserTokenPolicyCollection UserIdentityTokens { get; set; }
        public string TransportProfileUri { get; set; }
        public byte SecurityLevel { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.EndpointDescription;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.EndpointDescription_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.EndpointDescription_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("EndpointUrl", EndpointUrl);
            encoder.WriteEncodeable("Server", Server, typeof(ApplicationDescription));
            encoder.WriteByteString("ServerCertificate", ServerCertificate);
            encoder.WriteEnumerated("SecurityMode", SecurityMode);
            encoder.WriteString("SecurityPolicyUri", SecurityPolicyUri);
            encoder.WriteEncodeableArray("UserIdentityTokens", UserIdentityTokens?.ToArray(), typeof(UserTokenPolicy));
            encoder.WriteString("TransportProfileUri", TransportProfileUri);
            encoder.WriteByte("SecurityLevel", SecurityLevel);
        }

        public virtual void Decode(IDecoder decoder)
        {
            EndpointUrl = decoder.ReadString("EndpointUrl");
            Server = (ApplicationDescription)decoder.ReadEncodeable("Server", typeof(ApplicationDescription));
            ServerCertificate = decoder.ReadByteString("ServerCertificate");
            SecurityMode = (MessageSecurityMode)decoder.ReadEnumerated("SecurityMode", typeof(MessageSecurityMode));
            SecurityPolicyUri = decoder.ReadString("SecurityPolicyUri");
            UserIdentityTokens = (UserTokenPolicy[])decoder.ReadEncodeableArray("UserIdentityTokens", typeof(UserTokenPolicy));
            TransportProfileUri = decoder.ReadString("TransportProfileUri");
            SecurityLevel = decoder.ReadByte("SecurityLevel");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());

        public override string ToString() => EndpointUrl;

        // Not encoded: the configuration the endpoint was built from (UaSchema.EndpointConfiguration).
        public object UserData { get; set; }
    }


    public class EndpointDescriptionCollection : CloneableList<EndpointDescription>
    {
        public EndpointDescriptionCollection() { }

        public EndpointDescriptionCollection(IEnumerable<EndpointDescription> collection) : base(collection) { }

        public static implicit operator EndpointDescriptionCollection(EndpointDescription[] values) => values != null ? new EndpointDescriptionCollection(values) : new EndpointDescriptionCollection();
    }

    public class ServerOnNetwork : IEncodeable, ICloneable
    {
        public ServerOnNetwork()
        {
            ServerCapabilities = new StringCollection();
        }

        public uint RecordId { get; set; }
        public string ServerName { get; set; }
        public string DiscoveryUrl { get; set; }
        public StringCollection ServerCapabilities { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ServerOnNetwork;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ServerOnNetwork_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ServerOnNetwork_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("RecordId", RecordId);
            encoder.WriteString("ServerName", ServerName);
            encoder.WriteString("DiscoveryUrl", DiscoveryUrl);
            encoder.WriteStringArray("ServerCapabilities", ServerCapabilities);
        }

        public virtual void Decode(IDecoder decoder)
        {
            RecordId = decoder.ReadUInt32("RecordId");
            ServerName = decoder.ReadString("ServerName");
            DiscoveryUrl = decoder.ReadString("DiscoveryUrl");
            ServerCapabilities = decoder.ReadStringArray("ServerCapabilities");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class ServerOnNetworkCollection : CloneableList<ServerOnNetwork>
    {
        public ServerOnNetworkCollection() { }

        public ServerOnNetworkCollection(IEnumerable<ServerOnNetwork> collection) : base(collection) { }

        public static implicit operator ServerOnNetworkCollection(ServerOnNetwork[] values) => values != null ? new ServerOnNetworkCollection(values) : new ServerOnNetworkCollection();
    }

    public class SignatureData : IEncodeable, ICloneable
    {
        public string Algorithm { get; set; }
        public byte[] Signature { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.SignatureData;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SignatureData_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SignatureData_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Algorithm", Algorithm);
            encoder.WriteByteString("Signature", Signature);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Algorithm = decoder.ReadString("Algorithm");
            Signature = decoder.ReadByteString("Signature");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class SignedSoftwareCertificate : IEncodeable, ICloneable
    {
        public byte[] CertificateData { get; set; }
        public byte[] Signature { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.SignedSoftwareCertificate;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SignedSoftwareCertificate_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SignedSoftwareCertificate_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteByteString("CertificateData", CertificateData);
            encoder.WriteByteString("Signature", Signature);
        }

        public virtual void Decode(IDecoder decoder)
        {
            CertificateData = decoder.ReadByteString("CertificateData");
            Signature = decoder.ReadByteString("Signature");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class SignedSoftwareCertificateCollection : CloneableList<SignedSoftwareCertificate>
    {
        public SignedSoftwareCertificateCollection() { }

        public SignedSoftwareCertificateCollection(IEnumerable<SignedSoftwareCertificate> collection) : base(collection) { }

        public static implicit operator SignedSoftwareCertificateCollection(SignedSoftwareCertificate[] values) => values != null ? new SignedSoftwareCertificateCollection(values) : new SignedSoftwareCertificateCollection();
    }

    [DataContract(Namespace = SettingsNamespaces.SecuredApplication)]
    public class SecurityProfile
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string ProfileUri { get; set; }
        [DataMember(Order = 2)] public bool Enabled { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class IssuedTokenSettings
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string PolicyId { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public string TokenType { get; set; }
        [DataMember(Order = 3, EmitDefaultValue = false)] public string EndpointUrl { get; set; }
    }

    public class ServerCapability
    {
        public string Id { get; set; }
        public string Description { get; set; }
    }
}
