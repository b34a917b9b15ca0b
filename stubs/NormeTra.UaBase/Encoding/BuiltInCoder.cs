// Stand-in for the OPC UA SDK (NormeTra.UaBase): writes and reads values of a built-in type through IEncoder/IDecoder (Variant bodies, generic structure fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace NormeTra.UaBase
{
    internal static class BuiltInCoder
    {
        public static BuiltInType GetEncodedType(BuiltInType declared, object value)
        {
            switch (declared)
            {
                case BuiltInType.Enumeration:
                    return BuiltInType.Int32;
                case BuiltInType.Null:
                case BuiltInType.Number:
                case BuiltInType.Integer:
                case BuiltInType.UInteger:
                    break;
                default:
                    return declared;
            }

            object sample = value is Matrix matrix ? matrix.Elements : value;
            Type type = sample?.GetType();

            if (type != null && type.IsArray && type != typeof(byte[]))
            {
                type = type.GetElementType();
            }
            else if (sample is IList list && !(sample is byte[]))
            {
                type = list.Count > 0 && list[0] != null ? list[0].GetType() : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
            }

            return GetBuiltInType(type);
        }

        private static BuiltInType GetBuiltInType(Type type)
        {
            if (type == null) return BuiltInType.Null;
            if (type.IsEnum) return BuiltInType.Int32;
            if (type == typeof(bool)) return BuiltInType.Boolean;
            if (type == typeof(sbyte)) return BuiltInType.SByte;
            if (type == typeof(byte)) return BuiltInType.Byte;
            if (type == typeof(short)) return BuiltInType.Int16;
            if (type == typeof(ushort)) return BuiltInType.UInt16;
            if (type == typeof(int)) return BuiltInType.Int32;
            if (type == typeof(uint)) return BuiltInType.UInt32;
            if (type == typeof(long)) return BuiltInType.Int64;
            if (type == typeof(ulong)) return BuiltInType.UInt64;
            if (type == typeof(float)) return BuiltInType.Float;
            if (type == typeof(double)) return BuiltInType.Double;
            if (type == typeof(string)) return BuiltInType.String;
            if (type == typeof(DateTime)) return BuiltInType.DateTime;
            if (type == typeof(Guid) || type == typeof(Uuid)) return BuiltInType.Guid;
            if (type == typeof(byte[])) return BuiltInType.ByteString;
            if (typeof(XmlElement).IsAssignableFrom(type) || type == typeof(XmlString)) return BuiltInType.XmlElement;
            if (type == typeof(NodeId)) return BuiltInType.NodeId;
            if (type == typeof(ExpandedNodeId)) return BuiltInType.ExpandedNodeId;
            if (type == typeof(StatusCode)) return BuiltInType.StatusCode;
            if (type == typeof(QualifiedName)) return BuiltInType.QualifiedName;
            if (type == typeof(LocalizedText)) return BuiltInType.LocalizedText;
            if (type == typeof(ExtensionObject) || typeof(IEncodeable).IsAssignableFrom(type)) return BuiltInType.ExtensionObject;
            if (type == typeof(DataValue)) return BuiltInType.DataValue;
            if (type == typeof(Variant)) return BuiltInType.Variant;
            if (type == typeof(DiagnosticInfo)) return BuiltInType.DiagnosticInfo;
            return BuiltInType.Null;
        }

        public static void WriteScalar(IEncoder encoder, string fieldName, BuiltInType builtInType, object value)
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: encoder.WriteBoolean(fieldName, Convert.ToBoolean(value)); return;
                case BuiltInType.SByte: encoder.WriteSByte(fieldName, Convert.ToSByte(value)); return;
                case BuiltInType.Byte: encoder.WriteByte(fieldName, Convert.ToByte(value)); return;
                case BuiltInType.Int16: encoder.WriteInt16(fieldName, Convert.ToInt16(value)); return;
                case BuiltInType.UInt16: encoder.WriteUInt16(fieldName, Convert.ToUInt16(value)); return;
                case BuiltInType.Enumeration:
                case BuiltInType.Int32: encoder.WriteInt32(fieldName, Convert.ToInt32(value)); return;
                case BuiltInType.UInt32: encoder.WriteUInt32(fieldName, Convert.ToUInt32(value)); return;
                case BuiltInType.Int64: encoder.WriteInt64(fieldName, Convert.ToInt64(value)); return;
                case BuiltInType.UInt64: encoder.WriteUInt64(fieldName, Convert.ToUInt64(value)); return;
                case BuiltInType.Float: encoder.WriteFloat(fieldName, Convert.ToSingle(value)); return;
                case BuiltInType.Double: encoder.WriteDouble(fieldName, Convert.ToDouble(value)); return;
                case BuiltInType.String: encoder.WriteString(fieldName, (string)value); return;
                case BuiltInType.DateTime: encoder.WriteDateTime(fieldName, value == null ? DateTime.MinValue : (DateTime)value); return;
                case BuiltInType.Guid: encoder.WriteGuid(fieldName, value is Uuid uuid ? (Guid)uuid : value == null ? Guid.Empty : (Guid)value); return;
                case BuiltInType.ByteString: encoder.WriteByteString(fieldName, (byte[])value); return;
                case BuiltInType.XmlElement: encoder.WriteXmlElement(fieldName, value is XmlElement element ? new XmlString(element) : (XmlString)value); return;
                case BuiltInType.NodeId: encoder.WriteNodeId(fieldName, (NodeId)value); return;
                case BuiltInType.ExpandedNodeId: encoder.WriteExpandedNodeId(fieldName, (ExpandedNodeId)value); return;
                case BuiltInType.StatusCode: encoder.WriteStatusCode(fieldName, value == null ? new StatusCode(0) : (StatusCode)value); return;
                case BuiltInType.QualifiedName: encoder.WriteQualifiedName(fieldName, (QualifiedName)value); return;
                case BuiltInType.LocalizedText: encoder.WriteLocalizedText(fieldName, (LocalizedText)value); return;
                case BuiltInType.ExtensionObject: encoder.WriteExtensionObject(fieldName, value is IEncodeable encodeable ? new ExtensionObject(encodeable) : (ExtensionObject)value); return;
                case BuiltInType.DataValue: encoder.WriteDataValue(fieldName, (DataValue)value); return;
                case BuiltInType.Variant: encoder.WriteVariant(fieldName, value is Variant variant ? variant : new Variant(value, (TypeInfo)null)); return;
                case BuiltInType.DiagnosticInfo: encoder.WriteDiagnosticInfo(fieldName, (DiagnosticInfo)value); return;
                default: throw new StatusException(StatusCodes.BadEncodingError, "Cannot encode a value of built-in type " + builtInType + ".");
            }
        }

        public static void WriteArray(IEncoder encoder, string fieldName, BuiltInType builtInType, object values)
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: encoder.WriteBooleanArray(fieldName, ToList(values, Convert.ToBoolean)); return;
                case BuiltInType.SByte: encoder.WriteSByteArray(fieldName, ToList(values, Convert.ToSByte)); return;
                case BuiltInType.Byte: encoder.WriteByteArray(fieldName, ToList(values, Convert.ToByte)); return;
                case BuiltInType.Int16: encoder.WriteInt16Array(fieldName, ToList(values, Convert.ToInt16)); return;
                case BuiltInType.UInt16: encoder.WriteUInt16Array(fieldName, ToList(values, Convert.ToUInt16)); return;
                case BuiltInType.Enumeration:
                case BuiltInType.Int32: encoder.WriteInt32Array(fieldName, ToList(values, Convert.ToInt32)); return;
                case BuiltInType.UInt32: encoder.WriteUInt32Array(fieldName, ToList(values, Convert.ToUInt32)); return;
                case BuiltInType.Int64: encoder.WriteInt64Array(fieldName, ToList(values, Convert.ToInt64)); return;
                case BuiltInType.UInt64: encoder.WriteUInt64Array(fieldName, ToList(values, Convert.ToUInt64)); return;
                case BuiltInType.Float: encoder.WriteFloatArray(fieldName, ToList(values, Convert.ToSingle)); return;
                case BuiltInType.Double: encoder.WriteDoubleArray(fieldName, ToList(values, Convert.ToDouble)); return;
                case BuiltInType.String: encoder.WriteStringArray(fieldName, ToList(values, v => (string)v)); return;
                case BuiltInType.DateTime: encoder.WriteDateTimeArray(fieldName, ToList(values, v => v == null ? DateTime.MinValue : (DateTime)v)); return;
                case BuiltInType.Guid: encoder.WriteGuidArray(fieldName, ToList(values, v => v is Uuid uuid ? (Guid)uuid : v == null ? Guid.Empty : (Guid)v)); return;
                case BuiltInType.ByteString: encoder.WriteByteStringArray(fieldName, ToList(values, v => (byte[])v)); return;
                case BuiltInType.XmlElement: encoder.WriteXmlElementArray(fieldName, ToList(values, v => v is XmlElement element ? new XmlString(element) : (XmlString)v)); return;
                case BuiltInType.NodeId: encoder.WriteNodeIdArray(fieldName, ToList(values, v => (NodeId)v)); return;
                case BuiltInType.ExpandedNodeId: encoder.WriteExpandedNodeIdArray(fieldName, ToList(values, v => (ExpandedNodeId)v)); return;
                case BuiltInType.StatusCode: encoder.WriteStatusCodeArray(fieldName, ToList(values, v => v == null ? new StatusCode(0) : (StatusCode)v)); return;
                case BuiltInType.QualifiedName: encoder.WriteQualifiedNameArray(fieldName, ToList(values, v => (QualifiedName)v)); return;
                case BuiltInType.LocalizedText: encoder.WriteLocalizedTextArray(fieldName, ToList(values, v => (LocalizedText)v)); return;
                case BuiltInType.ExtensionObject: encoder.WriteExtensionObjectArray(fieldName, ToList(values, v => v is IEncodeable encodeable ? new ExtensionObject(encodeable) : (ExtensionObject)v)); return;
                case BuiltInType.DataValue: encoder.WriteDataValueArray(fieldName, ToList(values, v => (DataValue)v)); return;
                case BuiltInType.Variant: encoder.WriteVariantArray(fieldName, ToList(values, v => v is Variant variant ? variant : new Variant(v, (TypeInfo)null))); return;
                case BuiltInType.DiagnosticInfo: encoder.WriteDiagnosticInfoArray(fieldName, ToList(values, v => (DiagnosticInfo)v)); return;
                default: throw new StatusException(StatusCodes.BadEncodingError, "Cannot encode an array of built-in type " + builtInType + ".");
            }
        }

        public static object ReadScalar(IDecoder decoder, string fieldName, BuiltInType builtInType)
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: return decoder.ReadBoolean(fieldName);
                case BuiltInType.SByte: return decoder.ReadSByte(fieldName);
                case BuiltInType.Byte: return decoder.ReadByte(fieldName);
                case BuiltInType.Int16: return decoder.ReadInt16(fieldName);
                case BuiltInType.UInt16: return decoder.ReadUInt16(fieldName);
                case BuiltInType.Enumeration:
                case BuiltInType.Int32: return decoder.ReadInt32(fieldName);
                case BuiltInType.UInt32: return decoder.ReadUInt32(fieldName);
                case BuiltInType.Int64: return decoder.ReadInt64(fieldName);
                case BuiltInType.UInt64: return decoder.ReadUInt64(fieldName);
                case BuiltInType.Float: return decoder.ReadFloat(fieldName);
                case BuiltInType.Double: return decoder.ReadDouble(fieldName);
                case BuiltInType.String: return decoder.ReadString(fieldName);
                case BuiltInType.DateTime: return decoder.ReadDateTime(fieldName);
                case BuiltInType.Guid: return decoder.ReadGuid(fieldName);
                case BuiltInType.ByteString: return decoder.ReadByteString(fieldName);
                case BuiltInType.XmlElement: return decoder.ReadXmlElement(fieldName);
                case BuiltInType.NodeId: return decoder.ReadNodeId(fieldName);
                case BuiltInType.ExpandedNodeId: return decoder.ReadExpandedNodeId(fieldName);
                case BuiltInType.StatusCode: return decoder.ReadStatusCode(fieldName);
                case BuiltInType.QualifiedName: return decoder.ReadQualifiedName(fieldName);
                case BuiltInType.LocalizedText: return decoder.ReadLocalizedText(fieldName);
                case BuiltInType.ExtensionObject: return decoder.ReadExtensionObject(fieldName);
                case BuiltInType.DataValue: return decoder.ReadDataValue(fieldName);
                case BuiltInType.Variant: return decoder.ReadVariant(fieldName);
                case BuiltInType.DiagnosticInfo: return decoder.ReadDiagnosticInfo(fieldName);
                default: throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode a value of built-in type " + builtInType + ".");
            }
        }

        public static Array ReadArray(IDecoder decoder, string fieldName, BuiltInType builtInType)
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: return decoder.ReadBooleanArray(fieldName)?.ToArray();
                case BuiltInType.SByte: return decoder.ReadSByteArray(fieldName)?.ToArray();
                case BuiltInType.Byte: return decoder.ReadByteArray(fieldName);
                case BuiltInType.Int16: return decoder.ReadInt16Array(fieldName)?.ToArray();
                case BuiltInType.UInt16: return decoder.ReadUInt16Array(fieldName)?.ToArray();
                case BuiltInType.Enumeration:
                case BuiltInType.Int32: return decoder.ReadInt32Array(fieldName)?.ToArray();
                case BuiltInType.UInt32: return decoder.ReadUInt32Array(fieldName)?.ToArray();
                case BuiltInType.Int64: return decoder.ReadInt64Array(fieldName)?.ToArray();
                case BuiltInType.UInt64: return decoder.ReadUInt64Array(fieldName)?.ToArray();
                case BuiltInType.Float: return decoder.ReadFloatArray(fieldName)?.ToArray();
                case BuiltInType.Double: return decoder.ReadDoubleArray(fieldName)?.ToArray();
                case BuiltInType.String: return decoder.ReadStringArray(fieldName)?.ToArray();
                case BuiltInType.DateTime: return decoder.ReadDateTimeArray(fieldName)?.ToArray();
                case BuiltInType.Guid: return decoder.ReadGuidArray(fieldName)?.ToArray();
                case BuiltInType.ByteString: return decoder.ReadByteStringArray(fieldName)?.ToArray();
                case BuiltInType.XmlElement: return decoder.ReadXmlElementArray(fieldName)?.ToArray();
                case BuiltInType.NodeId: return decoder.ReadNodeIdArray(fieldName)?.ToArray();
                case BuiltInType.ExpandedNodeId: return decoder.ReadExpandedNodeIdArray(fieldName)?.ToArray();
                case BuiltInType.StatusCode: return decoder.ReadStatusCodeArray(fieldName)?.ToArray();
                case BuiltInType.QualifiedName: return decoder.ReadQualifiedNameArray(fieldName)?.ToArray();
                case BuiltInType.LocalizedText: return decoder.ReadLocalizedTextArray(fieldName)?.ToArray();
                case BuiltInType.ExtensionObject: return decoder.ReadExtensionObjectArray(fieldName)?.ToArray();
                case BuiltInType.DataValue: return decoder.ReadDataValueArray(fieldName)?.ToArray();
                case BuiltInType.Variant: return decoder.ReadVariantArray(fieldName)?.ToArray();
                case BuiltInType.DiagnosticInfo: return decoder.ReadDiagnosticInfoArray(fieldName)?.ToArray();
                default: throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode an array of built-in type " + builtInType + ".");
            }
        }

        private static List<T> ToList<T>(object values, Func<object, T> convert)
        {
            if (values == null)
            {
                return null;
            }

            if (values is List<T> list)
            {
                return list;
            }

            var result = new List<T>();

            foreach (object value in (IEnumerable)values)
            {
                result.Add(convert(value));
            }

            return result;
        }
    }

    internal static class GenericFieldCoder
    {
        public static void EncodeField(IEncoder encoder, GenericStructureDataTypeField field, Variant value)
        {
            bool isArray = field.ValueRank >= 0;
            object body = value.Value;

            switch (field.TypeDescription.TypeClass)
            {
                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.StructureWithOptionalFields:
                case GenericDataTypeClass.Union:
                {
                    var structureType = (GenericStructureDataType)field.TypeDescription;

                    if (!isArray)
                    {
                        encoder.WriteGenericEncodeable(field.Name, Unwrap(body), structureType);
                        return;
                    }

                    List<GenericEncodeableObject> elements = null;

                    if (body is IEnumerable items)
                    {
                        elements = new List<GenericEncodeableObject>();

                        foreach (object item in items)
                        {
                            elements.Add(Unwrap(item) ?? new GenericEncodeableObject(structureType));
                        }
                    }

                    encoder.WriteGenericEncodeableArray(field.Name, elements, structureType);
                    return;
                }

                default:
                {
                    BuiltInType builtInType = GetBuiltInType(field.TypeDescription);

                    if (isArray)
                    {
                        WriteArrayField(encoder, field.Name, builtInType, body);
                    }
                    else if (builtInType == BuiltInType.Variant)
                    {
                        encoder.WriteVariant(field.Name, value);
                    }
                    else
                    {
                        BuiltInCoder.WriteScalar(encoder, field.Name, builtInType, body);
                    }

                    return;
                }
            }
        }

        public static Variant DecodeField(IDecoder decoder, GenericStructureDataTypeField field)
        {
            bool isArray = field.ValueRank >= 0;

            switch (field.TypeDescription.TypeClass)
            {
                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.StructureWithOptionalFields:
                case GenericDataTypeClass.Union:
                {
                    var structureType = (GenericStructureDataType)field.TypeDescription;

                    if (!isArray)
                    {
                        IEncodeable element = decoder.ReadGenericEncodeable(field.Name, structureType);
                        return new Variant(new ExtensionObject(element), new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.Scalar));
                    }

                    IEncodeable[] elements = decoder.ReadGenericEncodeableArray(field.Name, structureType);

                    if (elements == null)
                    {
                        return Variant.Null;
                    }

                    var extensions = Array.ConvertAll(elements, element => new ExtensionObject(element));
                    return new Variant(extensions, new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.OneDimension));
                }

                default:
                {
                    BuiltInType builtInType = GetBuiltInType(field.TypeDescription);

                    if (isArray)
                    {
                        Array values = BuiltInCoder.ReadArray(decoder, field.Name, builtInType);
                        return values == null ? Variant.Null : new Variant(values, new TypeInfo(builtInType, ValueRanks.OneDimension));
                    }

                    if (builtInType == BuiltInType.Variant)
                    {
                        return decoder.ReadVariant(field.Name);
                    }

                    return new Variant(BuiltInCoder.ReadScalar(decoder, field.Name, builtInType), new TypeInfo(builtInType, ValueRanks.Scalar));
                }
            }
        }

        private static void WriteArrayField(IEncoder encoder, string fieldName, BuiltInType builtInType, object body)
        {
            if (builtInType == BuiltInType.Byte && body is byte[] bytes)
            {
                encoder.WriteByteArray(fieldName, bytes);
                return;
            }

            BuiltInCoder.WriteArray(encoder, fieldName, builtInType, body);
        }

        private static BuiltInType GetBuiltInType(GenericDataType type)
        {
            if (type is GenericSimpleDataType simple)
            {
                return simple.BuiltInType == BuiltInType.Enumeration ? BuiltInType.Int32 : simple.BuiltInType;
            }

            return type.TypeClass == GenericDataTypeClass.OptionSet ? BuiltInType.UInt32 : BuiltInType.Int32;
        }

        private static GenericEncodeableObject Unwrap(object value)
        {
            if (value is ExtensionObject extension)
            {
                value = extension.Body;
            }

            return value as GenericEncodeableObject;
        }
    }
}
