using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Landalia.OpcUaPublisher.Core.Configuration;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    /// <summary>
    /// Represents a collection of published data items, e.g. a set of one or more variables published to one or more subscribers.
    /// </summary>
    public class PublishedDataItemsDefinition : PublishedDataSetDefinition
    {
        public PublishedDataItemsDefinition([NotNull] Uri opcServerUri, [NotNull] NodeId id, [NotNull] string name, [NotNull] IEnumerable<PubSubConnectionDefinition> connections, [NotNull] IDictionary<NodeId, PublishedVariableDefinition> publishedData) : base(opcServerUri, id, name, connections)
        {
            // Checked here so the exception names this parameter rather than the one inside the
            // wrapper.
            if (publishedData == null)
            {
                throw new ArgumentNullException(nameof(publishedData));
            }

            // The wrapper is a view over the caller's dictionary, not a copy: later changes by the
            // caller show through, while writes through this property throw.
            PublishedData = new ReadOnlyDictionary<NodeId, PublishedVariableDefinition>(publishedData);
        }

        /// <summary>
        /// A read-only map of the published variables, keyed by their node id.
        /// </summary>
        /// <value>
        /// The items published with this counter part.
        /// </value>
        public IDictionary<NodeId, PublishedVariableDefinition> PublishedData { get; }
    }
}
