// Stand-in for the OPC UA SDK (NormeTra.UaBase): collections of built-in types and of KeyValuePair (List<T> with array conversions and a deep Clone).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    /// The base of the typed lists: Clone copies the list and clones each item.
    public abstract class CloneableList<T> : List<T>, ICloneable
    {
        protected CloneableList() {}

        protected CloneableList(IEnumerable<T> values) : base(values) {}

        public object Clone()
        {
            CloneableList<T> copy = (CloneableList<T>)Activator.CreateInstance(GetType());
            copy.AddRange(ConvertAll(value => (T)TypeUtils.Clone(value)));
            return copy;
        }
    }

    [CollectionDataContract(Name = "ListOfQualifiedName", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "QualifiedName")]
    public class QualifiedNameCollection : CloneableList<QualifiedName>
    {
        public QualifiedNameCollection() {}

        public QualifiedNameCollection(IEnumerable<QualifiedName> values) : base(values) {}

        public static implicit operator QualifiedNameCollection(QualifiedName[] values)
        {
            return values != null ? new QualifiedNameCollection(values) : new QualifiedNameCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfStatusCode", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "StatusCode")]
    public class StatusCodeCollection : CloneableList<StatusCode>
    {
        public StatusCodeCollection() {}

        public StatusCodeCollection(IEnumerable<StatusCode> values) : base(values) {}

        public static implicit operator StatusCodeCollection(StatusCode[] values)
        {
            return values != null ? new StatusCodeCollection(values) : new StatusCodeCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfString", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "String")]
    public class StringCollection : CloneableList<string>
    {
        public StringCollection() {}

        public StringCollection(IEnumerable<string> values) : base(values) {}

        public static implicit operator StringCollection(string[] values)
        {
            return values != null ? new StringCollection(values) : new StringCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfUInt32", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt32")]
    public class UInt32Collection : CloneableList<uint>
    {
        public UInt32Collection() {}

        public UInt32Collection(IEnumerable<uint> values) : base(values) {}

        public static implicit operator UInt32Collection(uint[] values)
        {
            return values != null ? new UInt32Collection(values) : new UInt32Collection();
        }
    }

    [CollectionDataContract(Name = "ListOfNodeId", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "NodeId")]
    public class NodeIdCollection : CloneableList<NodeId>
    {
        public NodeIdCollection() {}

        public NodeIdCollection(IEnumerable<NodeId> values) : base(values) {}

        public static implicit operator NodeIdCollection(NodeId[] values)
        {
            return values != null ? new NodeIdCollection(values) : new NodeIdCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfDouble", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "Double")]
    public class DoubleCollection : CloneableList<double>
    {
        public DoubleCollection() {}

        public DoubleCollection(IEnumerable<double> values) : base(values) {}

        public static implicit operator DoubleCollection(double[] values)
        {
            return values != null ? new DoubleCollection(values) : new DoubleCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfKeyValuePair", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "KeyValuePair")]
    public class KeyValuePairCollection : CloneableList<KeyValuePair>
    {
        public KeyValuePairCollection() {}

        public KeyValuePairCollection(IEnumerable<KeyValuePair> values) : base(values) {}

        public static implicit operator KeyValuePairCollection(KeyValuePair[] values)
        {
            return values != null ? new KeyValuePairCollection(values) : new KeyValuePairCollection();
        }
    }
}
