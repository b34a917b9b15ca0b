/*
 * Abstract base for server node managers that carry a component configuration. Startup checks that
 * a configuration exists, registers the configured namespace URI and stores its index, logging
 * entry and exit with a per-instance Guid. The nested parameter class reads node id options from
 * the configuration's option map on first use and caches them.
 */
using System;

using TorteRen.Core.Trace;
using NormeTra.UaBase;
using NormeTra.UaServer;

// ReSharper disable InconsistentNaming

namespace TorteRen.Framework.Components.Implementation
{
    public abstract class NodeMangerParameterBase : BaseNodeManager
    {
        /// <summary>
        /// No namespaces go to the base here; the configured one is added later in Startup.
        /// </summary>
        protected NodeMangerParameterBase( NormeTra.UaServer.ServerManager server, TelbeliaComponentConfig configuration )
            : base( server, Array.Empty<string>() )
        {
            Configuration = configuration;
        }

        public string DefaultNamespaceUri { get; private set; } = string.Empty;

        /// <summary>
        /// Only used to tell instances apart in log lines.
        /// </summary>
        protected Guid Guid { get; } = Guid.NewGuid();

        protected TelbeliaComponentConfig Configuration { get; }

        protected bool IsDisposed { get;
            private set; }

        /// <summary>
        /// Created on first access; without a configuration, the parameterless instance yields
        /// defaults.
        /// </summary>
        protected NodeManagerParameter Parameter
            => parameter ??
               ( parameter = Configuration != null ? new NodeManagerParameter( Configuration ) : new NodeManagerParameter() );

        private NodeManagerParameter parameter;

        public override void Startup()
        {
            // The constructor accepts a null configuration, so Startup is where that case is
            // rejected.
            if( Configuration == null )
            {
                throw new InvalidOperationException( "The node manager is not properly initialized ! The parameters are missing!" );
            }

            DefaultNamespaceUri = Configuration.NamespaceUri.OriginalString;

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow( $"=> { nameof( NodeMangerParameterBase ) } '{ GetType().Name }' Startup for Namespace '{ DefaultNamespaceUri }' - { Guid }" );

            base.Startup();
            // Assigned after base startup, so the index is only meaningful once Startup has
            // returned.
            DefaultNamespaceIndex = AddNamespaceUri( DefaultNamespaceUri );

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow( $"<= { nameof( NodeMangerParameterBase ) } '{ GetType().Name }' Startup for Namespace '{ DefaultNamespaceUri }' index { DefaultNamespaceIndex } - { Guid }" );
        }

        protected override void Dispose( bool disposing )
        {
            // Makes repeated Dispose calls no-ops, so base.Dispose runs once.
            if( IsDisposed ) return;
            IsDisposed = true;

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info( $"=> { nameof( NodeMangerParameterBase ) } '{ GetType().Name }' Dispose for Namespace { DefaultNamespaceUri } - { Guid }" );
            base.Dispose( disposing );
        }

        protected class NodeManagerParameter
        {
            public NodeManagerParameter( TelbeliaComponentConfig configuration )
            {
                this.configuration = configuration ?? throw new ArgumentNullException( nameof( configuration ) );
            }

            public NodeManagerParameter()
            {
            }

            public bool NodeIdAutoGenerationEnabled
            {
                get
                {
                    // Without a configuration the flag is cached as false.
                    if( configuration == null ) return ( nodeIdAutoGenerationEnabled = false ) ?? false;

                    // True only if the option exists and parses as true, e.g. "True" gives true,
                    // while "yes" or a missing key gives false; the result is cached, so later
                    // option changes are ignored.
                    return (bool)( nodeIdAutoGenerationEnabled ??
                                   ( nodeIdAutoGenerationEnabled =
                                     configuration.Options.TryGetValue( nameof( NodeIdAutoGenerationEnabled ), out string enabled )
                                     && bool.TryParse( enabled, out bool parsedSuccessfully )
                                     && parsedSuccessfully ) );
                }
            }

            public IdType NodeIdType
            {
                get
                {
                    if( nodeIdType != null ) return (IdType)nodeIdType;

                    // An explicit option wins and is parsed case-insensitively, e.g. "numeric"
                    // gives Numeric; otherwise String is chosen when auto-generation is off and
                    // Numeric when it is on, and the choice is cached.
                    if( configuration != null
                        && configuration.Options.TryGetValue( nameof( NodeIdType ), out string type ) && Enum.TryParse( type, true,
                            out IdType enumType ) )
                    {
                        return (IdType)( nodeIdType = enumType );
                    }
                    else if( NodeIdAutoGenerationEnabled == false )
                    {
                        return (IdType)( nodeIdType = IdType.String );
                    }
                    else
                    {
                        return (IdType)( nodeIdType = IdType.Numeric );
                    }
                }
            }

            private readonly TelbeliaComponentConfig configuration;

            private bool? nodeIdAutoGenerationEnabled;

            private IdType? nodeIdType;
        }
    }
}
