using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Implementation;
using ModuleInfo = TorteRen.ProConOS.TraceModule.ModuleInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcConfigParser
    {
        public PlcConfigParser()
        {
            this.XmlConfigList = new List<PlcXmlConfig>();
        }

        /// <summary>
        ///     Node of the config where from the tree starts
        /// </summary>
        private ObjectNode ConfigNode { get; set; }

        /// <summary>
        ///     List of PlcXmlConfig to give it to the datasource
        /// </summary>
        private List<PlcXmlConfig> XmlConfigList { get; }

        /// <summary>
        ///     Entry Point for the Parser
        ///     Manipulates the PLC tree with the IStructure
        /// </summary>
        /// <param name="path">path dc/resource</param>
        /// <param name="config">cfg</param>
        /// <param name="nodeManager">Node Manager</param>
        /// <param name="parentNode">Root Node</param>
        /// <returns></returns>
        public List<PlcXmlConfig> CreateConfig(string path, string config, IFrameworkNodeManager nodeManager, ObjectNode parentNode)
        {
            // Add as a child to the start node
            ConfigNode = nodeManager.CreateObject(parentNode.NodeId, new QualifiedName(config.Substring(0, config.Length - 4), nodeManager.DefaultNamespaceIndex),
                ObjectTypeIds.BaseObjectType, ReferenceTypeIds.Organizes, null, null);

            // The config node has already been created at this point, so a missing file still
            // leaves an empty node in the tree.
            if (!System.IO.File.Exists(Path.Combine(path, config)))
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning("file did not exist:{0} ", Path.Combine(path, config));
                return new List<PlcXmlConfig>();
            }
            else
            {
                // Just get the first node that is Relevlant for the parsing
                XmlNode node = GetPlcConfig(Path.Combine(path, config)).SelectSingleNode("*");

                //Get the config within the child-node
                GetConfig(node, nodeManager, ConfigNode);

                return XmlConfigList;
            }
        }

        /// <summary>
        ///     Hierarchical function to parse the XML tree
        /// </summary>
        /// <param name="root">Recursive parameter to parse through the tree</param>
        /// <param name="nodeManager">Nodemanager to manipulate the nodes</param>
        /// <param name="parentNode">Recursive parameter to parse through the tree</param>
        private void GetConfig(XmlNode root, IFrameworkNodeManager nodeManager, ObjectNode parentNode)
        {
            ObjectNode tonode;

            while (true)
            {
                if (!(root is XmlElement))
                {
                    break;
                }

                if (root.HasChildNodes)
                {
                    // Reuses an existing child with the same name so the same section is not added
                    // twice; the 7 passed here is the namespace index for the lookup.
                    tonode = nodeManager.FindNodeByBrowsePath<ObjectNode>(parentNode.NodeId, new string[] { root.Name }, 7)
                             ?? nodeManager.CreateObject(parentNode.NodeId, new QualifiedName(root.Name), ObjectTypeIds.BaseObjectType, ReferenceTypeIds.HasComponent, null, null);

                    // Only elements that have children are added; empty top-level elements are
                    // skipped.
                    SetConfigCaller(root, nodeManager, tonode);
                }

                if (root.NextSibling != null)
                {
                    root = root.NextSibling;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        ///     Gets the whole pcl config file and loads it to be parsed
        /// </summary>
        /// <param name="config">The name of the .cfg file</param>
        /// <returns>Returns the XML</returns>
        private XmlDocument GetPlcConfig(string config)
        {
            // XmlResolver is null so that external entities and DTDs are never fetched.
            xml = new XmlDocument();
            xml.PreserveWhitespace = false;
            xml.XmlResolver = null;
            try
            {
                xml.Load(config);
            }
            catch (Exception ex)
            {
                // If loading fails, the empty document is returned; SelectSingleNode then gives
                // null, GetConfig does nothing and the list comes back empty.
                LandaliaLoggerTemplate<ModuleInfo>.Warning(ex, $"Cannot load xml file: {config}");
            }
            return xml;
        }

        public struct PlcXmlConfig
        {
            public NodeId Parent;
            public string Name;
            public string Value;
        }

        private XmlDocument xml;

        /// <summary>
        ///     Function to insert into the tree and XmlConfigList
        /// </summary>
        /// <param name="node">Node to add to the PLC-Tree</param>
        /// <param name="nodeManager">manipulate the nodes</param>
        /// <param name="objectNode">Current node at one point in the tree</param>
        /// <param name="counter">Counter for multiple existing childs</param>
        /// <returns></returns>
        private ObjectNode SetConfig(XmlNode node, IFrameworkNodeManager nodeManager, ObjectNode objectNode, int counter)
        {
            // Only detects that a sibling with the same name exists; that node itself is not
            // reused.
            var nodeId = nodeManager.Server.TranslateBrowsePathToNodeId(objectNode.NodeId, new string[] { node.Name });
            var nNode = nodeManager.Server.FindNode<ObjectNode>(nodeId);

            // Add it to the ndoe Tree with a suffix in complex Systems if multiple ControllerConfigurations need to be added

            nNode = nodeManager.CreateObject(objectNode.NodeId, nNode != null
                    ? new QualifiedName($@"{node.Name}_{counter}", nodeManager.DefaultNamespaceIndex)
                    : new QualifiedName(node.Name, nodeManager.DefaultNamespaceIndex),
                ObjectTypeIds.BaseObjectType, ReferenceTypeIds.HasComponent, null, null);

            //Check if there are childs to add
            if (node.Attributes?.Count > 0)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    PlcXmlConfig config = new PlcXmlConfig
                    {
                        Parent = nNode.NodeId,
                        Name = node.Attributes[i].Name,
                        Value = node.Attributes[i].Value
                    };

                    XmlConfigList.Add(config);
                }
            }

            //Check if there is a value to add
            if (!string.IsNullOrEmpty(node.Value))
            {
                PlcXmlConfig config = new PlcXmlConfig
                {
                    Parent = nNode.NodeId,
                    Name = node.Name,
                    Value = node.Value
                };

                XmlConfigList.Add(config);
            }
            return nNode;
        }

        /// <summary>
        ///     a helper to iterate over all Childnodes to get all subchilds from PLC
        /// </summary>
        /// <param name="node">start node for the recursive iterate</param>
        /// <param name="nodeManager">to maniupate the nodes</param>
        /// <param name="objectNode"></param>
        private void SetConfigCaller(XmlNode node, IFrameworkNodeManager nodeManager, ObjectNode objectNode)
        {
            int counter = 0;

            if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Comments get no node, and they do not advance the counter.
                    // Text content is recorded as the value of the enclosing element.
                    if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                    {
                        XmlConfigList.Add(new PlcXmlConfig
                        {
                            Parent = objectNode.NodeId,
                            Name = node.Name,
                            Value = child.Value
                        });
                    }
                    else if (!child.Name.Equals("#comment"))
                    {
                        // Create the Substructure of the PLC
                        var pNode = SetConfig(child, nodeManager, objectNode, counter);
                        counter++;

                        if (child.HasChildNodes)
                        {
                            SetConfigCaller(child, nodeManager, pNode);
                        }
                    }
                }
            }
        }
    }
}
