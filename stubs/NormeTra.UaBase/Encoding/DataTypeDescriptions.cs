// Stand-in for the OPC UA SDK (NormeTra.UaBase): data type definitions and descriptions of OPC 10000-3/-5 (StructureDefinition, EnumDefinition, *Description).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NormeTra.UaBase
{
    public enum StructureType
    {
        Structure = 0,
        StructureWithOptionalFields = 1,
        Union = 2
    }

    public class StructureField : IEncodeable
    {
        public StructureField()
        {
            ValueRank = ValueRanks.Scalar;
            ArrayDimensions = new UInt32Collection();
        }

        public string Name { get; set; }

        public LocalizedText Description { get; set; }

        public NodeId DataType { get; set; }

        public int ValueRank { get; set; }

        public UInt32Collection ArrayDimensions { get; set; }

        public uint MaxStringLength { get; set; }

        public bool IsOptional { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(101u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(14844u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(14800u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteString("Name", Name);
            encoder.WriteLocalizedText("Description", Description);
            encoder.WriteNodeId("DataType", DataType);
            encoder.WriteInt32("ValueRank", ValueRank);
            encoder.WriteUInt32Array("ArrayDimensions", ArrayDimensions);
            encoder.WriteUInt32("MaxStringLength", MaxStringLength);
            encoder.WriteBoolean("IsOptional", IsOptional);
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            Name = decoder.ReadString("Name");
            Description = decoder.ReadLocalizedText("Description");
            DataType = decoder.ReadNodeId("DataType");
            ValueRank = decoder.ReadInt32("ValueRank");
            ArrayDimensions = decoder.ReadUInt32Array("ArrayDimensions");
            MaxStringLength = decoder.ReadUInt32("MaxStringLength");
            IsOptional = decoder.ReadBoolean("IsOptional");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class StructureDefinitionDataType : IEncodeable
    {
        public StructureDefinitionDataType()
        {
            Fields = new StructureFieldCollection();
        }

        public NodeId DefaultEncodingId { get; set; }

        public NodeId BaseDataType { get; set; }

        public StructureType StructureType { get; set; }

        public StructureFieldCollection Fields { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(99u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(122u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(14798u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteNodeId("DefaultEncodingId", DefaultEncodingId);
            encoder.WriteNodeId("BaseDataType", BaseDataType);
            encoder.WriteEnumerated("StructureType", StructureType);
            encoder.WriteEncodeableArray("Fields", Fields?.ToArray(), typeof(StructureField));
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            DefaultEncodingId = decoder.ReadNodeId("DefaultEncodingId");
            BaseDataType = decoder.ReadNodeId("BaseDataType");
            StructureType = (StructureType)decoder.ReadEnumerated("StructureType", typeof(StructureType));
            Fields = (StructureFieldCollection)decoder.ReadEncodeableArray("Fields", typeof(StructureField));
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class EnumField : IEncodeable
    {
        public EnumField()
        {
        }

        public long Value { get; set; }

        public LocalizedText DisplayName { get; set; }

        public LocalizedText Description { get; set; }

        public string Name { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(102u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(14845u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(14801u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteInt64("Value", Value);
            encoder.WriteLocalizedText("DisplayName", DisplayName);
            encoder.WriteLocalizedText("Description", Description);
            encoder.WriteString("Name", Name);
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            Value = decoder.ReadInt64("Value");
            DisplayName = decoder.ReadLocalizedText("DisplayName");
            Description = decoder.ReadLocalizedText("Description");
            Name = decoder.ReadString("Name");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class EnumDefinitionDataType : IEncodeable
    {
        public EnumDefinitionDataType()
        {
            Fields = new EnumFieldCollection();
        }

        public EnumFieldCollection Fields { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(100u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(123u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(14799u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteEncodeableArray("Fields", Fields?.ToArray(), typeof(EnumField));
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            Fields = (EnumFieldCollection)decoder.ReadEncodeableArray("Fields", typeof(EnumField));
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class StructureDescription : IEncodeable
    {
        public StructureDescription()
        {
            StructureDefinition = new StructureDefinitionDataType();
        }

        public NodeId DataTypeId { get; set; }

        public QualifiedName Name { get; set; }

        public StructureDefinitionDataType StructureDefinition { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(15487u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(126u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(15589u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteNodeId("DataTypeId", DataTypeId);
            encoder.WriteQualifiedName("Name", Name);
            encoder.WriteEncodeable("StructureDefinition", StructureDefinition, typeof(StructureDefinitionDataType));
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            DataTypeId = decoder.ReadNodeId("DataTypeId");
            Name = decoder.ReadQualifiedName("Name");
            StructureDefinition = (StructureDefinitionDataType)decoder.ReadEncodeable("StructureDefinition", typeof(StructureDefinitionDataType));
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class EnumDescription : IEncodeable
    {
        public EnumDescription()
        {
            EnumDefinition = new EnumDefinitionDataType();
        }

        public NodeId DataTypeId { get; set; }

        public QualifiedName Name { get; set; }

        public EnumDefinitionDataType EnumDefinition { get; set; }

        public byte BuiltInType { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(15488u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(127u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(15590u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteNodeId("DataTypeId", DataTypeId);
            encoder.WriteQualifiedName("Name", Name);
            encoder.WriteEncodeable("EnumDefinition", EnumDefinition, typeof(EnumDefinitionDataType));
            encoder.WriteByte("BuiltInType", BuiltInType);
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            DataTypeId = decoder.ReadNodeId("DataTypeId");
            Name = decoder.ReadQualifiedName("Name");
            EnumDefinition = (EnumDefinitionDataType)decoder.ReadEncodeable("EnumDefinition", typeof(EnumDefinitionDataType));
            BuiltInType = decoder.ReadByte("BuiltInType");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class SimpleTypeDescription : IEncodeable
    {
        public SimpleTypeDescription()
        {
        }

        public NodeId DataTypeId { get; set; }

        public QualifiedName Name { get; set; }

        public NodeId BaseDataType { get; set; }

        public byte BuiltInType { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(15005u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(15421u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(15529u, (ushort)0); }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(EncodeableCopier.TypesNamespace);
            encoder.WriteNodeId("DataTypeId", DataTypeId);
            encoder.WriteQualifiedName("Name", Name);
            encoder.WriteNodeId("BaseDataType", BaseDataType);
            encoder.WriteByte("BuiltInType", BuiltInType);
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(EncodeableCopier.TypesNamespace);
            DataTypeId = decoder.ReadNodeId("DataTypeId");
            Name = decoder.ReadQualifiedName("Name");
            BaseDataType = decoder.ReadNodeId("BaseDataType");
            BuiltInType = decoder.ReadByte("BuiltInType");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return EncodeableHelper.IsEqual(this, encodeable);
        }

        public virtual object Clone()
        {
            return EncodeableHelper.Clone(MemberwiseClone());
        }
    }

    public class StructureFieldCollection : CloneableList<StructureField>
    {
        public StructureFieldCollection() {}

        public StructureFieldCollection(IEnumerable<StructureField> values) : base(values) {}

        public static implicit operator StructureFieldCollection(StructureField[] values)
        {
            return values != null ? new StructureFieldCollection(values) : new StructureFieldCollection();
        }
    }

    public class EnumFieldCollection : CloneableList<EnumField>
    {
        public EnumFieldCollection() {}

        public EnumFieldCollection(IEnumerable<EnumField> values) : base(values) {}

        public static implicit operator EnumFieldCollection(EnumField[] values)
        {
            return values != null ? new EnumFieldCollection(values) : new EnumFieldCollection();
        }
    }

    public class StructureDescriptionCollection : CloneableList<StructureDescription>
    {
        public StructureDescriptionCollection() {}

        public StructureDescriptionCollection(IEnumerable<StructureDescription> values) : base(values) {}

        public static implicit operator StructureDescriptionCollection(StructureDescription[] values)
        {
            return values != null ? new StructureDescriptionCollection(values) : new StructureDescriptionCollection();
        }
    }

    public class EnumDescriptionCollection : CloneableList<EnumDescription>
    {
        public EnumDescriptionCollection() {}

        public EnumDescriptionCollection(IEnumerable<EnumDescription> values) : base(values) {}

        public static implicit operator EnumDescriptionCollection(EnumDescription[] values)
        {
            return values != null ? new EnumDescriptionCollection(values) : new EnumDescriptionCollection();
        }
    }

    public class SimpleTypeDescriptionCollection : CloneableList<SimpleTypeDescription>
    {
        public SimpleTypeDescriptionCollection() {}

        public SimpleTypeDescriptionCollection(IEnumerable<SimpleTypeDescription> values) : base(values) {}

        public static implicit operator SimpleTypeDescriptionCollection(SimpleTypeDescription[] values)
        {
            return values != null ? new SimpleTypeDescriptionCollection(values) : new SimpleTypeDescriptionCollection();
        }
    }

    internal static class EncodeableCopier
    {
        public const string TypesNamespace = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    }
}
