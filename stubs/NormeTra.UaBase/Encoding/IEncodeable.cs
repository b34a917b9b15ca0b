// Stand-in for the OPC UA SDK (NormeTra.UaBase): the encodeable contract, service message interfaces and encoding enums.
using System;

namespace NormeTra.UaBase
{
    public interface IEncodeable
    {
        ExpandedNodeId TypeId { get; }
        ExpandedNodeId BinaryEncodingId { get; }
        ExpandedNodeId XmlEncodingId { get; }
        void Encode(IEncoder encoder);
        void Decode(IDecoder decoder);
        bool IsEqual(IEncodeable encodeable);
        object Clone();
    }

    public interface IServiceRequest : IEncodeable
    {
        RequestHeader RequestHeader { get; }
    }

    public interface IServiceResponse : IEncodeable
    {
        ResponseHeader ResponseHeader { get; }
    }

    public enum ExtensionObjectEncoding
    {
        None = 0,
        Binary = 1,
        Xml = 2,
        EncodeableObject = 3
    }

    public enum EncodingType
    {
        Binary,
        Xml,
        Json
    }
}
