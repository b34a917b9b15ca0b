// Stand-in for the OPC UA SDK (NormeTra.UaBase): collections of built-in types that the decoders return.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    [CollectionDataContract(Name = "ListOfUInt16", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt16")]
    public class UInt16Collection : CloneableList<ushort>
    {
        public UInt16Collection() {}

        public UInt16Collection(IEnumerable<ushort> values) : base(values) {}

        public static implicit operator UInt16Collection(ushort[] values)
        {
            return values != null ? new UInt16Collection(values) : new UInt16Collection();
        }
    }

    [CollectionDataContract(Name = "ListOfUInt64", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "UInt64")]
    public class UInt64Collection : CloneableList<ulong>
    {
        public UInt64Collection() {}

        public UInt64Collection(IEnumerable<ulong> values) : base(values) {}

        public static implicit operator UInt64Collection(ulong[] values)
        {
            return values != null ? new UInt64Collection(values) : new UInt64Collection();
        }
    }

    [CollectionDataContract(Name = "ListOfGuid", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "Guid")]
    public class UuidCollection : CloneableList<Uuid>
    {
        public UuidCollection() {}

        public UuidCollection(IEnumerable<Uuid> values) : base(values) {}

        public static implicit operator UuidCollection(Uuid[] values)
        {
            return values != null ? new UuidCollection(values) : new UuidCollection();
        }
    }

    [CollectionDataContract(Name = "ListOfLocalizedText", Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName = "LocalizedText")]
    public class LocalizedTextCollection : CloneableList<LocalizedText>
    {
        public LocalizedTextCollection() {}

        public LocalizedTextCollection(IEnumerable<LocalizedText> values) : base(values) {}

        public static implicit operator LocalizedTextCollection(LocalizedText[] values)
        {
            return values != null ? new LocalizedTextCollection(values) : new LocalizedTextCollection();
        }
    }
}
