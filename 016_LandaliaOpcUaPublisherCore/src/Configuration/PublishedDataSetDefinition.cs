/*
 * Abstract published data set identified by its server URI, node and name. Connections are carried
 * along but take no part in equality or hashing. Equals(object) matches only objects of the exact
 * same runtime type, then defers to the typed Equals. GetHashCode mixes the same three fields, so
 * equal instances hash alike.
 */
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.Configuration
{
    // A published data set of one server, with the connections its writers publish to; equal when server, node and name match.
    public abstract class PublishedDataSetDefinition : PublishedConfigurationDefinition, IEquatable<PublishedDataSetDefinition>
    {
        protected PublishedDataSetDefinition(Uri opcServerUri, NodeId nodeId, string name, IEnumerable<PubSubConnectionDefinition> connections)
            : base(nodeId, name)
        {
            OpcServerUri = opcServerUri;
            Connections  = connections;
        }

        public Uri OpcServerUri { get; }

        public IEnumerable<PubSubConnectionDefinition> Connections { get; }

        public bool Equals(PublishedDataSetDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            // Uri and NodeId go through static object.Equals, so two nulls count as equal. Name
            // uses string ==, which compares ordinally.
            return ReferenceEquals(this, other) || (Equals(OpcServerUri, other.OpcServerUri) && Equals(NodeId, other.NodeId) && Name == other.Name);
        }

        public override bool Equals(object obj)
        {
            // The GetType check makes two different subclasses unequal even when their fields
            // match; a null obj gives false.
            return obj?.GetType() == GetType() && Equals((PublishedDataSetDefinition)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 and XORs in the next field's hash, so field order
                // matters. The unchecked block lets the product wrap instead of throwing.
                int hashCode = OpcServerUri != null ? OpcServerUri.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (NodeId != null ? NodeId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
