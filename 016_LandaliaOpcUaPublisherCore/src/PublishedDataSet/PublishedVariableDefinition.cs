/*
 * Immutable description of one published variable: its node id, attribute id, field name and
 * sampling interval. Equality and hashing use only the attribute id, the field name
 * (InvariantCulture comparison) and the node id. SamplingInterval is ignored, so two definitions
 * that differ only in sampling interval are equal and hash alike.
 */
using System;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    public sealed class PublishedVariableDefinition : IEquatable<PublishedVariableDefinition>
    {
        public PublishedVariableDefinition(
            NodeId nodeId, 
            uint attrId, 
            string fieldName,
            double           samplingInterval)
        {
            NodeId           = nodeId;
            AttrId           = attrId;
            FieldName        = fieldName;
            SamplingInterval = samplingInterval;
        }

        public bool Equals(PublishedVariableDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || 
                (AttrId            == other.AttrId && 
                string.Equals(FieldName, other.FieldName, StringComparison.InvariantCulture) &&
                Equals(NodeId, other.NodeId));
        }

        public uint AttrId { get; }

        public string FieldName { get; }

        public NodeId NodeId { get; }

        public double SamplingInterval { get; }

        public override bool Equals(object obj)
        {
            return obj?.GetType() == GetType() && Equals((PublishedVariableDefinition)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example with AttrId 13 and null FieldName and NodeId: 13 * 397 = 5161, XOR 0
                // stays 5161, times 397 gives 2048917, and XOR 0 leaves 2048917.
                return (int)((AttrId * 397) ^ (FieldName?.GetHashCode() ?? 0)) * 397 ^
                       (NodeId != null ? NodeId.GetHashCode() : 0);
            }
        }
    }
}
