#region Using Directives
using System;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
#endregion

namespace NormeTra.UaBase
{
    /// <summary>
    /// Contains a list of Server Capabilities and there description.
    /// </summary>
    public class ServerCapabilities : IEnumerable<ServerCapability>
    {
        /// <summary>
        /// Create a new instance of a ServerCapabilities object.
        /// Loads the description from an embedded Resource (.txt file).
        /// </summary>
        public ServerCapabilities() 
        {
            Load();
        }
        private List<ServerCapability> m_capabilities;

        /// <summary>
        /// Returns an enumerator.
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator<ServerCapability> GetEnumerator()
        {
            if (m_capabilities == null)
            {
                List<ServerCapability> empty = new List<ServerCapability>();
                return empty.GetEnumerator();
            }

            return m_capabilities.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator.
        /// </summary>
        /// <returns>Enumerator</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Parses a server capability string (comma seperated list) and returns the capabilities as a list.
        /// </summary>
        /// <param name="capabilities">The capabilities.</param>
        /// <returns></returns>
        public static List<string> Parse(string capabilities)
        {
            List<string> ids = new List<string>();

            // A null or empty input gives an empty list. Items are trimmed and empty ones dropped,
            // keeping order and duplicates: " A, ,B ," gives ["A", "B"].
            if (!String.IsNullOrEmpty(capabilities))
            {
                capabilities = capabilities.Trim();
                string[] items = capabilities.Split(new char[] { ',' });

                for (int ii = 0; ii < items.Length; ii++)
                {
                    string id = items[ii].Trim();

                    if (!String.IsNullOrEmpty(id))
                    {
                        ids.Add(id);
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Formats a server capability list as a string.
        /// </summary>
        /// <param name="capabilities">The capabilities.</param>
        /// <returns></returns>
        public static string Format(IList<string> capabilities)
        {
            StringBuilder buffer = new StringBuilder();

            if (capabilities != null && capabilities.Count > 0)
            {
                foreach (string capability in capabilities)
                {
                    // Entries must not be null. Blank entries are skipped, so no empty item or
                    // doubled comma is written: ["A", " ", "B "] gives "A,B".
                    string id = capability.Trim();

                    if (!String.IsNullOrEmpty(id))
                    {
                        if (buffer.Length > 0)
                        {
                            buffer.Append(",");
                        }

                        buffer.Append(id);
                    }
                }
            }

            return buffer.ToString();
        }
        
        /// <summary>
        /// Loads the description from an embedded Resource (.txt file).
        /// </summary>
        public void Load()
        {
            Load(null);
        }

        /// <summary>
        /// Loads the description.
        /// </summary>
        /// <param name="istrm">The istrm.</param>
        public void Load(Stream istrm)
        {
            List<ServerCapability> capabilities = new List<ServerCapability>();

            if (istrm == null)
            {
                Assembly assembly = PlatformUtils.GetAssembly(typeof(NodeId));

                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    // Takes the first manifest resource in the assembly holding NodeId whose name
                    // ends with ServerCapabilities.txt, ignoring case. If there is none, the list
                    // ends up empty.
                    if (resourceName.EndsWith("ServerCapabilities.txt", StringComparison.OrdinalIgnoreCase))
                    {
                        istrm = assembly.GetManifestResourceStream(resourceName);
                        break;
                    }
                }
            }

            if (istrm != null)
            {
                StreamReader reader = new StreamReader(istrm);

                try
                {
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // Splits at the first comma only, so the description may itself contain
                        // commas. Lines without a comma, including blank ones, are skipped, and
                        // duplicate ids are kept.
                        int index = line.IndexOf(',');

                        if (index >= 0)
                        {
                            string id = line.Substring(0, index).Trim();
                            string description = line.Substring(index + 1).Trim();
                            capabilities.Add(new ServerCapability() { Id = id, Description = description });
                        }
                    }
                }
                finally
                {
                    // Closing the reader also closes the underlying stream, including one passed
                    // in by the caller.
                    reader.Close();
                }
            }

            // This is assigned only after the whole stream is read, so a failure while reading
            // leaves the previous list in place.
            m_capabilities = capabilities;
        }


        /// <summary>
        /// Return the server capability which has the specified id (short name)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ServerCapability Find(string id)
        {
            if(id != null && m_capabilities != null)
            {
                foreach (ServerCapability cCap in m_capabilities)
                {
                    // The match is exact and case-sensitive, and the first entry wins when ids
                    // repeat.
                    if (cCap.Id == id)
                    {
                        return cCap;
                    }
                }
            }

            return null;
        }
    }
}
