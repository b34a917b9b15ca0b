#region Using Directives
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
#endregion

namespace NormeTra.UaBase
{
    /// <summary>
    /// A collection of XmlElements.
    /// </summary>
    [CollectionDataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", Name = "ListOfXmlElement", ItemName = "XmlElement")]
    public class XmlElementCollection : List<XmlString>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection with the default
        /// </summary>
        public XmlElementCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified list of values.
        /// </summary>
        public XmlElementCollection(IEnumerable<XmlString> values)
            : base(values)
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public XmlElementCollection(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
        public static implicit operator XmlElementCollection(XmlString[] values)
        {
            // A null array yields an empty collection, so the implicit conversion never produces
            // null.
            if (values != null)
            {
                // The elements are copied into a new list, so the array and the collection can
                // change independently.
                return new XmlElementCollection(values);
            }

            return new XmlElementCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        /// <param name="values">The values.</param>
        public static explicit operator XmlString[](XmlElementCollection values)
        {
            // A null collection yields a zero-length array instead of null.
            if (values != null)
            {
                return values.ToArray();
            }

            return new XmlString[0];
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            return new XmlElementCollection(this);
        }
        #endregion
    }
}
