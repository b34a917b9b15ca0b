// Stand-in for the OPC UA SDK (NormeTra.UaBase): decoder for the OPC UA XML encoding (OPC 10000-6, 5.3), as far as generic structures need it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Only generic structures can be read here. This stub implements IDisposable but not IDecoder,
    /// unlike the SDK's XmlDecoder, which implements IDecoder and reads every built-in type.
    /// </summary>
    public class XmlDecoder : IDisposable
    {
        private readonly XmlElement m_root;

        /// <summary>
        /// The context argument is dropped, so no namespace table, server table or factory plays
        /// any part in decoding. The SDK's decoder keeps the context and exposes it through the
        /// Context property that IDecoder requires.
        /// </summary>
        public XmlDecoder(XmlString xml, MessageContext context)
        {
            m_root = xml == null ? null : (XmlElement)xml;
        }

        public void Dispose()
        {
        }

        public IEncodeable ReadGenericEncodeable(string fieldName, GenericStructureDataType genericType)
        {
            XmlElement element = fieldName == null ? m_root : Child(m_root, fieldName);
            return element == null ? null : ReadStructure(element, genericType);
        }

        private GenericEncodeableObject ReadStructure(XmlElement element, GenericStructureDataType genericType)
        {
            var value = new GenericEncodeableObject(genericType);

            if (genericType.TypeClass == GenericDataTypeClass.Union)
            {
                var union = (GenericUnionDataType)genericType;
                XmlElement switchElement = Child(element, union.SwitchField);
                uint switchValue = switchElement != null ? XmlConvert.ToUInt32(switchElement.InnerText.Trim()) : 0;
                value[0] = new Variant(switchValue);

                if (union.TryGetSwitchField(switchValue, out string selected))
                {
                    int index = genericType.IndexOf(selected);
                    value[index] = ReadField(Child(element, "Value") ?? Child(element, selected), genericType[index]);
                }

                return value;
            }

            for (int ii = 0; ii < genericType.Count; ii++)
            {
                XmlElement child = Child(element, genericType[ii].Name);

                if (child != null)
                {
                    value[ii] = ReadField(child, genericType[ii]);
                }
            }

            if (genericType is GenericOptionalFieldListDataType optional && Child(element, optional.EncodingMaskField) == null)
            {
                uint mask = 0;

                foreach (KeyValuePair<string, int> entry in optional.EncodingMaskIndex)
                {
                    if (Child(element, entry.Key) != null)
                    {
                        mask |= 1u << entry.Value;
                    }
                }

                value[0] = new Variant(mask);
            }

            return value;
        }

        private Variant ReadField(XmlElement element, GenericStructureDataTypeField field)
        {
            if (element == null)
            {
                return Variant.Null;
            }

            bool isArray = field.ValueRank >= 0;

            if (field.TypeDescription is GenericStructureDataType structure)
            {
                if (!isArray)
                {
                    return new Variant(new ExtensionObject(ReadStructure(element, structure)), new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.Scalar));
                }

                ExtensionObject[] items = Children(element).Select(item => new ExtensionObject(ReadStructure(item, structure))).ToArray();
                return new Variant(items, new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.OneDimension));
            }

            BuiltInType builtInType = field.TypeDescription is GenericSimpleDataType simple && simple.BuiltInType != BuiltInType.Enumeration ? simple.BuiltInType : BuiltInType.Int32;

            if (!isArray)
            {
                return new Variant(ReadScalar(element, builtInType), new TypeInfo(builtInType, ValueRanks.Scalar));
            }

            List<object> values = Children(element).Select(item => ReadScalar(item, builtInType)).ToList();
            Type elementType = TypeUtils.GetSystemType(builtInType, ValueRanks.Scalar) ?? typeof(object);
            Array array = Array.CreateInstance(elementType, values.Count);

            for (int ii = 0; ii < values.Count; ii++)
            {
                array.SetValue(values[ii], ii);
            }

            return new Variant(array, new TypeInfo(builtInType, ValueRanks.OneDimension));
        }

        private object ReadScalar(XmlElement element, BuiltInType builtInType)
        {
            string text = element.InnerText.Trim();

            switch (builtInType)
            {
                case BuiltInType.Boolean: return XmlConvert.ToBoolean(text);
                case BuiltInType.SByte: return XmlConvert.ToSByte(text);
                case BuiltInType.Byte: return XmlConvert.ToByte(text);
                case BuiltInType.Int16: return XmlConvert.ToInt16(text);
                case BuiltInType.UInt16: return XmlConvert.ToUInt16(text);
                case BuiltInType.Int32: return ParseInt32(text);
                case BuiltInType.UInt32: return XmlConvert.ToUInt32(text);
                case BuiltInType.Int64: return XmlConvert.ToInt64(text);
                case BuiltInType.UInt64: return XmlConvert.ToUInt64(text);
                case BuiltInType.Float: return XmlConvert.ToSingle(text);
                case BuiltInType.Double: return XmlConvert.ToDouble(text);
                case BuiltInType.String: return element.InnerText;
                case BuiltInType.DateTime: return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
                case BuiltInType.Guid: return new Uuid(new Guid((Child(element, "String") ?? element).InnerText.Trim()));
                case BuiltInType.ByteString: return Convert.FromBase64String(text);
                case BuiltInType.XmlElement: return element.FirstChild is XmlElement content ? new XmlString(content) : null;
                case BuiltInType.NodeId: return NodeId.Parse((Child(element, "Identifier") ?? element).InnerText.Trim());
                case BuiltInType.ExpandedNodeId: return ExpandedNodeId.Parse((Child(element, "Identifier") ?? element).InnerText.Trim());
                case BuiltInType.StatusCode: return new StatusCode(XmlConvert.ToUInt32((Child(element, "Code") ?? element).InnerText.Trim()));
                case BuiltInType.QualifiedName:
                {
                    XmlElement index = Child(element, "NamespaceIndex");
                    return new QualifiedName(Child(element, "Name")?.InnerText, index != null ? XmlConvert.ToUInt16(index.InnerText.Trim()) : (ushort)0);
                }
                case BuiltInType.LocalizedText: return new LocalizedText(Child(element, "Locale")?.InnerText, Child(element, "Text")?.InnerText);
                default: throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode an XML value of built-in type " + builtInType + ".");
            }
        }

        private static int ParseInt32(string text)
        {
            // enumerations are written as Name_Value.
            int separator = text.LastIndexOf('_');
            return XmlConvert.ToInt32(separator >= 0 ? text.Substring(separator + 1) : text);
        }

        private static XmlElement Child(XmlElement parent, string name)
        {
            return parent == null || name == null ? null : Children(parent).FirstOrDefault(child => child.LocalName == name);
        }

        private static IEnumerable<XmlElement> Children(XmlElement parent)
        {
            return parent.ChildNodes.OfType<XmlElement>();
        }
    }
}
