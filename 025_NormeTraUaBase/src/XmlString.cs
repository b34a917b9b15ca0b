using System;
using System.Text;
using System.Xml;

namespace NormeTra.UaBase
{
    #region XmlString Class
    /// <summary>
    /// Stores an xml string with namespace declarations.
    /// </summary>
    public class XmlString
        : IComparable, IFormattable, ICloneable
    {
        #region Static Members

        /// <summary>
        /// The Null value for the class.
        /// </summary>
        public static readonly XmlString Null = new XmlString();
        #endregion

        #region Private Members

        /// <summary>
        /// Null when built by the default constructor or from a null string or null bytes. Equals,
        /// CompareTo and IsNull treat null and empty alike as the unset value.
        /// </summary>
        private string m_xml;
        #endregion

        #region Public Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal XmlString()
        {
        }

        /// <summary>
        /// Converts an Xml document to a Xml string.
        /// </summary>
        public XmlString(XmlElement element)
        {
            // The element must not be null. Its OuterXml, including the element's own tag, is
            // stored.
            m_xml = element.OuterXml;
        }

        /// <summary>
        /// Stores the text in the xml string.
        /// </summary>
        /// <param name="xml">The xml value.</param>
        public XmlString(string xml)
        {
            // The text is stored as given without parsing, so it need not be well-formed until it
            // is converted to an XmlElement.
            this.m_xml = xml;
        }

        /// <summary>
        /// Stores the xml encoded by UTF-8 in the xml string.
        /// </summary>
        /// <param name="bytes">The xml encoded by UTF-8.</param>
        public XmlString(byte[] bytes)
        {
            m_xml = null;

            if (bytes != null)
            {
                // Decodes as UTF-8. A leading byte order mark, if present, stays in the string as
                // a character.
                m_xml = Encoding.UTF8.GetString(bytes);
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the value.
        /// </summary>
        public object Clone()
        {
            // immutable - only need to return the same object.
            return this;
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // check for null.
            if (obj == null)
            {
                return false;
            }

            // check for reference equality.
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // check the type of the other object.
            XmlString value = obj as XmlString;

            if (value == null)
            {
                return false;
            }

            // compare uninitialized values.
            if (String.IsNullOrEmpty(m_xml))
            {
                // A null string and an empty string count as the same unset value.
                return String.IsNullOrEmpty(value.m_xml);
            }

            // compare the strings.
            return m_xml.Equals(value.m_xml);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            // check for null value.
            if (m_xml == null)
            {
                return 0;
            }

            return m_xml.GetHashCode();
        }
        #endregion
        #region IComparable Members
        /// <summary>
        /// Compares this instance to a specified object.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // A null argument equals an unset value and ranks below a set one.
                if (String.IsNullOrEmpty(m_xml))
                {
                    return 0;
                }
                return 1;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return 0;
            }

            XmlString value = obj as XmlString;

            if (value == null)
            {
                return 1;
            }

            // check for null strings.
            if (String.IsNullOrEmpty(m_xml))
            {
                // Unset values sort before any value that has text.
                if (!String.IsNullOrEmpty(value.m_xml))
                {
                    return -1;
                }

                return 0;
            }

            // delegate comparison to String object.
            return m_xml.CompareTo(value.m_xml);
        }
        #endregion
        #region IFormattable Members
        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!String.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }

            // May return null when the value is unset.
            return m_xml;
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        public string Format()
        {
            return m_xml;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Determines whether the specified XmlString is null.
        /// </summary>
        public static bool IsNull(XmlString value)
        {
            if (value == null || value.m_xml == null || value.m_xml.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a XmlString to a byte[] encoded by UTF-8.
        /// </summary>
        public static explicit operator byte[](XmlString value)
        {
            // Null maps to null, while an empty string maps to a zero-length array.
            if (value == null || value.m_xml == null)
            {
                return null;
            }

            // access the UTF-8 encoder but omit the BOM
            UTF8Encoding encoding = new UTF8Encoding(true);
            // GetBytes never writes a preamble, so the result carries no BOM whatever the
            // constructor flag says.
            return  encoding.GetBytes(value.m_xml);
        }

        /// <summary>
        /// Converts a XmlString to a XML element.
        /// </summary>
        public static explicit operator XmlElement(XmlString value)
        {
            if (value == null || value.m_xml == null)
            {
                return null;
            }

            // Each conversion parses into a new document and returns its root, so changes to the
            // element do not affect this value.
            XmlDocument document = new XmlDocument();
            var reader = new System.IO.StringReader(value.m_xml);
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            // A DOCTYPE in the text causes an XmlException instead of being processed. Malformed
            // text throws as well.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.ValidationType = ValidationType.None;
            using (var nodeReader = System.Xml.XmlReader.Create(reader, settings))
            {
                document.Load(nodeReader);
            }
            return document.DocumentElement;
        }
        
        /// <summary>
        /// Converts a XmlElement to a XmlString.
        /// </summary>
        public static implicit operator XmlString(XmlElement value)
        {
            // A null element throws here, since the constructor reads OuterXml.
            return new XmlString(value);
        }

        /// <summary>
        /// Returns true if the value1 is equal to value2.
        /// </summary>
        public static bool operator==(XmlString value1, XmlString value2)
        {
            if (((object)value1) == null)
            {
                return (((object)value2) == null);
            }
            return value1.CompareTo(value2) == 0;
        }

        /// <summary>
        /// Returns true if the value1 is not equal to value2.
        /// </summary>
        public static bool operator!=(XmlString value1, XmlString value2)
        {
            return !(value1 == value2);
        }
        #endregion
    }
    #endregion
}
