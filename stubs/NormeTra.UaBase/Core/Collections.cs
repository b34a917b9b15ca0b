// Stand-in for the OPC UA SDK (NormeTra.UaBase): collections of built-in types and of KeyValuePair (List<T> with array conversions and a deep Clone).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    [CollectionDataContract(Name = "ListOfQualifiedName", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "QualifiedName")]
    public class QualifiedNameCollection : List<QualifiedName>, ICloneable
    {
        public QualifiedNameCollection() {}

        public QualifiedNameCollection(IEnumerable<QualifiedName> values) : base(values) {}

        public QualifiedNameCollection(int capacity) : base(capacity) {}

        public static implicit operator QualifiedNameCollection(QualifiedName[] values)
        {
            return values != null ? new QualifiedNameCollection(values) : new QualifiedNameCollection();
        }

        public static explicit operator QualifiedName[](QualifiedNameCollection values)
        {
            return values != null ? values.ToArray() : new QualifiedName[0];
        }

        public object Clone()
        {
            return new QualifiedNameCollection(ConvertAll(value => (QualifiedName)TypeUtils.Clone(value)));
        }
    }

    [CollectionDataContract(Name = "ListOfStatusCode", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "StatusCode")]
    public class StatusCodeCollection : List<StatusCode>, ICloneable
    {
        public StatusCodeCollection() {}

        public StatusCodeCollection(IEnumerable<StatusCode> values) : base(values) {}

        public StatusCodeCollection(int capacity) : base(capacity) {}

        public static implicit operator StatusCodeCollection(StatusCode[] values)
        {
            return values != null ? new StatusCodeCollection(values) : new StatusCodeCollection();
        }

        public static explicit operator StatusCode[](StatusCodeCollection values)
        {
            return values != null ? values.ToArray() : new StatusCode[0];
        }

        public object Clone()
        {
            return new StatusCodeCollection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfString", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "String")]
    public class StringCollection : List<string>, ICloneable
    {
        public StringCollection() {}

        public StringCollection(IEnumerable<string> values) : base(values) {}

        public StringCollection(int capacity) : base(capacity) {}

        public static implicit operator StringCollection(string[] values)
        {
            return values != null ? new StringCollection(values) : new StringCollection();
        }

        public static explicit operator string[](StringCollection values)
        {
            return values != null ? values.ToArray() : new string[0];
        }

        public object Clone()
        {
            return new StringCollection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfUInt32", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt32")]
    public class UInt32Collection : List<uint>, ICloneable
    {
        public UInt32Collection() {}

        public UInt32Collection(IEnumerable<uint> values) : base(values) {}

        public UInt32Collection(int capacity) : base(capacity) {}

        public static implicit operator UInt32Collection(uint[] values)
        {
            return values != null ? new UInt32Collection(values) : new UInt32Collection();
        }

        public static explicit operator uint[](UInt32Collection values)
        {
            return values != null ? values.ToArray() : new uint[0];
        }

        public object Clone()
        {
            return new UInt32Collection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfNodeId", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "NodeId")]
    public class NodeIdCollection : List<NodeId>, ICloneable
    {
        public NodeIdCollection() {}

        public NodeIdCollection(IEnumerable<NodeId> values) : base(values) {}

        public NodeIdCollection(int capacity) : base(capacity) {}

        public static implicit operator NodeIdCollection(NodeId[] values)
        {
            return values != null ? new NodeIdCollection(values) : new NodeIdCollection();
        }

        public static explicit operator NodeId[](NodeIdCollection values)
        {
            return values != null ? values.ToArray() : new NodeId[0];
        }

        public object Clone()
        {
            return new NodeIdCollection(ConvertAll(value => (NodeId)TypeUtils.Clone(value)));
        }
    }

    [CollectionDataContract(Name = "ListOfDouble", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "Double")]
    public class DoubleCollection : List<double>, ICloneable
    {
        public DoubleCollection() {}

        public DoubleCollection(IEnumerable<double> values) : base(values) {}

        public DoubleCollection(int capacity) : base(capacity) {}

        public static implicit operator DoubleCollection(double[] values)
        {
            return values != null ? new DoubleCollection(values) : new DoubleCollection();
        }

        public static explicit operator double[](DoubleCollection values)
        {
            return values != null ? values.ToArray() : new double[0];
        }

        public object Clone()
        {
            return new DoubleCollection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfKeyValuePair", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "KeyValuePair")]
    public class KeyValuePairCollection : List<KeyValuePair>, ICloneable
    {
        public KeyValuePairCollection() {}

        public KeyValuePairCollection(IEnumerable<KeyValuePair> values) : base(values) {}

        public KeyValuePairCollection(int capacity) : base(capacity) {}

        public static implicit operator KeyValuePairCollection(KeyValuePair[] values)
        {
            return values != null ? new KeyValuePairCollection(values) : new KeyValuePairCollection();
        }

        public static explicit operator KeyValuePair[](KeyValuePairCollection values)
        {
            return values != null ? values.ToArray() : new KeyValuePair[0];
        }

        public object Clone()
        {
            return new KeyValuePairCollection(ConvertAll(value => (KeyValuePair)TypeUtils.Clone(value)));
        }
    }
}
