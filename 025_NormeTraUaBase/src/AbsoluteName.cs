using System;
using System.Text;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Uniquely identifies a Namespace in a URI instead of an index.
    /// </summary>
    public class AbsoluteName
    {
        #region Constructor
        /// <summary>
        /// Initializes the object with a NamespaceUri of http://opcfoundation.org/UA/
        /// </summary>
        /// <param name="name"></param>
        public AbsoluteName(string name)
        {   
            Name = name;
            // Namespaces.OpcUa is the default namespace for names built with a name only.
            NamespaceUri = Namespaces.OpcUa;
        }

        /// <summary>
        /// Initializes the object with specified Name and NamespaceUri.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="namespaceUri"></param>
        public AbsoluteName(string name, string namespaceUri)
        {
            Name = name;
            NamespaceUri = namespaceUri;
        }

        /// <summary>
        /// Gets NamespaceUri in AbsoluteName.
        /// </summary>
        public string NamespaceUri { get; private set; }

        /// <summary>
        /// Gets Name in AbsoluteName.
        /// </summary>
        public string Name { get; private set; }
        #endregion

        /// <summary>
        /// Calls <see cref="ToQualifiedName(AbsoluteName,NamespaceTable)"/>
        /// </summary>
        /// <param name="namespaceUris"></param>
        /// <returns></returns>
        public QualifiedName ToQualifiedName(NamespaceTable namespaceUris)
        {
            return ToQualifiedName(this, namespaceUris);
        }

        /// <summary>
        /// Converts an AbsoluteName to a QualifiedName given a NamespaceTable.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="namespaceUris"></param>
        /// <returns></returns>
        public static QualifiedName ToQualifiedName(AbsoluteName input, NamespaceTable namespaceUris)
        {
            if (namespaceUris == null)
            {
                throw new ArgumentNullException("namespaceUris");
            }

            if (input == null)
            {
                // A null input becomes QualifiedName.Null rather than throwing; only a null table
                // throws.
                return QualifiedName.Null;
            }

            // The index is cast to ushort, so any table position above 65535 would wrap.
            int index = namespaceUris.IndexOf(input.NamespaceUri);

            if (index < 0)
            {
                // The exception message shows the table, not the URI that failed to map.
                throw new ArgumentException(
                    "Cannot map URI to a namespace index: " + namespaceUris, "namespaceUris");
            }

            return new QualifiedName(input.Name, (ushort)index);
        }

        /// <summary>
        /// Converts an Array of AbsoluteNames to an Array of QualifiedNames
        /// </summary>
        /// <param name="input"></param>
        /// <param name="namespaceUris"></param>
        /// <returns></returns>
        public static QualifiedName[] ToQualifiedNames(IList<AbsoluteName> input, NamespaceTable namespaceUris)
        {
            if (input == null || input.Count == 0)
            {
                // An empty or null list gives an empty array, never null, so callers can index and
                // loop without checks.
                return new QualifiedName[0];
            }

            QualifiedName[] output = new QualifiedName[input.Count];

            for (int ii = 0; ii < input.Count; ii++)
            {
                // A single unmapped URI throws and aborts the whole conversion; no partial result
                // is returned.
                output[ii] = ToQualifiedName(input[ii], namespaceUris);
            }

            return output;
        }

        /// <summary>
        /// Converts and array of an array of AbsoluteNames to an array of an array of QualifiedNames.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="namespaceUris"></param>
        /// <returns></returns>
        public static QualifiedName[][] ToQualifiedNames(IList<AbsoluteName[]> input, NamespaceTable namespaceUris)
        {
            if (input == null || input.Count == 0)
            {
                return new QualifiedName[0][];
            }

            QualifiedName[][] output = new QualifiedName[input.Count][];

            for (int ii = 0; ii < input.Count; ii++)
            {
                output[ii] = ToQualifiedNames(input[ii], namespaceUris);
            }
            return output;
        }

        #region ToString
        /// <summary>
        /// Converts an AbsoluteName to a String representation.
        /// </summary>
        public static string ToString(AbsoluteName input, NamespaceTable namespaceUris)
        {
            if (namespaceUris == null)
            {
                throw new ArgumentNullException("namespaceUris");
            }

            if (input == null)
            {
                return string.Empty;
            }

            int index = namespaceUris.IndexOf(input.NamespaceUri);

            if (index < 0)
            {
                throw new ArgumentException(
                    "Cannot map URI to a namespace index: " + namespaceUris,
                    "namespaceUris");
            }

            return new QualifiedName(input.Name, (UInt16)index).ToString();
        }

        /// <summary>
        /// Converts a list of AbsoluteName to a String representation.
        /// </summary>
        public static string ToString(IList<AbsoluteName> input, NamespaceTable namespaceUris)
        {
            if (input == null || input.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder buffer = new StringBuilder();

            for (int ii = 0; ii < input.Count; ii++)
            {
                // Every element gets a leading "/", so two names give "/a/b". A null entry adds
                // "/" followed by nothing.
                buffer.Append("/");
                buffer.Append(ToString(input[ii], namespaceUris));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Converts an array of a list of AbsoluteName to an array of String representations.
        /// </summary>
        public static string[] ToString(IList<AbsoluteName[]> input, NamespaceTable namespaceUris)
        {
            if (input == null || input.Count == 0)
            {
                return new string[0];
            }

            string[] output = new string[input.Count];

            for (int ii = 0; ii < input.Count; ii++)
            {
                output[ii] = ToString(input[ii], namespaceUris);
            }

            return output;
        }
        #endregion

        #region ToString - QualifiedName
        /// <summary>
        /// Formats a path as a string.
        /// </summary>
        /// <param name="browseNames">The BrowseNames.</param>
        /// <returns>A string with the formatted browse path.</returns>
        public static string ToString(params QualifiedName[] browseNames)
        {
            StringBuilder buffer = new StringBuilder();

            if (browseNames != null)
            {
                for (int ii = 0; ii < browseNames.Length; ii++)
                {
                    // Unlike the AbsoluteName overload, the separator goes only between names, so
                    // the result has no leading "/".
                    if (ii > 0)
                    {
                        buffer.Append("/");
                    }

                    buffer.Append(browseNames[ii]);
                }
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Formats a browse path as a string.
        /// </summary>
        /// <param name="browsePath">The browse path.</param>
        /// <returns>A string with the formatted browse path.</returns>
        public static string ToString(IList<QualifiedName> browsePath)
        {
            StringBuilder buffer = new StringBuilder();

            if (browsePath != null)
            {
                for (int ii = 0; ii < browsePath.Count; ii++)
                {
                    if (ii > 0)
                    {
                        buffer.Append("/");
                    }

                    buffer.Append(browsePath[ii]);
                }
            }

            return buffer.ToString();
        }
        #endregion

        #region Parsing Methods

        /// <summary>
        /// Parses a "/" seperated path string into a qulifiedname array.
        /// </summary>
        /// <param name="browsePath">The browse path.</param>
        /// <returns></returns>
        public static QualifiedName[] ToQualifiedNames(string browsePath)
        {
            return ToQualifiedNames(browsePath, null, null);
        }

        /// <summary>
        /// Parses a "/" seperated path string into a qulifiedname array.
        /// </summary>
        /// <param name="browsePath">The browse path.</param>
        /// <param name="sourceTable">The source table.</param>
        /// <param name="targetTable">The optional target table.</param>
        /// <returns></returns>
        public static QualifiedName[] ToQualifiedNames(string browsePath, StringTable sourceTable, StringTable targetTable)
        {
            List<QualifiedName> list = new List<QualifiedName>();

            int start = 0;

            // A null browsePath throws here; only an empty string gives an empty array.
            for (int ii = 0; ii < browsePath.Length; ii++)
            {
                // skip any leading '/'.
                if (browsePath[ii] == '/')
                {
                    // Repeated slashes produce no empty names; the segment is parsed only once
                    // start has moved past them.
                    if (ii - start == 0)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                while (start < ii && browsePath[start] == '/') start++;

                if (start < ii)
                {
                    QualifiedName qname = QualifiedName.Parse(browsePath.Substring(start, ii - start), sourceTable, targetTable);
                    list.Add(qname);
                }

                start = ii;
            }

            // Any separators before the final segment are skipped, and a segment of any length,
            // including one character, is parsed.
            while (start < browsePath.Length && browsePath[start] == '/') start++;

            if (start < browsePath.Length)
            {
                QualifiedName qname = QualifiedName.Parse(browsePath.Substring(start, browsePath.Length - start), sourceTable, targetTable);
                list.Add(qname);
            }

            return list.ToArray();
        }
        #endregion
    }
}
