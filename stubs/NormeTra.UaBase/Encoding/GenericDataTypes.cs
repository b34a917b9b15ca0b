// Stand-in for the OPC UA SDK (NormeTra.UaBase): generic (run-time defined) data types and the generic encodeable object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NormeTra.UaBase
{
    public enum GenericDataTypeClass
    {
        Simple = 0,
        SimpleType = Simple,
        ValueType = Simple,
        Enumeration = 1,
        Enum = Enumeration,
        Enumerate = Enumeration,
        Enumerated = Enumeration,
        Structure = 2,
        Structured = Structure,
        StructuredType = Structure,
        StructureWithOptionalFields = 3,
        Union = 4,
        UnionType = Union,
        OptionSet = 5,
        Opaque = 6,
        Array = 7,
        EncodeableType = 8
    }

    public class GenericDataType
    {
        protected GenericDataType(GenericDataTypeClass typeClass)
        {
            TypeClass = typeClass;
        }

        public GenericDataTypeClass TypeClass { get; protected set; }

        public XmlQualifiedName Name { get; set; }

        public ExpandedNodeId DataTypeId { get; set; }

        public override string ToString()
        {
            return Name != null ? Name.ToString() : TypeClass.ToString();
        }
    }

    public class GenericSimpleDataType : GenericDataType
    {
        public GenericSimpleDataType() : base(GenericDataTypeClass.Simple)
        {
        }

        public BuiltInType BuiltInType { get; set; }
    }

    public class GenericEnumeratedValue
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }

    public class GenericEnumeratedDataType : GenericDataType, IEnumerable<GenericEnumeratedValue>
    {
        private readonly List<GenericEnumeratedValue> m_values = new List<GenericEnumeratedValue>();

        public GenericEnumeratedDataType() : base(GenericDataTypeClass.Enumeration)
        {
        }

        public void Add(string name, int value)
        {
            m_values.Add(new GenericEnumeratedValue { Name = name, Value = value });
        }

        public bool TryGetValue(int value, out string name)
        {
            GenericEnumeratedValue entry = m_values.FirstOrDefault(v => v.Value == value);
            name = entry?.Name;
            return entry != null;
        }

        public IEnumerator<GenericEnumeratedValue> GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GenericStructureDataTypeField
    {
        public GenericStructureDataTypeField()
        {
            ValueRank = ValueRanks.Scalar;
        }

        public string Name { get; set; }

        public GenericDataType TypeDescription { get; set; }

        public int ValueRank { get; set; }

        public bool IsOptional { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class GenericStructureDataType : GenericDataType, IEnumerable<KeyValuePair<string, GenericStructureDataTypeField>>
    {
        private readonly List<GenericStructureDataTypeField> m_fields = new List<GenericStructureDataTypeField>();
        private readonly List<string> m_names = new List<string>();
        private readonly Dictionary<string, GenericStructureDataTypeField> m_byName = new Dictionary<string, GenericStructureDataTypeField>();

        public GenericStructureDataType() : base(GenericDataTypeClass.Structure)
        {
        }

        protected GenericStructureDataType(GenericDataTypeClass typeClass) : base(typeClass)
        {
        }

        public ExpandedNodeId BinaryEncodingNodeId { get; set; }

        public ExpandedNodeId XmlEncodingNodeId { get; set; }

        public int Count
        {
            get { return m_fields.Count; }
        }

        public IList<string> Fields
        {
            get { return m_names.AsReadOnly(); }
        }

        public GenericStructureDataTypeField this[int index]
        {
            get { return m_fields[index]; }
        }

        public GenericStructureDataTypeField this[string name]
        {
            get { return m_byName[name]; }
        }

        public int IndexOf(string name)
        {
            return m_names.IndexOf(name);
        }

        public virtual void Add(GenericStructureDataTypeField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException(nameof(field));
            }

            m_byName.Add(field.Name, field);
            m_fields.Add(field);
            m_names.Add(field.Name);
        }

        public bool TryGetValue(string name, out GenericStructureDataTypeField field)
        {
            return m_byName.TryGetValue(name, out field);
        }

        public IEnumerator<KeyValuePair<string, GenericStructureDataTypeField>> GetEnumerator()
        {
            return m_fields.Select(f => new KeyValuePair<string, GenericStructureDataTypeField>(f.Name, f)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GenericOptionalFieldListDataType : GenericStructureDataType
    {
        private readonly Dictionary<string, int> m_maskIndex = new Dictionary<string, int>();

        public GenericOptionalFieldListDataType() : base(GenericDataTypeClass.StructureWithOptionalFields)
        {
        }

        public string EncodingMaskField
        {
            get { return Count > 0 ? this[0].Name : null; }
        }

        public IDictionary<string, int> EncodingMaskIndex
        {
            get { return m_maskIndex; }
        }

        public override void Add(GenericStructureDataTypeField field)
        {
            base.Add(field);

            if (field.IsOptional)
            {
                m_maskIndex[field.Name] = m_maskIndex.Count;
            }
        }

        public bool IsFieldOptional(string name)
        {
            return m_maskIndex.ContainsKey(name);
        }

        public bool IsFieldEncoded(string name, long encodingMask)
        {
            if (!m_maskIndex.TryGetValue(name, out int bit))
            {
                return true;
            }

            return (encodingMask & (1L << bit)) != 0;
        }
    }

    public class GenericUnionDataType : GenericStructureDataType
    {
        private readonly Dictionary<string, uint> m_switchValues = new Dictionary<string, uint>();

        public GenericUnionDataType() : base(GenericDataTypeClass.Union)
        {
        }

        public string SwitchField
        {
            get { return Count > 0 ? this[0].Name : null; }
        }

        public void SetSwitchValue(string fieldName, uint switchValue)
        {
            m_switchValues[fieldName] = switchValue;
        }

        public override void Add(GenericStructureDataTypeField field)
        {
            base.Add(field);

            if (Count > 1 && !m_switchValues.ContainsKey(field.Name))
            {
                m_switchValues[field.Name] = (uint)(Count - 1);
            }
        }

        public bool TryGetSwitchField(uint switchValue, out string fieldName)
        {
            foreach (KeyValuePair<string, uint> entry in m_switchValues)
            {
                if (entry.Value == switchValue)
                {
                    fieldName = entry.Key;
                    return true;
                }
            }

            fieldName = null;
            return false;
        }

        public bool TryGetSwitchValue(string fieldName, out uint switchValue)
        {
            return m_switchValues.TryGetValue(fieldName, out switchValue);
        }
    }

    public class GenericEncodeableObject : IEncodeable, IFormattable
    {
        private readonly Variant[] m_values;

        public GenericEncodeableObject(GenericDataType dataType)
        {
            TypeDefinition = dataType as GenericStructureDataType;

            if (TypeDefinition == null)
            {
                throw new ArgumentException("Only structures and unions can be used to initialize the object.", nameof(dataType));
            }

            m_values = new Variant[TypeDefinition.Count];

            for (int ii = 0; ii < m_values.Length; ii++)
            {
                m_values[ii] = Variant.Null;
            }
        }

        public GenericStructureDataType TypeDefinition { get; }

        public ExpandedNodeId TypeId
        {
            get { return TypeDefinition.DataTypeId; }
        }

        public ExpandedNodeId BinaryEncodingId
        {
            get { return TypeDefinition.BinaryEncodingNodeId; }
        }

        public ExpandedNodeId XmlEncodingId
        {
            get { return TypeDefinition.XmlEncodingNodeId; }
        }

        public Variant this[int index]
        {
            get { return m_values[index]; }
            set { m_values[index] = value; }
        }

        public Variant this[string name]
        {
            get { return m_values[IndexOfField(name)]; }
            set { m_values[IndexOfField(name)] = value; }
        }

        public bool TryGetFieldValue(string name, out Variant value)
        {
            int index = TypeDefinition.IndexOf(name);

            if (index < 0)
            {
                value = Variant.Null;
                return false;
            }

            value = m_values[index];
            return true;
        }

        public static implicit operator Variant(GenericEncodeableObject value)
        {
            return new Variant(new ExtensionObject(value), new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.Scalar));
        }

        public void Encode(IEncoder encoder)
        {
            switch (TypeDefinition.TypeClass)
            {
                case GenericDataTypeClass.Union:
                {
                    var union = (GenericUnionDataType)TypeDefinition;
                    uint switchValue = m_values[0].IsNull ? 0 : Convert.ToUInt32(m_values[0].Value);
                    encoder.WriteUInt32(union.SwitchField, switchValue);

                    if (union.TryGetSwitchField(switchValue, out string fieldName))
                    {
                        int index = TypeDefinition.IndexOf(fieldName);
                        GenericFieldCoder.EncodeField(encoder, TypeDefinition[index], m_values[index]);
                    }

                    break;
                }

                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    var optional = (GenericOptionalFieldListDataType)TypeDefinition;
                    uint mask = m_values[0].IsNull ? 0 : Convert.ToUInt32(m_values[0].Value);
                    encoder.WriteUInt32(optional.EncodingMaskField, mask);

                    for (int ii = 1; ii < m_values.Length; ii++)
                    {
                        if (optional.IsFieldEncoded(TypeDefinition[ii].Name, mask))
                        {
                            GenericFieldCoder.EncodeField(encoder, TypeDefinition[ii], m_values[ii]);
                        }
                    }

                    break;
                }

                default:
                {
                    for (int ii = 0; ii < m_values.Length; ii++)
                    {
                        GenericFieldCoder.EncodeField(encoder, TypeDefinition[ii], m_values[ii]);
                    }

                    break;
                }
            }
        }

        public void Decode(IDecoder decoder)
        {
            for (int ii = 0; ii < m_values.Length; ii++)
            {
                m_values[ii] = Variant.Null;
            }

            switch (TypeDefinition.TypeClass)
            {
                case GenericDataTypeClass.Union:
                {
                    var union = (GenericUnionDataType)TypeDefinition;
                    uint switchValue = decoder.ReadUInt32(union.SwitchField);
                    m_values[0] = new Variant(switchValue);

                    if (union.TryGetSwitchField(switchValue, out string fieldName))
                    {
                        int index = TypeDefinition.IndexOf(fieldName);
                        m_values[index] = GenericFieldCoder.DecodeField(decoder, TypeDefinition[index]);
                    }

                    break;
                }

                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    var optional = (GenericOptionalFieldListDataType)TypeDefinition;
                    uint mask = decoder.ReadUInt32(optional.EncodingMaskField);
                    m_values[0] = new Variant(mask);

                    for (int ii = 1; ii < m_values.Length; ii++)
                    {
                        if (optional.IsFieldEncoded(TypeDefinition[ii].Name, mask))
                        {
                            m_values[ii] = GenericFieldCoder.DecodeField(decoder, TypeDefinition[ii]);
                        }
                    }

                    break;
                }

                default:
                {
                    for (int ii = 0; ii < m_values.Length; ii++)
                    {
                        m_values[ii] = GenericFieldCoder.DecodeField(decoder, TypeDefinition[ii]);
                    }

                    break;
                }
            }
        }

        public bool IsEqual(IEncodeable encodeable)
        {
            var other = encodeable as GenericEncodeableObject;

            if (other == null || other.m_values.Length != m_values.Length || !Equals(other.TypeDefinition.Name, TypeDefinition.Name))
            {
                return false;
            }

            for (int ii = 0; ii < m_values.Length; ii++)
            {
                if (!Utils.IsEqual(m_values[ii].Value, other.m_values[ii].Value))
                {
                    return false;
                }
            }

            return true;
        }

        public object Clone()
        {
            var clone = new GenericEncodeableObject(TypeDefinition);

            for (int ii = 0; ii < m_values.Length; ii++)
            {
                clone.m_values[ii] = (Variant)m_values[ii].Clone();
            }

            return clone;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            var parts = new List<string>();

            for (int ii = 0; ii < m_values.Length; ii++)
            {
                parts.Add(TypeDefinition[ii].Name + "=" + m_values[ii]);
            }

            return "{" + string.Join("|", parts) + "}";
        }

        private int IndexOfField(string name)
        {
            int index = TypeDefinition.IndexOf(name);

            if (index < 0)
            {
                throw new KeyNotFoundException(string.Format("The field {0} is unknown in type {1}!", name, TypeDefinition.Name));
            }

            return index;
        }
    }
}
