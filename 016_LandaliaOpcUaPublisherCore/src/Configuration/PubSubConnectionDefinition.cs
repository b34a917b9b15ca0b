using System;
using System.Collections.Generic;
using Landalia.OpcUaPublisher.Core.Protocol;

namespace Landalia.OpcUaPublisher.Core.Configuration
{
    // A PubSub connection of the server at serverEndpointUrl with the writer groups that publish over it.
    public class PubSubConnectionDefinition
    {
        public PubSubConnectionDefinition(Uri serverEndpointUrl, ConnectionParameter connectionParameter)
        {
            ServerEndpointUrl   = serverEndpointUrl;
            ConnectionParameter = connectionParameter;
        }

        public Uri ServerEndpointUrl { get; }

        public ConnectionParameter ConnectionParameter { get; }

        public IList<WriterGroupParameter> WriterGroups { get; } = new List<WriterGroupParameter>();
    }
}
