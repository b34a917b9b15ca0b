// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the namespace-0 node ids the server side itself relies on (numbers from the OPC UA specification's NodeIds list).
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    internal static class WellKnownIds
    {
        public const byte CurrentRead = 0x01;
        public const byte CurrentWrite = 0x02;

        public static readonly NodeId References = new NodeId(31u, 0);
        public static readonly NodeId NonHierarchicalReferences = new NodeId(32u, 0);
        public static readonly NodeId HierarchicalReferences = new NodeId(33u, 0);
        public static readonly NodeId HasChild = new NodeId(34u, 0);
        public static readonly NodeId Organizes = new NodeId(35u, 0);
        public static readonly NodeId HasEventSource = new NodeId(36u, 0);
        public static readonly NodeId HasModellingRule = new NodeId(37u, 0);
        public static readonly NodeId HasEncoding = new NodeId(38u, 0);
        public static readonly NodeId HasTypeDefinition = new NodeId(40u, 0);
        public static readonly NodeId Aggregates = new NodeId(44u, 0);
        public static readonly NodeId HasSubtype = new NodeId(45u, 0);
        public static readonly NodeId HasProperty = new NodeId(46u, 0);
        public static readonly NodeId HasComponent = new NodeId(47u, 0);
        public static readonly NodeId HasNotifier = new NodeId(48u, 0);
        public static readonly NodeId HasOrderedComponent = new NodeId(49u, 0);

        public static readonly NodeId BaseObjectType = new NodeId(58u, 0);
        public static readonly NodeId FolderType = new NodeId(61u, 0);
        public static readonly NodeId BaseVariableType = new NodeId(62u, 0);
        public static readonly NodeId BaseDataVariableType = new NodeId(63u, 0);
        public static readonly NodeId PropertyType = new NodeId(68u, 0);
        public static readonly NodeId BaseEventType = new NodeId(2041u, 0);
        public static readonly NodeId RefreshStartEventType = new NodeId(2787u, 0);
        public static readonly NodeId RefreshEndEventType = new NodeId(2788u, 0);
        public static readonly NodeId ConditionRefresh = new NodeId(3875u, 0);
        public static readonly NodeId BaseDataType = new NodeId(24u, 0);
        public static readonly NodeId Argument = new NodeId(296u, 0);

        public static readonly NodeId ModellingRuleMandatory = new NodeId(78u, 0);
        public static readonly NodeId ModellingRuleOptional = new NodeId(80u, 0);

        public static readonly NodeId RootFolder = new NodeId(84u, 0);
        public static readonly NodeId ObjectsFolder = new NodeId(85u, 0);
        public static readonly NodeId Server = new NodeId(2253u, 0);
        public static readonly NodeId ServerArray = new NodeId(2254u, 0);
        public static readonly NodeId NamespaceArray = new NodeId(2255u, 0);
        public static readonly NodeId ServerStatus = new NodeId(2256u, 0);
        public static readonly NodeId ServerStatusStartTime = new NodeId(2257u, 0);
        public static readonly NodeId ServerStatusCurrentTime = new NodeId(2258u, 0);
        public static readonly NodeId ServerStatusState = new NodeId(2259u, 0);
        public static readonly NodeId ServerStatusSecondsTillShutdown = new NodeId(2992u, 0);
        public static readonly NodeId ServerStatusShutdownReason = new NodeId(2993u, 0);
    }
}
