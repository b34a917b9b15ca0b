// Stand-in for the OPC UA SDK (NormeTra.UaBase): namespace URIs of the OPC UA specification.
namespace NormeTra.UaBase
{
    public static class Namespaces
    {
        public const string OpcUa = "http://opcfoundation.org/UA/";
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    }
}
