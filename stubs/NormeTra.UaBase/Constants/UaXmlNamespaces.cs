// Stand-in for the OPC UA SDK (NormeTra.UaBase): XML namespace of the OPC UA data types.
namespace NormeTra.UaBase
{
    public static class UaXmlNamespaces
    {
        public const string Ua = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    }
}
