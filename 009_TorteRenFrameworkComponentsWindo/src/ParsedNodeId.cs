using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>Builds the string node id of a component below a root node: "rootType:rootId?componentName".</summary>
    internal static class ParsedNodeId
    {
        public static NodeId Construct(int rootType, string rootId, ushort namespaceIndex, string componentName)
        {
            return new NodeId($"{rootType}:{rootId}?{componentName}", namespaceIndex);
        }
    }
}
