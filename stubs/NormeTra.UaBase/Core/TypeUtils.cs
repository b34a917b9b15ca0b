// Stand-in for the OPC UA SDK (NormeTra.UaBase): TypeUtils (clone, compare, convert, format values; map built-in types to .NET types and data type ids) and ITypeTable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace NormeTra.UaBase
{
    /// The type hierarchy of a server's address space, as TypeUtils needs it to resolve data types that are not built in.
    public interface ITypeTable
    {
        bool IsTypeOf(NodeId subTypeId, NodeId superTypeId);

        NodeId FindSuperType(NodeId typeId);
    }

    public static class TypeUtils
    {
        public static readonly Encoding UTF8 = new UTF8Encoding(false);

        /// Deep copy: arrays element by element, cloneable and encodeable objects through Clone; immutable values as they are.
        public static object Clone(object value)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType || array.GetType().GetElementType() == typeof(Variant))
                {
                    int[] index = new int[array.Rank];
                    CloneElements(array, copy, index, 0);
                }
                return copy;
            }
            XmlNode node = value as XmlNode;
            if (node != null)
            {
                return node.CloneNode(true);
            }
            IEncodeable encodeable = value as IEncodeable;
            if (encodeable != null)
            {
                return encodeable.Clone();
            }
            ICloneable cloneable = value as ICloneable;
            if (cloneable != null)
            {
                return cloneable.Clone();
            }
            return value;
        }

        private static void CloneElements(Array source, Array target, int[] index, int dimension)
        {
            for (int ii = 0; ii < source.GetLength(dimension); ii++)
            {
                index[dimension] = ii;
                if (dimension + 1 < source.Rank)
                {
                    CloneElements(source, target, index, dimension + 1);
                }
                else
                {
                    target.SetValue(Clone(source.GetValue(index)), index);
                }
            }
        }

        /// Deep comparison: arrays, lists and matrices element by element, encodeables through IsEqual.
        public static bool IsEqual(object value1, object value2)
        {
            if (value1 is Variant)
            {
                value1 = ((Variant)value1).Value;
            }
            if (value2 is Variant)
            {
                value2 = ((Variant)value2).Value;
            }
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }
            if (value1 == null || value2 == null)
            {
                return false;
            }
            IEncodeable encodeable = value1 as IEncodeable;
            if (encodeable != null)
            {
                IEncodeable other = value2 as IEncodeable;
                return other != null && encodeable.IsEqual(other);
            }
            ExtensionObject extension1 = value1 as ExtensionObject;
            if (extension1 != null)
            {
                ExtensionObject extension2 = value2 as ExtensionObject;
                return extension2 != null && extension1.TypeId == extension2.TypeId && IsEqual(extension1.Body, extension2.Body);
            }
            XmlNode node1 = value1 as XmlNode;
            if (node1 != null)
            {
                XmlNode node2 = value2 as XmlNode;
                return node2 != null && node1.OuterXml == node2.OuterXml;
            }
            if (!(value1 is string) && value1 is IEnumerable && value2 is IEnumerable && !(value2 is string))
            {
                Array array1 = value1 as Array;
                Array array2 = value2 as Array;
                if (array1 != null && array2 != null && (array1.Rank != array2.Rank || array1.Length != array2.Length))
                {
                    return false;
                }
                IEnumerator enumerator1 = ((IEnumerable)value1).GetEnumerator();
                IEnumerator enumerator2 = ((IEnumerable)value2).GetEnumerator();
                while (true)
                {
                    bool more1 = enumerator1.MoveNext();
                    bool more2 = enumerator2.MoveNext();
                    if (more1 != more2)
                    {
                        return false;
                    }
                    if (!more1)
                    {
                        return true;
                    }
                    if (!IsEqual(enumerator1.Current, enumerator2.Current))
                    {
                        return false;
                    }
                }
            }
            return value1.Equals(value2);
        }

        public static string Format(IFormatProvider formatProvider, object value)
        {
            if (value == null)
            {
                return "(null)";
            }
            if (value is Variant)
            {
                return Format(formatProvider, ((Variant)value).Value);
            }
            string text = value as string;
            if (text != null)
            {
                return text;
            }
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                StringBuilder hex = new StringBuilder(bytes.Length * 2);
                foreach (byte element in bytes)
                {
                    hex.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", element);
                }
                return hex.ToString();
            }
            XmlNode node = value as XmlNode;
            if (node != null)
            {
                return node.OuterXml;
            }
            Matrix matrix = value as Matrix;
            if (matrix != null)
            {
                value = matrix.Elements;
            }
            IEnumerable enumerable = value as IEnumerable;
            if (enumerable != null)
            {
                StringBuilder buffer = new StringBuilder("{");
                foreach (object element in enumerable)
                {
                    if (buffer.Length > 1)
                    {
                        buffer.Append('|');
                    }
                    buffer.Append(Format(formatProvider, element));
                }
                return buffer.Append('}').ToString();
            }
            IFormattable formattable = value as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(null, formatProvider);
            }
            return value.ToString();
        }

        public static bool IsNumericType(BuiltInType builtInType)
        {
            return (builtInType >= BuiltInType.SByte && builtInType <= BuiltInType.Double) || (builtInType >= BuiltInType.Number && builtInType <= BuiltInType.UInteger);
        }

        public static Type GetSystemType(BuiltInType builtInType, int valueRank = ValueRanks.Scalar)
        {
            Type type;
            switch (builtInType)
            {
                case BuiltInType.Boolean: type = typeof(bool); break;
                case BuiltInType.SByte: type = typeof(sbyte); break;
                case BuiltInType.Byte: type = typeof(byte); break;
                case BuiltInType.Int16: type = typeof(short); break;
                case BuiltInType.UInt16: type = typeof(ushort); break;
                case BuiltInType.Int32: type = typeof(int); break;
                case BuiltInType.Enumeration: type = typeof(int); break;
                case BuiltInType.UInt32: type = typeof(uint); break;
                case BuiltInType.Int64: type = typeof(long); break;
                case BuiltInType.UInt64: type = typeof(ulong); break;
                case BuiltInType.Float: type = typeof(float); break;
                case BuiltInType.Double: type = typeof(double); break;
                case BuiltInType.String: type = typeof(string); break;
                case BuiltInType.DateTime: type = typeof(DateTime); break;
                case BuiltInType.Guid: type = typeof(Uuid); break;
                case BuiltInType.ByteString: type = typeof(byte[]); break;
                case BuiltInType.XmlElement: type = typeof(XmlElement); break;
                case BuiltInType.NodeId: type = typeof(NodeId); break;
                case BuiltInType.ExpandedNodeId: type = typeof(ExpandedNodeId); break;
                case BuiltInType.StatusCode: type = typeof(StatusCode); break;
                case BuiltInType.QualifiedName: type = typeof(QualifiedName); break;
                case BuiltInType.LocalizedText: type = typeof(LocalizedText); break;
                case BuiltInType.ExtensionObject: type = typeof(ExtensionObject); break;
                case BuiltInType.DataValue: type = typeof(DataValue); break;
                case BuiltInType.DiagnosticInfo: type = typeof(DiagnosticInfo); break;
                case BuiltInType.Variant:
                case BuiltInType.Number:
                case BuiltInType.Integer:
                case BuiltInType.UInteger: type = typeof(Variant); break;
                default: return null;
            }
            if (valueRank == ValueRanks.OneDimension || valueRank == ValueRanks.OneOrMoreDimensions)
            {
                return type.MakeArrayType();
            }
            if (valueRank > 1)
            {
                return type.MakeArrayType(valueRank);
            }
            return type;
        }

        public static int GetValueRank(Type type)
        {
            TypeInfo typeInfo = TypeInfo.Construct(type);
            return typeInfo.BuiltInType == BuiltInType.Null ? ValueRanks.Scalar : typeInfo.ValueRank;
        }

        public static NodeId GetDataTypeId(TypeInfo typeInfo)
        {
            if (typeInfo == null || typeInfo.BuiltInType == BuiltInType.Null)
            {
                return NodeId.Null;
            }
            // The built-in types carry the numbers of their data type nodes in namespace 0 (Variant = BaseDataType 24).
            return new NodeId((uint)typeInfo.BuiltInType, 0);
        }

        public static NodeId GetDataTypeId(Type type)
        {
            if (type == null)
            {
                return NodeId.Null;
            }
            Type elementType = type;
            while (elementType.IsArray && elementType != typeof(byte[]))
            {
                elementType = elementType.GetElementType();
            }
            if (typeof(IEncodeable).IsAssignableFrom(elementType) && !elementType.IsAbstract && !elementType.IsInterface && elementType.GetConstructor(Type.EmptyTypes) != null)
            {
                IEncodeable encodeable = (IEncodeable)Activator.CreateInstance(elementType);
                return (NodeId)encodeable.TypeId;
            }
            return GetDataTypeId(TypeInfo.Construct(type));
        }

        public static BuiltInType GetBuiltInType(NodeId dataTypeId)
        {
            return GetBuiltInType(dataTypeId, null);
        }

        /// The built-in type that carries values of the data type; types outside namespace 0 are resolved through their supertypes.
        public static BuiltInType GetBuiltInType(NodeId dataTypeId, ITypeTable typeTree)
        {
            NodeId typeId = dataTypeId;
            for (int depth = 0; depth < 64 && !NodeId.IsNull(typeId); depth++)
            {
                if (typeId.NamespaceIndex == 0 && typeId.IdType == IdType.Numeric)
                {
                    uint id = (uint)typeId.Identifier;
                    if (id >= 1 && id <= 29)
                    {
                        return (BuiltInType)id;
                    }
                    switch (id)
                    {
                        case 290: return BuiltInType.Double;      // Duration
                        case 294: return BuiltInType.DateTime;    // UtcTime
                        case 291:                                 // NumericRange
                        case 292:                                 // Time
                        case 295: return BuiltInType.String;      // LocaleId
                        case 288:                                 // IntegerId
                        case 289: return BuiltInType.UInt32;      // Counter
                        case 30:                                  // Image
                        case 311: return BuiltInType.ByteString;  // ApplicationInstanceCertificate
                    }
                }
                if (typeTree == null)
                {
                    break;
                }
                typeId = typeTree.FindSuperType(typeId);
            }
            return BuiltInType.Null;
        }

        public static Variant GetDefaultValue(BuiltInType builtInType)
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: return new Variant(false);
                case BuiltInType.SByte: return new Variant((sbyte)0);
                case BuiltInType.Byte: return new Variant((byte)0);
                case BuiltInType.Int16: return new Variant((short)0);
                case BuiltInType.UInt16: return new Variant((ushort)0);
                case BuiltInType.Int32:
                case BuiltInType.Integer: return new Variant(0);
                case BuiltInType.Enumeration: return new Variant((object)0, new TypeInfo(BuiltInType.Enumeration, ValueRanks.Scalar));
                case BuiltInType.UInt32:
                case BuiltInType.UInteger: return new Variant(0u);
                case BuiltInType.Int64: return new Variant(0L);
                case BuiltInType.UInt64: return new Variant(0UL);
                case BuiltInType.Float: return new Variant(0f);
                case BuiltInType.Double:
                case BuiltInType.Number: return new Variant(0d);
                case BuiltInType.DateTime: return new Variant(DateTime.MinValue);
                case BuiltInType.Guid: return new Variant((object)Uuid.Empty);
                case BuiltInType.NodeId: return new Variant(NodeId.Null);
                case BuiltInType.ExpandedNodeId: return new Variant((object)ExpandedNodeId.Null);
                case BuiltInType.StatusCode: return new Variant(new StatusCode(StatusCodes.Good));
                case BuiltInType.QualifiedName: return new Variant((object)QualifiedName.Null);
                case BuiltInType.LocalizedText: return new Variant((object)LocalizedText.Null);
            }
            // String, ByteString, XmlElement, ExtensionObject, DataValue, Variant and DiagnosticInfo default to null.
            return Variant.Null;
        }

        public static object GetDefaultValue(NodeId dataTypeId, int valueRank, ITypeTable typeTree)
        {
            if (valueRank != ValueRanks.Scalar)
            {
                return null;
            }
            return GetDefaultValue(GetBuiltInType(dataTypeId, typeTree)).Value;
        }

        /// The TypeInfo of the value when it fits the data type and value rank, otherwise null.
        public static TypeInfo IsInstanceOfDataType(object value, NodeId expectedDataTypeId, int expectedValueRank, NamespaceTable namespaceUris, ITypeTable typeTree)
        {
            if (value is Variant)
            {
                value = ((Variant)value).Value;
            }
            if (value == null)
            {
                return TypeInfo.Unknown;
            }
            TypeInfo typeInfo = TypeInfo.Construct(value);
            if (!IsValueRankMatch(typeInfo.ValueRank, expectedValueRank))
            {
                return null;
            }
            BuiltInType expected = GetBuiltInType(expectedDataTypeId, typeTree);
            BuiltInType actual = typeInfo.BuiltInType;
            switch (expected)
            {
                case BuiltInType.Variant:
                    return typeInfo;
                case BuiltInType.Number:
                    return IsNumericType(actual) ? typeInfo : null;
                case BuiltInType.Integer:
                    return actual == BuiltInType.SByte || actual == BuiltInType.Int16 || actual == BuiltInType.Int32 || actual == BuiltInType.Int64 ? typeInfo : null;
                case BuiltInType.UInteger:
                    return actual == BuiltInType.Byte || actual == BuiltInType.UInt16 || actual == BuiltInType.UInt32 || actual == BuiltInType.UInt64 ? typeInfo : null;
                case BuiltInType.Enumeration:
                    return actual == BuiltInType.Int32 || actual == BuiltInType.Enumeration ? typeInfo : null;
                case BuiltInType.ExtensionObject:
                    return actual == BuiltInType.ExtensionObject && IsStructureOf(value, expectedDataTypeId, namespaceUris, typeTree) ? typeInfo : null;
            }
            return actual == expected ? typeInfo : null;
        }

        private static bool IsValueRankMatch(int actual, int expected)
        {
            switch (expected)
            {
                case ValueRanks.Any: return true;
                case ValueRanks.ScalarOrOneDimension: return actual == ValueRanks.Scalar || actual == ValueRanks.OneDimension;
                case ValueRanks.OneOrMoreDimensions: return actual >= ValueRanks.OneDimension;
            }
            return actual == expected;
        }

        private static bool IsStructureOf(object value, NodeId expectedDataTypeId, NamespaceTable namespaceUris, ITypeTable typeTree)
        {
            // Structure (22) itself accepts every structure; otherwise the body's type must be the expected type or a subtype.
            if (expectedDataTypeId == new NodeId(22u, 0))
            {
                return true;
            }
            IEnumerable extensions = value is ExtensionObject ? new object[] { value } : value as IEnumerable;
            foreach (object element in extensions)
            {
                ExtensionObject extension = element as ExtensionObject;
                if (extension == null || NodeId.IsNull(extension.TypeId))
                {
                    continue;
                }
                NodeId typeId = ExpandedNodeId.ToNodeId(extension.Body is IEncodeable encodeable ? encodeable.TypeId : extension.TypeId, namespaceUris);
                if (typeId != expectedDataTypeId && (typeTree == null || !typeTree.IsTypeOf(typeId, expectedDataTypeId)))
                {
                    return false;
                }
            }
            return true;
        }

        /// Converts the value to the target built-in type (element by element for arrays); Variant keeps the value with its own type.
        public static Variant Cast(object value, TypeInfo sourceType, BuiltInType targetType)
        {
            if (value is Variant)
            {
                value = ((Variant)value).Value;
            }
            if (value == null)
            {
                return Variant.Null;
            }
            BuiltInType sourceBuiltInType = sourceType != null ? sourceType.BuiltInType : TypeInfo.Construct(value).BuiltInType;
            int valueRank = value is Array && !(value is byte[]) ? ValueRanks.OneDimension : ValueRanks.Scalar;
            if (value is Matrix)
            {
                valueRank = ((Matrix)value).Dimensions.Length;
            }
            if (targetType == BuiltInType.Variant || targetType == sourceBuiltInType)
            {
                return new Variant(value, new TypeInfo(sourceBuiltInType, valueRank));
            }
            Type targetSystemType = GetSystemType(targetType, ValueRanks.Scalar);
            Matrix matrix = value as Matrix;
            Array elements = matrix != null ? matrix.Elements : (valueRank == ValueRanks.OneDimension ? (Array)value : null);
            if (elements == null)
            {
                return new Variant(Convert(value, targetSystemType), new TypeInfo(targetType, ValueRanks.Scalar));
            }
            Array converted = Array.CreateInstance(targetSystemType, elements.Length);
            for (int ii = 0; ii < elements.Length; ii++)
            {
                converted.SetValue(Convert(elements.GetValue(ii), targetSystemType), ii);
            }
            if (matrix != null)
            {
                return new Variant(new Matrix(converted, targetType, matrix.Dimensions), new TypeInfo(targetType, valueRank));
            }
            return new Variant(converted, new TypeInfo(targetType, valueRank));
        }

        /// Converts a scalar value to the .NET type (numbers and text both ways, ids, texts, enumerations).
        internal static object Convert(object value, Type targetType)
        {
            if (value == null || targetType == null || targetType == typeof(object) || targetType.IsInstanceOfType(value))
            {
                return value;
            }
            Type underlying = Nullable.GetUnderlyingType(targetType);
            if (underlying != null)
            {
                targetType = underlying;
            }
            if (value is Variant)
            {
                return Convert(((Variant)value).Value, targetType);
            }
            if (targetType == typeof(Variant))
            {
                return new Variant(value);
            }
            if (value is StatusCode)
            {
                value = ((StatusCode)value).Code;
            }
            if (targetType == typeof(string))
            {
                return Format(CultureInfo.InvariantCulture, value);
            }
            if (targetType.IsEnum)
            {
                string name = value as string;
                if (name != null)
                {
                    return Enum.Parse(targetType, name, true);
                }
                return Enum.ToObject(targetType, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (targetType == typeof(bool) && value is string)
            {
                string text = ((string)value).Trim();
                if (text == "1" || text == "0")
                {
                    return text == "1";
                }
            }
            if (targetType == typeof(NodeId))
            {
                if (value is ExpandedNodeId) return (NodeId)(ExpandedNodeId)value;
                if (value is string) return NodeId.Parse((string)value);
                if (value is uint) return new NodeId((uint)value);
            }
            if (targetType == typeof(ExpandedNodeId))
            {
                if (value is NodeId) return (ExpandedNodeId)(NodeId)value;
                if (value is string) return ExpandedNodeId.Parse((string)value);
            }
            if (targetType == typeof(QualifiedName) && value is string)
            {
                return QualifiedName.Parse((string)value);
            }
            if (targetType == typeof(LocalizedText) && value is string)
            {
                return new LocalizedText((string)value);
            }
            if (targetType == typeof(StatusCode))
            {
                return new StatusCode(System.Convert.ToUInt32(value, CultureInfo.InvariantCulture));
            }
            if (targetType == typeof(ExtensionObject) && value is IEncodeable)
            {
                return new ExtensionObject((IEncodeable)value);
            }
            if (value is ExtensionObject && targetType.IsInstanceOfType(((ExtensionObject)value).Body))
            {
                return ((ExtensionObject)value).Body;
            }
            if (targetType == typeof(byte[]))
            {
                if (value is ByteString) return (byte[])(ByteString)value;
                if (value is string) return System.Convert.FromBase64String((string)value);
            }
            if (targetType == typeof(Uuid) || targetType == typeof(Guid))
            {
                Guid guid = value is Uuid ? (Guid)(Uuid)value : (value is string ? new Guid((string)value) : (value is byte[] ? new Guid((byte[])value) : Guid.Empty));
                if (guid != Guid.Empty || value is Uuid)
                {
                    return targetType == typeof(Uuid) ? (object)new Uuid(guid) : guid;
                }
            }
            if (targetType == typeof(DateTime) && value is string)
            {
                return XmlConvert.ToDateTime((string)value, XmlDateTimeSerializationMode.Utc);
            }
            if (value is Enum)
            {
                value = System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            return System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
