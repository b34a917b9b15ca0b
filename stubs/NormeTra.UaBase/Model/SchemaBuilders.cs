// Stand-in for the OPC UA SDK (NormeTra.UaBase): builders between generic data types and type dictionaries (OPC Binary, XML Schema).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using NormeTra.OpcBinary;

namespace NormeTra.UaBase
{
    internal static class SchemaTypeNames
    {
        public const string OpcUa = "http://opcfoundation.org/UA/";
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
        public const string XmlSchema = "http://www.w3.org/2001/XMLSchema";

        private static readonly BuiltInType[] s_binaryTypes =
        {
            BuiltInType.Boolean, BuiltInType.SByte, BuiltInType.Byte, BuiltInType.Int16, BuiltInType.UInt16, BuiltInType.Int32,
            BuiltInType.UInt32, BuiltInType.Int64, BuiltInType.UInt64, BuiltInType.Float, BuiltInType.Double, BuiltInType.String,
            BuiltInType.DateTime, BuiltInType.Guid, BuiltInType.ByteString, BuiltInType.XmlElement, BuiltInType.NodeId,
            BuiltInType.ExpandedNodeId, BuiltInType.StatusCode, BuiltInType.QualifiedName, BuiltInType.LocalizedText,
            BuiltInType.ExtensionObject, BuiltInType.DataValue, BuiltInType.Variant, BuiltInType.DiagnosticInfo
        };

        private static readonly Dictionary<string, BuiltInType> s_xsdTypes = new Dictionary<string, BuiltInType>
        {
            { "boolean", BuiltInType.Boolean }, { "byte", BuiltInType.SByte }, { "unsignedByte", BuiltInType.Byte },
            { "short", BuiltInType.Int16 }, { "unsignedShort", BuiltInType.UInt16 }, { "int", BuiltInType.Int32 },
            { "unsignedInt", BuiltInType.UInt32 }, { "long", BuiltInType.Int64 }, { "unsignedLong", BuiltInType.UInt64 },
            { "float", BuiltInType.Float }, { "double", BuiltInType.Double }, { "string", BuiltInType.String },
            { "dateTime", BuiltInType.DateTime }, { "base64Binary", BuiltInType.ByteString }
        };

        // Built-in types carry the opc: prefix up to ByteString (CharArray is a String) and the ua: prefix from XmlElement on.
        public static bool TryGetBinaryBuiltInType(XmlQualifiedName name, out BuiltInType builtInType)
        {
            builtInType = BuiltInType.Null;
            if (name.Namespace == BinarySchemaNamespaces.OpcBinary && name.Name == "CharArray")
            {
                builtInType = BuiltInType.String;
                return true;
            }
            if (name.Namespace != BinarySchemaNamespaces.OpcBinary && name.Namespace != OpcUa)
            {
                return false;
            }
            foreach (BuiltInType candidate in s_binaryTypes)
            {
                if (candidate.ToString() == name.Name)
                {
                    builtInType = candidate;
                    return true;
                }
            }
            return false;
        }

        public static XmlQualifiedName GetBinaryTypeName(BuiltInType builtInType)
        {
            bool opc = builtInType <= BuiltInType.ByteString;
            return new XmlQualifiedName(builtInType.ToString(), opc ? BinarySchemaNamespaces.OpcBinary : OpcUa);
        }

        public static bool TryGetXmlBuiltInType(XmlQualifiedName name, out BuiltInType builtInType)
        {
            if (name.Namespace == XmlSchema)
            {
                return s_xsdTypes.TryGetValue(name.Name, out builtInType);
            }
            if (name.Namespace == OpcUaXsd)
            {
                return Enum.TryParse(name.Name, out builtInType) && s_binaryTypes.Contains(builtInType);
            }
            builtInType = BuiltInType.Null;
            return false;
        }

        public static XmlQualifiedName GetXmlTypeName(BuiltInType builtInType)
        {
            foreach (KeyValuePair<string, BuiltInType> entry in s_xsdTypes)
            {
                if (entry.Value == builtInType)
                {
                    return new XmlQualifiedName(entry.Key, XmlSchema);
                }
            }
            return new XmlQualifiedName(builtInType.ToString(), OpcUaXsd);
        }

        public static GenericSimpleDataType NewSimpleType(BuiltInType builtInType, XmlQualifiedName name)
        {
            return new GenericSimpleDataType { BuiltInType = builtInType, Name = name, DataTypeId = new NodeId((uint)builtInType, 0) };
        }
    }

    // Builds generic data types from OPC Binary type dictionaries; types of other dictionaries end up in UnknownTypes.
    public class BinarySchemaBuilder
    {
        private readonly Dictionary<XmlQualifiedName, TypeDescription> m_types = new Dictionary<XmlQualifiedName, TypeDescription>();
        private readonly Dictionary<XmlQualifiedName, GenericDataType> m_built = new Dictionary<XmlQualifiedName, GenericDataType>();

        public BinarySchemaBuilder()
        {
            UnknownTypes = new HashSet<XmlQualifiedName>();
        }

        public BinarySchemaBuilder(TypeDictionary dictionary) : this()
        {
            SetDictionary(dictionary);
        }

        public HashSet<XmlQualifiedName> UnknownTypes { get; private set; }

        public HashSet<XmlQualifiedName> SetDictionary(TypeDictionary dictionary)
        {
            m_types.Clear();
            m_built.Clear();
            UnknownTypes.Clear();
            return AddDictionary(dictionary);
        }

        // Returns the referenced types that none of the loaded dictionaries defines.
        public HashSet<XmlQualifiedName> AddDictionary(TypeDictionary dictionary)
        {
            foreach (TypeDescription description in dictionary.Items ?? new TypeDescription[0])
            {
                m_types[new XmlQualifiedName(description.Name, dictionary.TargetNamespace)] = description;
            }
            HashSet<XmlQualifiedName> unknown = new HashSet<XmlQualifiedName>();
            foreach (StructuredType structure in m_types.Values.OfType<StructuredType>())
            {
                IEnumerable<XmlQualifiedName> names = (structure.Field ?? new FieldType[0]).Select(field => field.TypeName);
                if (structure.BaseType != null)
                {
                    names = names.Concat(new[] { structure.BaseType });
                }
                foreach (XmlQualifiedName name in names)
                {
                    if (name != null && !name.IsEmpty && !m_types.ContainsKey(name) && !IsStandard(name))
                    {
                        unknown.Add(name);
                    }
                }
            }
            UnknownTypes.RemoveWhere(name => m_types.ContainsKey(name));
            UnknownTypes.UnionWith(unknown);
            return unknown;
        }

        public GenericDataType NewTypeFromDictionary(XmlQualifiedName typeName)
        {
            if (m_built.TryGetValue(typeName, out GenericDataType built))
            {
                return built;
            }
            if (SchemaTypeNames.TryGetBinaryBuiltInType(typeName, out BuiltInType builtInType))
            {
                return SchemaTypeNames.NewSimpleType(builtInType, typeName);
            }
            if (!m_types.TryGetValue(typeName, out TypeDescription description))
            {
                UnknownTypes.Add(typeName);
                return null;
            }
            switch (description)
            {
                case EnumeratedType enumerated:
                {
                    GenericEnumeratedDataType result = new GenericEnumeratedDataType { Name = typeName };
                    foreach (EnumeratedValue value in enumerated.EnumeratedValue ?? new EnumeratedValue[0])
                    {
                        result.Add(value.Name, value.Value);
                    }
                    m_built[typeName] = result;
                    return result;
                }
                case StructuredType structure:
                    return NewStructure(typeName, structure);
                case OpaqueType _:
                    return SchemaTypeNames.NewSimpleType(BuiltInType.ByteString, typeName);
            }
            return null;
        }

        private static bool IsStandard(XmlQualifiedName name)
        {
            return name.Namespace == BinarySchemaNamespaces.OpcBinary || SchemaTypeNames.TryGetBinaryBuiltInType(name, out _)
                || name.Namespace == SchemaTypeNames.OpcUa && name.Name == "Union";
        }

        private GenericDataType NewStructure(XmlQualifiedName typeName, StructuredType structure)
        {
            FieldType[] fields = structure.Field ?? new FieldType[0];
            HashSet<string> lengthFields = new HashSet<string>(fields.Where(f => f.LengthField != null).Select(f => f.LengthField));
            HashSet<string> bitFields = new HashSet<string>(fields.Where(f => f.TypeName?.Name == "Bit").Select(f => f.Name));
            bool isUnion = fields.Any(f => f.SwitchValueSpecified);
            bool hasOptionalFields = bitFields.Count > 0;

            GenericStructureDataType result = isUnion ? new GenericUnionDataType() : hasOptionalFields ? new GenericOptionalFieldListDataType() : new GenericStructureDataType();
            result.Name = typeName;
            m_built[typeName] = result;

            if (hasOptionalFields)
            {
                result.Add(new GenericStructureDataTypeField { Name = "EncodingMask", TypeDescription = SchemaTypeNames.NewSimpleType(BuiltInType.UInt32, null), ValueRank = ValueRanks.Scalar });
            }
            if (!isUnion && structure.BaseType != null && !structure.BaseType.IsEmpty && !IsStandard(structure.BaseType))
            {
                if (NewTypeFromDictionary(structure.BaseType) is GenericStructureDataType baseType)
                {
                    foreach (KeyValuePair<string, GenericStructureDataTypeField> field in baseType)
                    {
                        result.Add(field.Value);
                    }
                }
            }
            foreach (FieldType field in fields)
            {
                if (lengthFields.Contains(field.Name) || bitFields.Contains(field.Name))
                {
                    continue;
                }
                GenericDataType fieldType = NewTypeFromDictionary(field.TypeName);
                if (fieldType == null)
                {
                    continue;
                }
                bool isSwitch = isUnion && field.SwitchField == null && result.Count == 0;
                result.Add(new GenericStructureDataTypeField
                {
                    Name = field.Name,
                    TypeDescription = fieldType,
                    ValueRank = field.LengthField != null ? ValueRanks.OneDimension : ValueRanks.Scalar,
                    IsOptional = hasOptionalFields && field.SwitchField != null && bitFields.Contains(field.SwitchField)
                });
                if (isUnion && !isSwitch && field.SwitchValueSpecified)
                {
                    ((GenericUnionDataType)result).SetSwitchValue(field.Name, field.SwitchValue);
                }
            }
            return result;
        }
    }

    // Builds generic data types from the XML schema of a type dictionary (complex types with a sequence, enumerated simple types).
    public class XmlSchemaBuilder
    {
        private readonly Dictionary<XmlQualifiedName, XmlSchemaObject> m_types = new Dictionary<XmlQualifiedName, XmlSchemaObject>();
        private readonly Dictionary<XmlQualifiedName, GenericDataType> m_built = new Dictionary<XmlQualifiedName, GenericDataType>();

        public XmlSchemaBuilder()
        {
        }

        public XmlSchemaBuilder(XmlSchema schema)
        {
            SetDictionary(schema);
        }

        public HashSet<XmlQualifiedName> SetDictionary(XmlSchema schema)
        {
            m_types.Clear();
            m_built.Clear();
            return AddDictionary(schema);
        }

        public HashSet<XmlQualifiedName> AddDictionary(XmlSchema schema)
        {
            foreach (XmlSchemaObject item in schema.Items)
            {
                string name = (item as XmlSchemaType)?.Name;
                if (name != null)
                {
                    m_types[new XmlQualifiedName(name, schema.TargetNamespace)] = item;
                }
            }
            HashSet<XmlQualifiedName> unknown = new HashSet<XmlQualifiedName>();
            foreach (XmlSchemaElement element in m_types.Values.OfType<XmlSchemaComplexType>().SelectMany(GetElements))
            {
                XmlQualifiedName name = element.SchemaTypeName;
                if (!name.IsEmpty && !m_types.ContainsKey(name) && !SchemaTypeNames.TryGetXmlBuiltInType(StripList(name), out _) && !m_types.ContainsKey(StripList(name)))
                {
                    unknown.Add(name);
                }
            }
            return unknown;
        }

        public GenericDataType NewTypeFromDictionary(XmlQualifiedName typeName)
        {
            if (m_built.TryGetValue(typeName, out GenericDataType built))
            {
                return built;
            }
            if (SchemaTypeNames.TryGetXmlBuiltInType(typeName, out BuiltInType builtInType))
            {
                return SchemaTypeNames.NewSimpleType(builtInType, typeName);
            }
            if (!m_types.TryGetValue(typeName, out XmlSchemaObject item))
            {
                return null;
            }
            if (item is XmlSchemaSimpleType simpleType && simpleType.Content is XmlSchemaSimpleTypeRestriction restriction)
            {
                GenericEnumeratedDataType enumerated = new GenericEnumeratedDataType { Name = typeName };
                foreach (XmlSchemaEnumerationFacet facet in restriction.Facets.OfType<XmlSchemaEnumerationFacet>())
                {
                    int separator = facet.Value.LastIndexOf('_');
                    enumerated.Add(facet.Value.Substring(0, separator), Int32.Parse(facet.Value.Substring(separator + 1)));
                }
                m_built[typeName] = enumerated;
                return enumerated;
            }
            if (!(item is XmlSchemaComplexType complexType))
            {
                return null;
            }
            GenericStructureDataType structure = new GenericStructureDataType { Name = typeName };
            m_built[typeName] = structure;
            foreach (XmlSchemaElement element in GetElements(complexType))
            {
                XmlQualifiedName elementType = element.SchemaTypeName;
                bool isList = !m_types.ContainsKey(elementType) && elementType.Name.StartsWith("ListOf", StringComparison.Ordinal);
                GenericDataType fieldType = NewTypeFromDictionary(isList ? StripList(elementType) : elementType);
                if (fieldType != null)
                {
                    structure.Add(new GenericStructureDataTypeField { Name = element.Name, TypeDescription = fieldType, ValueRank = isList ? ValueRanks.OneDimension : ValueRanks.Scalar });
                }
            }
            return structure;
        }

        private static XmlQualifiedName StripList(XmlQualifiedName name)
        {
            return name.Name.StartsWith("ListOf", StringComparison.Ordinal) ? new XmlQualifiedName(name.Name.Substring(6), name.Namespace) : name;
        }

        private static IEnumerable<XmlSchemaElement> GetElements(XmlSchemaComplexType complexType)
        {
            return (complexType.Particle as XmlSchemaSequence)?.Items.OfType<XmlSchemaElement>() ?? Enumerable.Empty<XmlSchemaElement>();
        }
    }

    public class CreateTypeDictionarySettings
    {
        public QualifiedName BrowseName { get; set; }
        public string NamespaceUriForSchema { get; set; }
        public string NamespaceUriForNodes { get; set; }
        public NodeId BinaryDictionaryNodeId { get; set; }
        public NodeId XmlDictionaryNodeId { get; set; }
    }

    // Holds the generic data types a node manager registers and writes them out as an OPC Binary and an XML Schema dictionary.
    public class SchemaBuilder
    {
        private readonly Dictionary<string, GenericDataType> m_types = new Dictionary<string, GenericDataType>();
        private readonly BinaryDictionaryWriter m_binary = new BinaryDictionaryWriter();
        private readonly XmlDictionaryWriter m_xml = new XmlDictionaryWriter();

        public SchemaBuilder(CreateTypeDictionarySettings settings)
        {
            Settings = settings;
            AutoGeneratedIdType = IdType.String;
        }

        public CreateTypeDictionarySettings Settings { get; private set; }
        public string NamespaceUriForSchema => Settings.NamespaceUriForSchema;
        public string NamespaceUriForNodes => Settings.NamespaceUriForNodes;
        public IdType AutoGeneratedIdType { get; set; }

        public bool TypeExists(string typeName)
        {
            lock (m_types)
            {
                return m_types.ContainsKey(typeName);
            }
        }

        public void AddType(GenericDataType type)
        {
            lock (m_types)
            {
                m_types[type.Name.Name] = type;
                m_binary.Add(type, NamespaceUriForSchema);
                m_xml.Add(type, NamespaceUriForSchema);
            }
        }

        public byte[] GetBinarySchema()
        {
            lock (m_types)
            {
                return m_binary.Write(NamespaceUriForSchema);
            }
        }

        public byte[] GetXmlSchema()
        {
            lock (m_types)
            {
                return m_xml.Write(NamespaceUriForSchema);
            }
        }

        private class BinaryDictionaryWriter
        {
            private readonly Dictionary<XmlQualifiedName, TypeDescription> m_types = new Dictionary<XmlQualifiedName, TypeDescription>();

            public void Add(GenericDataType type, string targetNamespace)
            {
                TypeDescription description;
                switch (type)
                {
                    case GenericEnumeratedDataType enumerated:
                        description = new EnumeratedType
                        {
                            LengthInBits = 32,
                            LengthInBitsSpecified = true,
                            EnumeratedValue = enumerated.Select(value => new EnumeratedValue { Name = value.Name, Value = value.Value, ValueSpecified = true }).ToArray()
                        };
                        break;
                    case GenericStructureDataType structure:
                        description = new StructuredType { BaseType = new XmlQualifiedName("ExtensionObject", SchemaTypeNames.OpcUa), Field = GetFields(structure, targetNamespace).ToArray() };
                        break;
                    default:
                        return;
                }
                description.Name = type.Name.Name;
                m_types[new XmlQualifiedName(type.Name.Name, targetNamespace)] = description;
            }

            public byte[] Write(string targetNamespace)
            {
                TypeDictionary dictionary = new TypeDictionary
                {
                    TargetNamespace = targetNamespace,
                    DefaultByteOrder = ByteOrder.LittleEndian,
                    DefaultByteOrderSpecified = true,
                    Import = new[] { new ImportDirective { Namespace = SchemaTypeNames.OpcUa } },
                    Items = m_types.Values.ToArray()
                };
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("opc", BinarySchemaNamespaces.OpcBinary);
                namespaces.Add("ua", SchemaTypeNames.OpcUa);
                namespaces.Add("tns", targetNamespace);
                using (MemoryStream stream = new MemoryStream())
                {
                    new XmlSerializer(typeof(TypeDictionary)).Serialize(stream, dictionary, namespaces);
                    return stream.ToArray();
                }
            }

            private static IEnumerable<FieldType> GetFields(GenericStructureDataType structure, string targetNamespace)
            {
                int first = 0;
                if (structure is GenericOptionalFieldListDataType optional)
                {
                    first = 1;
                    List<string> optionalFields = structure.Fields.Where(optional.IsFieldOptional).ToList();
                    foreach (string name in optionalFields)
                    {
                        yield return new FieldType { Name = name + "Specified", TypeName = new XmlQualifiedName("Bit", BinarySchemaNamespaces.OpcBinary) };
                    }
                    yield return new FieldType { Name = "Reserved1", TypeName = new XmlQualifiedName("Bit", BinarySchemaNamespaces.OpcBinary), Length = 32 - optionalFields.Count, LengthSpecified = true };
                }
                for (int ii = first; ii < structure.Count; ii++)
                {
                    GenericStructureDataTypeField field = structure[ii];
                    XmlQualifiedName typeName = field.TypeDescription is GenericSimpleDataType simple && !(field.TypeDescription.Name?.Namespace == targetNamespace)
                        ? SchemaTypeNames.GetBinaryTypeName(simple.BuiltInType)
                        : new XmlQualifiedName(field.TypeDescription.Name.Name, field.TypeDescription.Name.Namespace ?? targetNamespace);
                    if (field.ValueRank >= 0)
                    {
                        yield return new FieldType { Name = "NoOf" + field.Name, TypeName = new XmlQualifiedName("Int32", BinarySchemaNamespaces.OpcBinary) };
                    }
                    FieldType result = new FieldType { Name = field.Name, TypeName = typeName, LengthField = field.ValueRank >= 0 ? "NoOf" + field.Name : null };
                    if (structure is GenericUnionDataType union && ii > 0 && union.TryGetSwitchValue(field.Name, out uint switchValue))
                    {
                        result.SwitchField = union.SwitchField;
                        result.SwitchValue = switchValue;
                        result.SwitchValueSpecified = true;
                    }
                    else if (structure is GenericOptionalFieldListDataType optionalList && optionalList.IsFieldOptional(field.Name))
                    {
                        result.SwitchField = field.Name + "Specified";
                    }
                    yield return result;
                }
            }
        }

        private class XmlDictionaryWriter
        {
            private readonly Dictionary<XmlQualifiedName, XmlSchemaObject> m_types = new Dictionary<XmlQualifiedName, XmlSchemaObject>();

            public void Add(GenericDataType type, string targetNamespace)
            {
                XmlSchemaType schemaType;
                switch (type)
                {
                    case GenericEnumeratedDataType enumerated:
                    {
                        XmlSchemaSimpleTypeRestriction restriction = new XmlSchemaSimpleTypeRestriction { BaseTypeName = new XmlQualifiedName("string", SchemaTypeNames.XmlSchema) };
                        foreach (GenericEnumeratedValue value in enumerated)
                        {
                            restriction.Facets.Add(new XmlSchemaEnumerationFacet { Value = value.Name + "_" + value.Value });
                        }
                        schemaType = new XmlSchemaSimpleType { Content = restriction };
                        break;
                    }
                    case GenericStructureDataType structure:
                    {
                        XmlSchemaSequence sequence = new XmlSchemaSequence();
                        foreach (KeyValuePair<string, GenericStructureDataTypeField> field in structure)
                        {
                            bool isArray = field.Value.ValueRank >= 0;
                            XmlQualifiedName typeName;
                            if (field.Value.TypeDescription is GenericSimpleDataType simple && field.Value.TypeDescription.Name?.Namespace != targetNamespace)
                            {
                                typeName = isArray ? new XmlQualifiedName("ListOf" + simple.BuiltInType, SchemaTypeNames.OpcUaXsd) : SchemaTypeNames.GetXmlTypeName(simple.BuiltInType);
                            }
                            else
                            {
                                typeName = new XmlQualifiedName((isArray ? "ListOf" : "") + field.Value.TypeDescription.Name.Name, targetNamespace);
                            }
                            sequence.Items.Add(new XmlSchemaElement { Name = field.Key, SchemaTypeName = typeName, MinOccurs = 0 });
                        }
                        schemaType = new XmlSchemaComplexType { Particle = sequence };
                        break;
                    }
                    default:
                        return;
                }
                schemaType.Name = type.Name.Name;
                m_types[new XmlQualifiedName(type.Name.Name, targetNamespace)] = schemaType;
            }

            public byte[] Write(string targetNamespace)
            {
                XmlSchema schema = new XmlSchema { TargetNamespace = targetNamespace, ElementFormDefault = XmlSchemaForm.Qualified };
                schema.Namespaces.Add("xs", SchemaTypeNames.XmlSchema);
                schema.Namespaces.Add("ua", SchemaTypeNames.OpcUaXsd);
                schema.Namespaces.Add("tns", targetNamespace);
                schema.Includes.Add(new XmlSchemaImport { Namespace = SchemaTypeNames.OpcUaXsd });
                foreach (XmlSchemaObject item in m_types.Values)
                {
                    schema.Items.Add(item);
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    schema.Write(stream);
                    return stream.ToArray();
                }
            }
        }
    }
}
