/*
 * Holds one NodeId together with the string parameters parsed for it; both constructors leave
 * Parameters as a list of its own.
 */
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    internal class DataSetParseNode
    {
        public DataSetParseNode(NodeId node)
        {
            CurrentNode = node;
            Parameters = new List<string>();
        }

        public DataSetParseNode(NodeId node, IEnumerable<string> parameters)
        {
            CurrentNode = node;
            // ToList builds a new list, so later changes to the passed sequence don't show in
            // Parameters.
            Parameters = parameters.ToList();
        }

        public NodeId CurrentNode { get; }

        public IList<string> Parameters { get; }
    }
}
