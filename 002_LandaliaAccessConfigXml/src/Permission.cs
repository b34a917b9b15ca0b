/*
 * Holds one access grant read from an add element.
 */
using System;
using System.Xml.Serialization;

namespace Landalia.AccessConfigXml
{
    [Serializable]
    public class Permission
    {
        [XmlAttribute("permission")]
        public string GrantedPermission { get; set; }

        [XmlAttribute("userGroup")]
        public string Group { get; set; }

        /// <summary>
        /// If the minSampleRate attribute is absent, XmlSerializer leaves this at 0.
        /// </summary>
        [XmlAttribute("minSampleRate")]
        public int MinSamplingRate { get; set; }
    }
}
