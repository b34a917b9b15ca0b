using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.Configuration
{
    // A configuration object read from the server's PublishSubscribe model: its node and its name.
    public abstract class PublishedConfigurationDefinition
    {
        protected PublishedConfigurationDefinition(NodeId nodeId, string name)
        {
            NodeId = nodeId;
            Name   = name;
        }

        public NodeId NodeId { get; }

        public string Name { get; }
    }
}
