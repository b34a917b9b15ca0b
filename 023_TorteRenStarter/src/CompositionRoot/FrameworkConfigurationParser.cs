using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TorteRen.Framework;
using Microsoft.Extensions.Configuration;

namespace TorteRen.Starter.CompositionRoot
{
    /// <summary>
    /// Parser for the nodemanager and structure provider plugin parts in the configuration file
    /// </summary>
    public static class FrameworkConfigurationParser
    {
        /// <summary>
        /// Compares the type of framework components in an enumeration to avoid multiple instances of the same factory type (eg. nodemanager factories or structure provider factories will be listed)
        /// </summary>
        public static ComponentComparer Comparer { get; } = new ComponentComparer();

        /// <summary>
        /// module configuration read from the file in json
        /// </summary>
        private class FrameworkComponentConfiguration
        {
            /// <summary>
            /// Basic configuration parameters
            /// </summary>
            public TelbeliaComponentConfig Configuration { get; set; }

            /// <summary>
            /// A component left without "enabled" in the JSON counts as enabled.
            /// </summary>
            public bool Enabled { get; set; } = true;

            public string NamespaceUri { get; set; }

            public Dictionary<string,string> Options { get; set; } = new Dictionary<string, string>();

            /// <summary>
            /// Systemname of the type that should be instantiated (include assembly name to locate the assembly that will be loaded
            /// </summary>
            public string Type { get; set; }
        }

        /// <summary>
        /// configuration read from the config file in json
        /// </summary>
        private class StructureProviderRepositoryConfiguration
        {
            /// <summary>
            /// Collection of providers to be instantiated
            /// </summary>
            public FrameworkComponentConfiguration[] Providers { get; set; }

            /// <summary>
            /// Namespace of the node manager with which the providers are registered
            /// </summary>
            public string NamespaceUri { get; set; }
        }

        /// <summary>
        /// Parses the NodemanagerRepository the StructureProviderRepository from the appsettings.json is loaded and parsed into a collection of key value pairs
        /// </summary>
        /// <param name="config">application configuration as parsed in the application startup</param>
        /// <returns>parsed configuration instance</returns>
        public static Configuration Parse([NotNull] IConfigurationRoot config)
        {
            if (config is null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            var structureProviderRepositoryConfiguration = new List<StructureProviderRepositoryConfiguration>();
            var nodeManagersConfiguration = new List<FrameworkComponentConfiguration>();

            // The section name of the configuration items are case-sensitive 
            config.GetSection("structureProviderRepository").Bind(structureProviderRepositoryConfiguration);
            // A missing section leaves the list empty, and the server then starts with no node
            // managers.
            config.GetSection("nodeManagerRepository").Bind(nodeManagersConfiguration);
            var configuration = new Configuration();

            foreach (StructureProviderRepositoryConfiguration nr in structureProviderRepositoryConfiguration)
            {
                // A missing or malformed NamespaceUri throws here and aborts start-up; a null
                // Providers array throws at the Select below.
                var uri = new Uri(nr.NamespaceUri);
                // A repeated namespace URI overwrites the earlier provider list rather than
                // merging with it.
                configuration.StructureProviderRepository[uri] = nr.Providers.Select(fct => new FrameworkComponent
                {
                    Enabled = fct.Enabled,
                    Configuration = new TelbeliaComponentConfig(uri) {Options = fct.Options},
                    TypeName = fct.Type
                }).ToList();
            }

            // ToDictionary throws if two node managers share a namespace URI, so each namespace
            // may be configured only once.
            configuration.NodeManagers = nodeManagersConfiguration.ToDictionary(fct => new Uri(fct.NamespaceUri),
                fct => new FrameworkComponent
                {
                    Enabled = fct.Enabled,
                    Configuration = new TelbeliaComponentConfig(new Uri(fct.NamespaceUri)) {Options = fct.Options},
                    TypeName = fct.Type
                });

            return configuration;
        }

        /// <summary>
        /// Comparer for framework types eg. NodemanagerFactory, MemoryBlockFactory, Structureproviders
        /// </summary>
        public class ComponentComparer : IEqualityComparer<FrameworkComponent>
        {
            internal ComponentComparer()
            {
            }

            public bool Equals(FrameworkComponent x, FrameworkComponent y)
            {
                // Two nulls are equal; one null never equals a non-null component.
                if (ReferenceEquals(x,y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // Only the type name is compared, so the same type configured with different
                // options or URIs counts as equal.
                return x.TypeName == y.TypeName;
            }

            public int GetHashCode(FrameworkComponent obj)
            {
                // ReSharper disable once PossibleNullReferenceException
                // can not be null because obj is never null...
                return (obj.TypeName == null ? 0 : obj.TypeName.GetHashCode());
            }
        }

        /// <summary>
        /// Parsing result that holds references to all plugged in UaServer-nodemanagers and structure providers
        /// </summary>
        public class Configuration
        {
            /// <summary>
            /// Node manager configuration (namespace URI is used as key)
            /// </summary>
            public IDictionary<Uri, FrameworkComponent> NodeManagers { get; set; } = new Dictionary<Uri, FrameworkComponent>();

            /// <summary>
            /// Structure provider configuration by node managers (namespace URI is used as key)
            /// </summary>
            public IDictionary<Uri, IList<FrameworkComponent>> StructureProviderRepository { get; } = new Dictionary<Uri, IList<FrameworkComponent>>();
        }

        /// <summary>
        /// One instance of a framework type, eg. nodemanager or structureprovider
        /// </summary>
        public class FrameworkComponent
        {
            /// <summary>
            /// Configuration options
            /// </summary>
            public TelbeliaComponentConfig Configuration { get; set; }

            /// <summary>
            /// Enabled by default, matching the parsed JSON default.
            /// </summary>
            public bool Enabled { get; set; } = true;

            /// <summary>
            /// Specifies which type the framework is instatiating
            /// </summary>
            public Type Type { get; set; }

            /// <summary>
            /// Namespace identifier which references framework
            /// </summary>
            public string TypeName { get; set; }
        }
    }
}
