using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Landalia.AccessConfigXml
{
    /// <summary>
    /// Root of the XML document; every element and attribute lives in the given namespace.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [XmlRoot(ElementName = "opcUaAccess", Namespace = "http://www.landalia.com", IsNullable = false)]
    public sealed class UserRightsConfiguration
    {
        [XmlArray(ElementName = "descriptors", IsNullable = false)]
        [XmlArrayItem(typeof(NodeDescriptor), ElementName = "node", IsNullable = false)]
        public NodeDescriptor[] Descriptors { get; set; }

        [XmlArray(ElementName = "permittedTo", IsNullable = false)]
        [XmlArrayItem(typeof(string), ElementName = "serialNumber", IsNullable = false)]
        public string[] SerialNumbers { get; set; }

        /// <summary>
        /// Parsed as an xs:date, so only the date part is read and the time is midnight.
        /// </summary>
        [XmlAttribute("validBefore", DataType = "date")]
        public DateTime ValidBefore { get; set; }

        /// <summary>
        /// Gets or sets the date from which this license is valid, inclusive. Note that you can set this to null.
        /// </summary>
        [XmlIgnore]
        public DateTime? ValidFrom { get; set; }
        
        /// <summary>
        /// Gets or sets the date from which this license is valid, inclusive. Note that this cannot be null. 
        /// DateTime.MinValue is supplied if ValidFrom is null.
        /// </summary>
        [XmlAttribute("validFrom", DataType = "date")]
        public System.DateTime ValidFromValue
        {
            // An absent ValidFrom yields DateTime.MinValue here, which is why the serializer must
            // be told to skip it.
            get
            {
                return this.ValidFrom.GetValueOrDefault();
            }
            set
            {
                this.ValidFrom = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer reads this by name and omits the validFrom attribute when it returns
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidFromValueSpecified 
        {
            get
            {
                return this.ValidFrom.HasValue;
            }
        }
    }
}
