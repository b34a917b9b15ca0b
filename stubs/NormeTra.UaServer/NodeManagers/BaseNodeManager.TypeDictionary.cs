// Stand-in for the OPC UA server SDK (NormeTra.UaServer): type dictionaries and generic data types created at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        private static readonly NodeId s_xmlSchemaTypeSystem = new NodeId(92u, 0);
        private static readonly NodeId s_opcBinarySchemaTypeSystem = new NodeId(93u, 0);
        private static readonly NodeId s_dataTypeDictionaryType = new NodeId(72u, 0);
        private static readonly NodeId s_dataTypeDescriptionType = new NodeId(69u, 0);
        private static readonly NodeId s_dataTypeEncodingType = new NodeId(76u, 0);
        private static readonly NodeId s_structure = new NodeId(22u, 0);
        private static readonly NodeId s_enumeration = new NodeId(29u, 0);
        private static readonly NodeId s_localizedText = new NodeId(21u, 0);
        private static readonly NodeId s_byteString = new NodeId(15u, 0);
        private static readonly NodeId s_string = new NodeId(12u, 0);

        private readonly List<SchemaBuilder> m_schemaBuilders = new List<SchemaBuilder>();

        /// Creates the binary and XML dictionary variables below the type systems and returns the builder for the types that follow.
        public SchemaBuilder CreateTypeDictionary(RequestContext context, CreateTypeDictionarySettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            if (!String.IsNullOrEmpty(settings.NamespaceUriForNodes))
            {
                // the dictionary's types are nodes of this namespace, owned by this manager.
                AddNamespaceUri(settings.NamespaceUriForNodes);
            }

            SchemaBuilder builder = new SchemaBuilder(settings);
            CreateDictionaryNode(context, s_opcBinarySchemaTypeSystem, settings.BinaryDictionaryNodeId, settings.BrowseName, settings.NamespaceUriForSchema);
            CreateDictionaryNode(context, s_xmlSchemaTypeSystem, settings.XmlDictionaryNodeId, settings.BrowseName, settings.NamespaceUriForSchema);

            lock (m_schemaBuilders)
            {
                m_schemaBuilders.Add(builder);
            }
            return builder;
        }

        /// Adds the DataType node (with its encodings and dictionary entries) of a generic enumeration or structure.
        public void CreateGenericDataType(RequestContext context, GenericDataType dataType, ushort namespaceIndex)
        {
            if (dataType == null || dataType.Name == null || NodeId.IsNull(dataType.DataTypeId))
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "The data type needs a name and a DataTypeId.");
            }

            NodeId dataTypeId = ExpandedNodeId.ToNodeId(dataType.DataTypeId, Server.NamespaceUris);
            if (FindNodeInServer(dataTypeId) != null)
            {
                throw new StatusException(StatusCodes.BadNodeIdExists, "The data type " + dataTypeId + " exists already.");
            }

            string namespaceUri = namespaceIndex < Server.NamespaceUris.Count ? Server.NamespaceUris[namespaceIndex] : null;
            SchemaBuilder builder;
            lock (m_schemaBuilders)
            {
                builder = m_schemaBuilders.LastOrDefault(b => b.NamespaceUriForNodes == namespaceUri) ?? m_schemaBuilders.LastOrDefault();
            }

            ushort browseNameIndex = (ushort)Math.Max(0, Server.NamespaceUris.IndexOf(namespaceUri));
            DataTypeNode node = new DataTypeNode
            {
                NodeId = dataTypeId,
                BrowseName = new QualifiedName(dataType.Name.Name, browseNameIndex),
                DisplayName = new LocalizedText(dataType.Name.Name)
            };

            GenericStructureDataType structure = dataType as GenericStructureDataType;
            NodeId superTypeId = structure != null ? s_structure : s_enumeration;
            node.SuperTypeId = superTypeId;
            node.ReferenceTable.Add(WellKnownIds.HasSubtype, true, superTypeId);
            GetOwner(dataTypeId).AddNodeToTable(node);
            AddReference(context, superTypeId, WellKnownIds.HasSubtype, false, dataTypeId, true);

            List<Node> added = new List<Node> { node };
            if (dataType is GenericEnumeratedDataType enumeration)
            {
                VariableNode enumStrings = new VariableNode
                {
                    NodeId = new NodeId(dataTypeId.Identifier + "_EnumStrings", dataTypeId.NamespaceIndex),
                    BrowseName = new QualifiedName("EnumStrings", 0),
                    DisplayName = new LocalizedText("EnumStrings"),
                    TypeDefinitionId = WellKnownIds.PropertyType,
                    DataType = s_localizedText,
                    ValueRank = ValueRanks.OneDimension,
                    Value = new Variant(enumeration.Select(v => new LocalizedText(v.Name)).ToArray())
                };
                enumStrings.ReferenceTable.Add(WellKnownIds.HasTypeDefinition, false, WellKnownIds.PropertyType);
                GetOwner(enumStrings.NodeId).AddNodeToTable(enumStrings);
                AddReference(context, dataTypeId, WellKnownIds.HasProperty, false, enumStrings.NodeId, true);
                added.Add(enumStrings);
            }
            else if (structure != null)
            {
                added.Add(CreateEncodingNode(context, dataTypeId, structure.BinaryEncodingNodeId, "Default Binary", builder?.Settings.BinaryDictionaryNodeId, dataType.Name.Name));
                added.Add(CreateEncodingNode(context, dataTypeId, structure.XmlEncodingNodeId, "Default XML", builder?.Settings.XmlDictionaryNodeId, dataType.Name.Name));
            }

            builder?.AddType(dataType);
            AfterNodesAdded(context, added.Where(n => n != null).ToList());
        }

        private void CreateDictionaryNode(RequestContext context, NodeId typeSystemId, NodeId dictionaryId, QualifiedName browseName, string namespaceUri)
        {
            if (NodeId.IsNull(dictionaryId) || FindNodeInServer(dictionaryId) != null || FindNodeInServer(typeSystemId) == null)
            {
                return;
            }

            // The dictionary variable's value stays null in this stub, and nothing the schema
            // builder collects is written into it. Under OPC UA, the value of a DataTypeDictionary
            // variable is a ByteString holding the dictionary's schema document.
            VariableNode dictionary = new VariableNode
            {
                NodeId = dictionaryId,
                BrowseName = browseName,
                DisplayName = new LocalizedText(browseName?.Name),
                TypeDefinitionId = s_dataTypeDictionaryType,
                DataType = s_byteString,
                Value = Variant.Null
            };
            dictionary.ReferenceTable.Add(WellKnownIds.HasTypeDefinition, false, s_dataTypeDictionaryType);
            GetOwner(dictionaryId).AddNodeToTable(dictionary);
            AddReference(context, typeSystemId, WellKnownIds.HasComponent, false, dictionaryId, true);

            VariableNode namespaceUriProperty = new VariableNode
            {
                NodeId = new NodeId(dictionaryId.Identifier + "_NamespaceUri", dictionaryId.NamespaceIndex),
                BrowseName = new QualifiedName("NamespaceUri", 0),
                DisplayName = new LocalizedText("NamespaceUri"),
                TypeDefinitionId = WellKnownIds.PropertyType,
                DataType = s_string,
                Value = new Variant(namespaceUri)
            };
            GetOwner(namespaceUriProperty.NodeId).AddNodeToTable(namespaceUriProperty);
            AddReference(context, dictionaryId, WellKnownIds.HasProperty, false, namespaceUriProperty.NodeId, true);
        }

        private Node CreateEncodingNode(RequestContext context, NodeId dataTypeId, ExpandedNodeId encodingId, string name, NodeId dictionaryId, string typeName)
        {
            if (NodeId.IsNull(encodingId))
            {
                return null;
            }

            ObjectNode encoding = new ObjectNode
            {
                NodeId = ExpandedNodeId.ToNodeId(encodingId, Server.NamespaceUris),
                BrowseName = new QualifiedName(name, 0),
                DisplayName = new LocalizedText(name),
                TypeDefinitionId = s_dataTypeEncodingType
            };
            encoding.ReferenceTable.Add(WellKnownIds.HasTypeDefinition, false, s_dataTypeEncodingType);
            GetOwner(encoding.NodeId).AddNodeToTable(encoding);
            AddReference(context, dataTypeId, WellKnownIds.HasEncoding, false, encoding.NodeId, true);

            if (!NodeId.IsNull(dictionaryId) && FindNodeInServer(dictionaryId) != null)
            {
                VariableNode description = new VariableNode
                {
                    NodeId = new NodeId(dictionaryId.Identifier + "_" + typeName, dictionaryId.NamespaceIndex),
                    BrowseName = new QualifiedName(typeName, dictionaryId.NamespaceIndex),
                    DisplayName = new LocalizedText(typeName),
                    TypeDefinitionId = s_dataTypeDescriptionType,
                    DataType = s_string,
                    Value = new Variant(typeName)
                };
                if (FindNodeInServer(description.NodeId) == null)
                {
                    description.ReferenceTable.Add(WellKnownIds.HasTypeDefinition, false, s_dataTypeDescriptionType);
                    GetOwner(description.NodeId).AddNodeToTable(description);
                    AddReference(context, dictionaryId, WellKnownIds.HasComponent, false, description.NodeId, true);
                    AddReference(context, encoding.NodeId, new NodeId(39u, 0), false, description.NodeId, true);
                }
            }

            return encoding;
        }
    }
}
