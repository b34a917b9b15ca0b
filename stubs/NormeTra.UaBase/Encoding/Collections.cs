// Stand-in for the OPC UA SDK (NormeTra.UaBase): collections of built-in types that the decoders return.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    [CollectionDataContract(Name = "ListOfUInt16", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt16")]
    public class UInt16Collection : List<ushort>, ICloneable
    {
        public UInt16Collection() {}

        public UInt16Collection(IEnumerable<ushort> values) : base(values) {}

        public UInt16Collection(int capacity) : base(capacity) {}

        public static implicit operator UInt16Collection(ushort[] values)
        {
            return values != null ? new UInt16Collection(values) : new UInt16Collection();
        }

        public static explicit operator ushort[](UInt16Collection values)
        {
            return values != null ? values.ToArray() : new ushort[0];
        }

        public object Clone()
        {
            return new UInt16Collection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfUInt64", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt64")]
    public class UInt64Collection : List<ulong>, ICloneable
    {
        public UInt64Collection() {}

        public UInt64Collection(IEnumerable<ulong> values) : base(values) {}

        public UInt64Collection(int capacity) : base(capacity) {}

        public static implicit operator UInt64Collection(ulong[] values)
        {
            return values != null ? new UInt64Collection(values) : new UInt64Collection();
        }

        public static explicit operator ulong[](UInt64Collection values)
        {
            return values != null ? values.ToArray() : new ulong[0];
        }

        public object Clone()
        {
            return new UInt64Collection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfGuid", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "Guid")]
    public class UuidCollection : List<Uuid>, ICloneable
    {
        public UuidCollection() {}

        public UuidCollection(IEnumerable<Uuid> values) : base(values) {}

        public UuidCollection(int capacity) : base(capacity) {}

        public static implicit operator UuidCollection(Uuid[] values)
        {
            return values != null ? new UuidCollection(values) : new UuidCollection();
        }

        public static explicit operator Uuid[](UuidCollection values)
        {
            return values != null ? values.ToArray() : new Uuid[0];
        }

        public object Clone()
        {
            return new UuidCollection(this);
        }
    }

    [CollectionDataContract(Name = "ListOfLocalizedText", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "LocalizedText")]
    public class LocalizedTextCollection : List<LocalizedText>, ICloneable
    {
        public LocalizedTextCollection() {}

        public LocalizedTextCollection(IEnumerable<LocalizedText> values) : base(values) {}

        public LocalizedTextCollection(int capacity) : base(capacity) {}

        public static implicit operator LocalizedTextCollection(LocalizedText[] values)
        {
            return values != null ? new LocalizedTextCollection(values) : new LocalizedTextCollection();
        }

        public static explicit operator LocalizedText[](LocalizedTextCollection values)
        {
            return values != null ? values.ToArray() : new LocalizedText[0];
        }

        public object Clone()
        {
            var clone = new LocalizedTextCollection(Count);
            foreach (LocalizedText value in this)
            {
                clone.Add((LocalizedText)value?.Clone());
            }

            return clone;
        }
    }
}
