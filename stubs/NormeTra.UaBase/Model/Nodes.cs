// Stand-in for the OPC UA SDK (NormeTra.UaBase): the in-memory address-space node classes and their references.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    [Flags]
    public enum NodeClass
    {
        Unspecified = 0,
        Object = 1,
        Variable = 2,
        Method = 4,
        ObjectType = 8,
        VariableType = 16,
        ReferenceType = 32,
        DataType = 64,
        View = 128
    }

    public class ReferenceNode
    {
        public NodeId ReferenceTypeId { get; set; }
        public bool IsInverse { get; set; }
        public ExpandedNodeId TargetId { get; set; }
    }

    public class ReferenceNodeCollection : List<ReferenceNode>
    {
        public ReferenceNodeCollection() { }

        public ReferenceNodeCollection(IEnumerable<ReferenceNode> collection) : base(collection) { }

        public ReferenceNode Add(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
        {
            ReferenceNode existing = Find(referenceTypeId, isInverse, targetId);
            if (existing != null)
            {
                return existing;
            }
            ReferenceNode reference = new ReferenceNode { ReferenceTypeId = referenceTypeId, IsInverse = isInverse, TargetId = targetId };
            Add(reference);
            return reference;
        }

        public ReferenceNode Find(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
        {
            return this.FirstOrDefault(r => r.IsInverse == isInverse && r.ReferenceTypeId == referenceTypeId && r.TargetId == targetId);
        }

        public bool Remove(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
        {
            ReferenceNode existing = Find(referenceTypeId, isInverse, targetId);
            return existing != null && Remove(existing);
        }

        public IList<ReferenceNode> Find(NodeId referenceTypeId, bool isInverse)
        {
            return this.Where(r => r.IsInverse == isInverse && (NodeId.IsNull(referenceTypeId) || r.ReferenceTypeId == referenceTypeId)).ToList();
        }
    }

    public class Node : IFormattable
    {
        public Node()
        {
            ReferenceTable = new ReferenceNodeCollection();
        }

        public NodeId NodeId { get; set; }
        public virtual NodeClass NodeClass { get; set; }
        public QualifiedName BrowseName { get; set; }
        public LocalizedText DisplayName { get; set; }
        public LocalizedText Description { get; set; }
        public uint WriteMask { get; set; }
        public uint UserWriteMask { get; set; }
        public INodeAccessInfo Permissions { get; set; }
        public object UserData { get; set; }
        public ReferenceNodeCollection ReferenceTable { get; private set; }

        public IList<ReferenceNode> FindReferences(NodeId referenceTypeId, bool isInverse)
        {
            lock (ReferenceTable)
            {
                return ReferenceTable.Find(referenceTypeId, isInverse);
            }
        }

        public IList<ReferenceNode> FindAllReferences()
        {
            lock (ReferenceTable)
            {
                return new List<ReferenceNode>(ReferenceTable);
            }
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        // "ni" gives the node id, "bn" the browse name; anything else gives both.
        public string ToString(string format, IFormatProvider formatProvider)
        {
            switch (format)
            {
                case "ni":
                    return NodeId?.ToString();
                case "bn":
                    return BrowseName?.ToString();
                default:
                    return String.Format(formatProvider, "{0} [{1}]", BrowseName, NodeId);
            }
        }
    }

    public class InstanceNode : Node
    {
        public NodeId ParentNodeId { get; set; }
        public NodeId TypeDefinitionId { get; set; }
        public NodeId ModellingRuleId { get; set; }
    }

    public class ObjectNode : InstanceNode
    {
        public ObjectNode()
        {
            NodeClass = NodeClass.Object;
        }

        public byte EventNotifier { get; set; }
    }

    public class VariableNode : InstanceNode
    {
        public VariableNode()
        {
            NodeClass = NodeClass.Variable;
            ValueRank = ValueRanks.Scalar;
            AccessLevel = AccessLevels.CurrentRead;
            UserAccessLevel = AccessLevels.CurrentRead;
        }

        public Variant Value { get; set; }
        public NodeId DataType { get; set; }
        public int ValueRank { get; set; }
        public UInt32Collection ArrayDimensions { get; set; }
        public byte AccessLevel { get; set; }
        public byte UserAccessLevel { get; set; }
        public double MinimumSamplingInterval { get; set; }
        public bool Historizing { get; set; }
    }

    public class MethodNode : InstanceNode
    {
        public MethodNode()
        {
            NodeClass = NodeClass.Method;
            Executable = true;
            UserExecutable = true;
        }

        public bool Executable { get; set; }
        public bool UserExecutable { get; set; }
    }

    public class TypeNode : Node
    {
        public ExpandedNodeId SuperTypeId { get; set; }
        public bool IsAbstract { get; set; }
    }

    public class ObjectTypeNode : TypeNode
    {
        public ObjectTypeNode()
        {
            NodeClass = NodeClass.ObjectType;
        }
    }

    public class VariableTypeNode : TypeNode
    {
        public VariableTypeNode()
        {
            NodeClass = NodeClass.VariableType;
            ValueRank = ValueRanks.Scalar;
        }

        public Variant Value { get; set; }
        public NodeId DataType { get; set; }
        public int ValueRank { get; set; }
        public UInt32Collection ArrayDimensions { get; set; }
    }

    public class ReferenceTypeNode : TypeNode
    {
        public ReferenceTypeNode()
        {
            NodeClass = NodeClass.ReferenceType;
        }

        public bool Symmetric { get; set; }
        public LocalizedText InverseName { get; set; }
    }

    public class DataTypeNode : TypeNode
    {
        public DataTypeNode()
        {
            NodeClass = NodeClass.DataType;
        }
    }

    public class ViewNode : Node
    {
        public ViewNode()
        {
            NodeClass = NodeClass.View;
        }

        public bool ContainsNoLoops { get; set; }
        public byte EventNotifier { get; set; }
    }

    public class ObjectAttributes
    {
        public LocalizedText DisplayName { get; set; }
        public LocalizedText Description { get; set; }
        public uint WriteMask { get; set; }
        public uint UserWriteMask { get; set; }
        public byte EventNotifier { get; set; }
    }
}
