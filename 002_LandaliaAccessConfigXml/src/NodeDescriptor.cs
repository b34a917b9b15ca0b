/*
 * Maps one XML node element, linking a browse path and data address to its permissions.
 */
using System;
using System.Xml.Serialization;

namespace Landalia.AccessConfigXml
{
    [Serializable]
    public class NodeDescriptor
    {
        [XmlAttribute("browsePath")]
        public string BrowsePath { get; set; }

        [XmlAttribute("dataAddress")]
        public string DataAddress { get; set; }

        /// <summary>
        /// Each add child under the permissions element becomes one Permission entry.
        /// </summary>
        [XmlArray(ElementName = "permissions")]
        [XmlArrayItem(typeof(Permission), ElementName = "add", IsNullable = false)]
        public Permission[] Permissions { get; set; }
    }
}
