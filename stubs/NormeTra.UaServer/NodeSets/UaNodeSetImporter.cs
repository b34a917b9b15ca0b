// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the UANodeSet XML importer (nodes, references, aliases, namespace remapping, values of built-in types and Argument extension objects).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    internal class UaNodeSetImporter
    {
        private const string TypesNamespace = "http://opcfoundation.org/UA/2008/02/Types.xsd";

        private static readonly Dictionary<string, uint> s_standardAliases = new Dictionary<string, uint>
        {
            { "References", 31 }, { "NonHierarchicalReferences", 32 }, { "HierarchicalReferences", 33 }, { "HasChild", 34 },
            { "Organizes", 35 }, { "HasEventSource", 36 }, { "HasModellingRule", 37 }, { "HasEncoding", 38 }, { "HasDescription", 39 },
            { "HasTypeDefinition", 40 }, { "GeneratesEvent", 41 }, { "Aggregates", 44 }, { "HasSubtype", 45 }, { "HasProperty", 46 },
            { "HasComponent", 47 }, { "HasNotifier", 48 }, { "HasOrderedComponent", 49 }, { "HasInterface", 17603 }, { "HasAddIn", 17604 },
            { "Boolean", 1 }, { "SByte", 2 }, { "Byte", 3 }, { "Int16", 4 }, { "UInt16", 5 }, { "Int32", 6 }, { "UInt32", 7 }, { "Int64", 8 },
            { "UInt64", 9 }, { "Float", 10 }, { "Double", 11 }, { "String", 12 }, { "DateTime", 13 }, { "Guid", 14 }, { "ByteString", 15 },
            { "XmlElement", 16 }, { "NodeId", 17 }, { "ExpandedNodeId", 18 }, { "StatusCode", 19 }, { "QualifiedName", 20 },
            { "LocalizedText", 21 }, { "Structure", 22 }, { "DataValue", 23 }, { "BaseDataType", 24 }, { "DiagnosticInfo", 25 },
            { "Number", 26 }, { "Integer", 27 }, { "UInteger", 28 }, { "Enumeration", 29 }, { "Duration", 290 }, { "UtcTime", 294 },
            { "LocaleId", 295 }, { "Argument", 296 }, { "IdType", 256 }, { "NodeClass", 257 }, { "NumericRange", 291 }, { "Time", 292 }
        };

        private readonly BaseNodeManager m_manager;
        private readonly ServerManager m_server;
        private readonly Dictionary<string, NodeId> m_aliases = new Dictionary<string, NodeId>();
        private readonly HashSet<Tuple<NodeId, NodeId, bool, NodeId>> m_references = new HashSet<Tuple<NodeId, NodeId, bool, NodeId>>();
        private readonly HashSet<NodeId> m_created = new HashSet<NodeId>();
        private ushort[] m_namespaceMapping = new ushort[] { 0 };

        public UaNodeSetImporter(BaseNodeManager manager)
        {
            m_manager = manager;
            m_server = manager.Server;
        }

        /// Imports every node of the nodeset; returns the nodes created.
        public IList<Node> Import(Stream stream)
        {
            XDocument document;
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true }))
            {
                document = XDocument.Load(reader);
            }

            XElement root = document.Root;
            if (root == null || root.Name.LocalName != "UANodeSet")
            {
                throw new StatusException(StatusCodes.BadDecodingError, "The document is not a UANodeSet.");
            }

            XNamespace ns = root.Name.Namespace;
            ReadNamespaces(root.Element(ns + "NamespaceUris"), ns);
            ReadAliases(root.Element(ns + "Aliases"), ns);

            List<KeyValuePair<Node, XElement>> created = new List<KeyValuePair<Node, XElement>>();
            foreach (XElement element in root.Elements())
            {
                Node node = CreateNode(element, ns);
                if (node == null)
                {
                    continue;
                }

                BaseNodeManager owner = m_server.FindNamespaceOwner(node.NodeId.NamespaceIndex) as BaseNodeManager ?? m_manager;
                if (owner.FindInMemoryNode(node.NodeId) != null)
                {
                    continue;
                }

                owner.AddNodeToTable(node);
                m_created.Add(node.NodeId);
                created.Add(new KeyValuePair<Node, XElement>(node, element));
            }

            foreach (KeyValuePair<Node, XElement> entry in created)
            {
                ReadReferences(entry.Key, entry.Value, ns);
            }

            foreach (KeyValuePair<Node, XElement> entry in created)
            {
                LinkReferenceTargets(entry.Key);
            }

            return created.Select(e => e.Key).ToList();
        }

        private void ReadNamespaces(XElement namespaceUris, XNamespace ns)
        {
            List<ushort> mapping = new List<ushort> { 0 };
            if (namespaceUris != null)
            {
                foreach (XElement uri in namespaceUris.Elements(ns + "Uri"))
                {
                    mapping.Add(m_manager.AddNamespaceUri(uri.Value.Trim()));
                }
            }
            m_namespaceMapping = mapping.ToArray();
        }

        private void ReadAliases(XElement aliases, XNamespace ns)
        {
            if (aliases == null)
            {
                return;
            }

            foreach (XElement alias in aliases.Elements(ns + "Alias"))
            {
                string name = (string)alias.Attribute("Alias");
                if (!String.IsNullOrEmpty(name))
                {
                    m_aliases[name] = ParseNodeId(alias.Value.Trim());
                }
            }
        }

        private Node CreateNode(XElement element, XNamespace ns)
        {
            Node node;
            switch (element.Name.LocalName)
            {
                case "UAObject":
                    node = new ObjectNode { EventNotifier = ReadByte(element, "EventNotifier", 0) };
                    break;
                case "UAVariable":
                    VariableNode variable = new VariableNode
                    {
                        DataType = ResolveNodeId((string)element.Attribute("DataType")) ?? WellKnownIds.BaseDataType,
                        ValueRank = ReadInt(element, "ValueRank", ValueRanks.Scalar),
                        AccessLevel = ReadByte(element, "AccessLevel", WellKnownIds.CurrentRead),
                        UserAccessLevel = ReadByte(element, "UserAccessLevel", ReadByte(element, "AccessLevel", WellKnownIds.CurrentRead)),
                        MinimumSamplingInterval = ReadDouble(element, "MinimumSamplingInterval", 0),
                        Historizing = ReadBool(element, "Historizing", false),
                        ArrayDimensions = ReadArrayDimensions((string)element.Attribute("ArrayDimensions"))
                    };
                    variable.Value = ReadValue(element.Element(ns + "Value"));
                    node = variable;
                    break;
                case "UAMethod":
                    node = new MethodNode { Executable = ReadBool(element, "Executable", true), UserExecutable = ReadBool(element, "UserExecutable", true) };
                    break;
                case "UAObjectType":
                    node = new ObjectTypeNode { IsAbstract = ReadBool(element, "IsAbstract", false) };
                    break;
                case "UAVariableType":
                    VariableTypeNode variableType = new VariableTypeNode
                    {
                        IsAbstract = ReadBool(element, "IsAbstract", false),
                        DataType = ResolveNodeId((string)element.Attribute("DataType")) ?? WellKnownIds.BaseDataType,
                        ValueRank = ReadInt(element, "ValueRank", ValueRanks.Scalar),
                        ArrayDimensions = ReadArrayDimensions((string)element.Attribute("ArrayDimensions"))
                    };
                    variableType.Value = ReadValue(element.Element(ns + "Value"));
                    node = variableType;
                    break;
                case "UADataType":
                    node = new DataTypeNode { IsAbstract = ReadBool(element, "IsAbstract", false) };
                    break;
                case "UAReferenceType":
                    node = new ReferenceTypeNode
                    {
                        IsAbstract = ReadBool(element, "IsAbstract", false),
                        Symmetric = ReadBool(element, "Symmetric", false),
                        InverseName = ReadLocalizedText(element.Element(ns + "InverseName"))
                    };
                    break;
                case "UAView":
                    node = new ViewNode { EventNotifier = ReadByte(element, "EventNotifier", 0), ContainsNoLoops = ReadBool(element, "ContainsNoLoops", false) };
                    break;
                default:
                    return null;
            }

            node.NodeId = ParseNodeId((string)element.Attribute("NodeId"));
            node.BrowseName = ParseBrowseName((string)element.Attribute("BrowseName"));
            node.DisplayName = ReadLocalizedText(element.Element(ns + "DisplayName")) ?? new LocalizedText(node.BrowseName?.Name);
            node.Description = ReadLocalizedText(element.Element(ns + "Description"));
            node.WriteMask = (uint)ReadDouble(element, "WriteMask", 0);
            node.UserWriteMask = (uint)ReadDouble(element, "UserWriteMask", 0);

            InstanceNode instance = node as InstanceNode;
            string parent = (string)element.Attribute("ParentNodeId");
            if (instance != null && !String.IsNullOrEmpty(parent))
            {
                instance.ParentNodeId = ParseNodeId(parent);
            }

            string methodDeclarationId = (string)element.Attribute("MethodDeclarationId");
            if (node is MethodNode && !String.IsNullOrEmpty(methodDeclarationId))
            {
                m_manager.SetInstanceDeclaration(node.NodeId, ParseNodeId(methodDeclarationId));
            }

            return node;
        }

        private void ReadReferences(Node node, XElement element, XNamespace ns)
        {
            XElement references = element.Element(ns + "References");
            if (references == null)
            {
                return;
            }

            lock (node.ReferenceTable)
            {
                foreach (XElement reference in references.Elements(ns + "Reference"))
                {
                    NodeId referenceTypeId = ResolveNodeId((string)reference.Attribute("ReferenceType"));
                    NodeId targetId = ParseNodeId(reference.Value.Trim());
                    bool isForward = ReadBool(reference, "IsForward", true);
                    if (NodeId.IsNull(referenceTypeId) || NodeId.IsNull(targetId))
                    {
                        continue;
                    }

                    if (m_references.Add(Tuple.Create(node.NodeId, referenceTypeId, !isForward, targetId)))
                    {
                        node.ReferenceTable.Add(new ReferenceNode { ReferenceTypeId = referenceTypeId, IsInverse = !isForward, TargetId = targetId });
                    }

                    if (isForward && referenceTypeId == WellKnownIds.HasTypeDefinition && node is InstanceNode typed)
                    {
                        typed.TypeDefinitionId = targetId;
                    }
                    else if (isForward && referenceTypeId == WellKnownIds.HasModellingRule && node is InstanceNode modelled)
                    {
                        modelled.ModellingRuleId = targetId;
                    }
                    else if (!isForward && referenceTypeId == WellKnownIds.HasSubtype && node is TypeNode type)
                    {
                        type.SuperTypeId = targetId;
                    }
                }
            }
        }

        /// Adds the opposite direction of each reference to its target when the target exists.
        private void LinkReferenceTargets(Node node)
        {
            foreach (ReferenceNode reference in node.FindAllReferences())
            {
                NodeId targetId = (NodeId)reference.TargetId;
                Node target = m_manager.FindNodeInServer(targetId);
                if (target == null)
                {
                    continue;
                }

                lock (target.ReferenceTable)
                {
                    if (!m_created.Contains(targetId))
                    {
                        target.ReferenceTable.Add(reference.ReferenceTypeId, !reference.IsInverse, node.NodeId);
                    }
                    else if (m_references.Add(Tuple.Create(targetId, reference.ReferenceTypeId, !reference.IsInverse, node.NodeId)))
                    {
                        target.ReferenceTable.Add(new ReferenceNode { ReferenceTypeId = reference.ReferenceTypeId, IsInverse = !reference.IsInverse, TargetId = node.NodeId });
                    }
                }

                if (reference.IsInverse && reference.ReferenceTypeId == WellKnownIds.HasSubtype && target is TypeNode && node is TypeNode subtype)
                {
                    subtype.SuperTypeId = targetId;
                }
            }
        }

        private NodeId ResolveNodeId(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            NodeId alias;
            if (m_aliases.TryGetValue(text, out alias))
            {
                return alias;
            }

            uint standard;
            if (s_standardAliases.TryGetValue(text, out standard))
            {
                return new NodeId(standard, 0);
            }

            return ParseNodeId(text);
        }

        /// Parses a NodeId of the file and maps its namespace index to the server's.
        private NodeId ParseNodeId(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            NodeId nodeId = NodeId.Parse(text.Trim());
            if (nodeId.NamespaceIndex == 0)
            {
                return nodeId;
            }

            return new NodeId(nodeId.IdType, nodeId.Identifier, MapNamespace(nodeId.NamespaceIndex));
        }

        private ushort MapNamespace(ushort fileIndex)
        {
            if (fileIndex < m_namespaceMapping.Length)
            {
                return m_namespaceMapping[fileIndex];
            }

            throw new StatusException(StatusCodes.BadNodeIdInvalid, "Namespace index " + fileIndex + " is not declared in the nodeset.");
        }

        private QualifiedName ParseBrowseName(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return QualifiedName.Null;
            }

            int colon = text.IndexOf(':');
            ushort fileIndex;
            if (colon > 0 && ushort.TryParse(text.Substring(0, colon), NumberStyles.None, CultureInfo.InvariantCulture, out fileIndex))
            {
                return new QualifiedName(text.Substring(colon + 1), MapNamespace(fileIndex));
            }

            return new QualifiedName(text, 0);
        }

        private static LocalizedText ReadLocalizedText(XElement element)
        {
            if (element == null)
            {
                return null;
            }

            XNamespace types = TypesNamespace;
            XElement text = element.Element(types + "Text");
            if (text != null)
            {
                return new LocalizedText((string)element.Element(types + "Locale"), text.Value);
            }

            return new LocalizedText((string)element.Attribute("Locale"), element.Value);
        }

        private static UInt32Collection ReadArrayDimensions(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            return new UInt32Collection(text.Split(',').Select(d => UInt32.Parse(d.Trim(), CultureInfo.InvariantCulture)));
        }

        private static bool ReadBool(XElement element, string name, bool defaultValue)
        {
            string text = (string)element.Attribute(name);
            return String.IsNullOrEmpty(text) ? defaultValue : XmlConvert.ToBoolean(text.ToLowerInvariant());
        }

        private static byte ReadByte(XElement element, string name, byte defaultValue)
        {
            string text = (string)element.Attribute(name);
            return String.IsNullOrEmpty(text) ? defaultValue : (byte)UInt32.Parse(text, CultureInfo.InvariantCulture);
        }

        private static int ReadInt(XElement element, string name, int defaultValue)
        {
            string text = (string)element.Attribute(name);
            return String.IsNullOrEmpty(text) ? defaultValue : Int32.Parse(text, CultureInfo.InvariantCulture);
        }

        private static double ReadDouble(XElement element, string name, double defaultValue)
        {
            string text = (string)element.Attribute(name);
            return String.IsNullOrEmpty(text) ? defaultValue : Double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// The value of a Value element: a built-in type, a ListOf built-in type, or (lists of) extension objects.
        private Variant ReadValue(XElement value)
        {
            XElement content = value?.Elements().FirstOrDefault();
            if (content == null)
            {
                return Variant.Null;
            }

            string name = content.Name.LocalName;
            try
            {
                if (name.StartsWith("ListOf", StringComparison.Ordinal))
                {
                    string elementType = name.Substring("ListOf".Length);
                    return ReadArray(elementType, content.Elements().ToList());
                }

                object scalar = ReadScalar(name, content);
                return scalar == null ? Variant.Null : new Variant(scalar);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                TraceBase<TraceStackModuleInfo>.Warning("Cannot read the value {0} of a nodeset node: {1}", name, e.Message);
                return Variant.Null;
            }
        }

        private Variant ReadArray(string elementType, List<XElement> elements)
        {
            switch (elementType)
            {
                case "Boolean": return new Variant(elements.Select(e => XmlConvert.ToBoolean(e.Value.Trim().ToLowerInvariant())).ToArray());
                case "SByte": return new Variant(elements.Select(e => SByte.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "Byte": return new Variant(elements.Select(e => Byte.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "Int16": return new Variant(elements.Select(e => Int16.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "UInt16": return new Variant(elements.Select(e => UInt16.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "Int32": return new Variant(elements.Select(e => Int32.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "UInt32": return new Variant(elements.Select(e => UInt32.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "Int64": return new Variant(elements.Select(e => Int64.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "UInt64": return new Variant(elements.Select(e => UInt64.Parse(e.Value, CultureInfo.InvariantCulture)).ToArray());
                case "Float": return new Variant(elements.Select(e => XmlConvert.ToSingle(e.Value)).ToArray());
                case "Double": return new Variant(elements.Select(e => XmlConvert.ToDouble(e.Value)).ToArray());
                case "String": return new Variant(elements.Select(e => e.Value).ToArray());
                case "DateTime": return new Variant(elements.Select(e => XmlConvert.ToDateTime(e.Value, XmlDateTimeSerializationMode.Utc)).ToArray());
                case "Guid": return new Variant(elements.Select(e => Guid.Parse(ReadGuidText(e))).ToArray());
                case "ByteString": return new Variant(elements.Select(e => Convert.FromBase64String(e.Value)).ToArray());
                case "LocalizedText": return new Variant(elements.Select(e => ReadLocalizedText(e)).ToArray());
                case "QualifiedName": return new Variant(elements.Select(e => ReadQualifiedName(e)).ToArray());
                case "NodeId": return new Variant(elements.Select(e => ReadNodeIdValue(e)).ToArray());
                case "ExtensionObject": return new Variant(elements.Select(e => ReadExtensionObject(e)).ToArray());
                case "Variant": return new Variant(elements.Select(e => ReadValue(e)).ToArray());
                default: return Variant.Null;
            }
        }

        private object ReadScalar(string type, XElement element)
        {
            string text = element.Value;
            switch (type)
            {
                case "Boolean": return XmlConvert.ToBoolean(text.Trim().ToLowerInvariant());
                case "SByte": return SByte.Parse(text, CultureInfo.InvariantCulture);
                case "Byte": return Byte.Parse(text, CultureInfo.InvariantCulture);
                case "Int16": return Int16.Parse(text, CultureInfo.InvariantCulture);
                case "UInt16": return UInt16.Parse(text, CultureInfo.InvariantCulture);
                case "Int32": return Int32.Parse(text, CultureInfo.InvariantCulture);
                case "UInt32": return UInt32.Parse(text, CultureInfo.InvariantCulture);
                case "Int64": return Int64.Parse(text, CultureInfo.InvariantCulture);
                case "UInt64": return UInt64.Parse(text, CultureInfo.InvariantCulture);
                case "Float": return XmlConvert.ToSingle(text);
                case "Double": return XmlConvert.ToDouble(text);
                case "String": return text;
                case "DateTime": return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
                case "Guid": return Guid.Parse(ReadGuidText(element));
                case "ByteString": return Convert.FromBase64String(text);
                case "XmlElement": return element.Elements().FirstOrDefault() == null ? null : ToXmlElement(element.Elements().First());
                case "NodeId": return ReadNodeIdValue(element);
                case "ExpandedNodeId": return new ExpandedNodeId(ReadNodeIdValue(element));
                case "StatusCode": return new StatusCode(UInt32.Parse(element.Elements().FirstOrDefault()?.Value ?? "0", CultureInfo.InvariantCulture));
                case "QualifiedName": return ReadQualifiedName(element);
                case "LocalizedText": return ReadLocalizedText(element);
                case "ExtensionObject": return ReadExtensionObject(element);
                default: return null;
            }
        }

        private static string ReadGuidText(XElement element)
        {
            XElement text = element.Elements().FirstOrDefault();
            return (text ?? element).Value.Trim();
        }

        private NodeId ReadNodeIdValue(XElement element)
        {
            XElement identifier = element.Elements().FirstOrDefault(e => e.Name.LocalName == "Identifier");
            return ParseNodeId((identifier ?? element).Value.Trim());
        }

        private QualifiedName ReadQualifiedName(XElement element)
        {
            XNamespace types = TypesNamespace;
            string name = (string)element.Element(types + "Name");
            string index = (string)element.Element(types + "NamespaceIndex");
            ushort namespaceIndex = String.IsNullOrEmpty(index) ? (ushort)0 : MapNamespace(UInt16.Parse(index, CultureInfo.InvariantCulture));
            return new QualifiedName(name, namespaceIndex);
        }

        /// Argument bodies become Argument objects; other bodies are kept as XML.
        private ExtensionObject ReadExtensionObject(XElement element)
        {
            XNamespace types = TypesNamespace;
            XElement typeId = element.Element(types + "TypeId");
            NodeId typeNodeId = typeId == null ? null : ReadNodeIdValue(typeId);
            XElement body = element.Element(types + "Body")?.Elements().FirstOrDefault();
            if (body == null)
            {
                return new ExtensionObject(typeNodeId);
            }

            if (body.Name.LocalName == "Argument")
            {
                Argument argument = new Argument
                {
                    Name = (string)body.Element(types + "Name"),
                    DataType = body.Element(types + "DataType") == null ? WellKnownIds.BaseDataType : ReadNodeIdValue(body.Element(types + "DataType")),
                    ValueRank = String.IsNullOrEmpty((string)body.Element(types + "ValueRank")) ? ValueRanks.Scalar : Int32.Parse((string)body.Element(types + "ValueRank"), CultureInfo.InvariantCulture),
                    Description = ReadLocalizedText(body.Element(types + "Description"))
                };

                XElement dimensions = body.Element(types + "ArrayDimensions");
                if (dimensions != null)
                {
                    argument.ArrayDimensions = new UInt32Collection(dimensions.Elements().Select(d => UInt32.Parse(d.Value, CultureInfo.InvariantCulture)));
                }

                return new ExtensionObject(argument);
            }

            return new ExtensionObject(typeNodeId, ToXmlElement(body));
        }

        private static XmlElement ToXmlElement(XElement element)
        {
            XmlDocument document = new XmlDocument();
            using (XmlReader reader = element.CreateReader())
            {
                document.Load(reader);
            }
            return document.DocumentElement;
        }
    }
}
