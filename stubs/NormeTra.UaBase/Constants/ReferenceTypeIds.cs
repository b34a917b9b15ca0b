// Stand-in for the OPC UA SDK (NormeTra.UaBase): reference type NodeIds of namespace 0, numbers from the OPC UA specification.
namespace NormeTra.UaBase
{
    /// <summary>
    /// Only the listed reference types, while the SDK's ReferenceTypeIds names every standard one.
    /// </summary>
    public static class ReferenceTypeIds
    {
        public static readonly NodeId DataSetToWriter = new NodeId(14936u, 0);
        public static readonly NodeId HasAddIn = new NodeId(17604u, 0);
        public static readonly NodeId HasComponent = new NodeId(47u, 0);
        public static readonly NodeId HasDataSetWriter = new NodeId(15296u, 0);
        public static readonly NodeId HasDescription = new NodeId(39u, 0);
        public static readonly NodeId HasEncoding = new NodeId(38u, 0);
        public static readonly NodeId HasInterface = new NodeId(17603u, 0);
        public static readonly NodeId HasNotifier = new NodeId(48u, 0);
        public static readonly NodeId HasProperty = new NodeId(46u, 0);
        public static readonly NodeId HasSubtype = new NodeId(45u, 0);
        public static readonly NodeId HasTypeDefinition = new NodeId(40u, 0);
        public static readonly NodeId HierarchicalReferences = new NodeId(33u, 0);
        public static readonly NodeId Organizes = new NodeId(35u, 0);
        public static readonly NodeId References = new NodeId(31u, 0);
    }
}
