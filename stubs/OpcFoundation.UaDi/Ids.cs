// Stand-in for the OPC UA DI companion model (OpcFoundation.UaDi): the namespace URI and the ids of the DI objects the tree addresses.
using NormeTra.UaBase;

namespace OpcFoundation.UaDi
{
    internal static class Namespaces
    {
        public const string UaDi = "http://opcfoundation.org/UA/DI/";
    }

    public static class ObjectIds
    {
        public static readonly ExpandedNodeId DeviceSet = new ExpandedNodeId(5001u, Namespaces.UaDi);

        public static readonly ExpandedNodeId NetworkSet = new ExpandedNodeId(6078u, Namespaces.UaDi);
    }
}
