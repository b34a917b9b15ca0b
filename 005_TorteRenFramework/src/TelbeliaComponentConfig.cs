using System;
using System.Collections.Generic;

namespace TorteRen.Framework
{
    /// <summary>
    /// Component base config.
    /// </summary>
    public class TelbeliaComponentConfig
    {
        /// <summary>
        /// Option keys match regardless of case, so "Port" and "port" name one entry. A dictionary
        /// assigned later keeps whatever comparer it was built with.
        /// </summary>
        public TelbeliaComponentConfig(Uri namespaceUri)
        {
            NamespaceUri = namespaceUri;
        }

        /// <summary>
        /// Namespace the component should be instantiated.
        /// </summary>
        public Uri NamespaceUri { get; }

        /// <summary>
        /// Additional options.
        /// </summary>
        public IDictionary<string, string> Options { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
