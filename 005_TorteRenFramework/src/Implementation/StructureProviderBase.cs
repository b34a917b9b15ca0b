/*
 * Base for structure providers. It holds the clock, data source repository and configuration
 * handed in by the constructor, plus a StructureParameter that StartupInternal replaces during
 * startup. Subclasses must implement Startup. The reconfiguration hooks and CreateAsync do nothing
 * unless overridden, and Shutdown only logs. DisplayName combines the formatted type name with the
 * browse name and the root node id.
 */
using System;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource;
using NormeTra.UaBase;
using static TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.Implementation
{
    public abstract class StructureProviderBase : IStructureProvider
    {
        protected TelbeliaComponentConfig Configuration;

        protected StructureProviderBase(IDataSourceRepository dataSourceRepository, IClock clock,
                                        TelbeliaComponentConfig configuration)
        {
            this.Clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.DataSourceRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            // Unlike clock and repository, configuration is not null-checked; StartupInternal
            // falls back to a fixed configuration when it is null.
            this.Configuration = configuration;
        }

        public virtual string DisplayName
        {
            get
            {
                if (this.Parameter.BrowseName == null)
                {
                    return TraceHelper.GetFormattedName(this.GetType());
                }

                // The root's string identifier is prefixed only when it differs from the browse
                // name. For example, root id "Robot" and browse name "Arm" give "Name(Robot.Arm)",
                // while root id "Arm" gives "Name(Arm)".
                if (this.RootNodeId.IdType == IdType.String && this.RootNodeId.Identifier.ToString() != this.Parameter.BrowseName)
                {
                    return $"{TraceHelper.GetFormattedName(this.GetType())}({this.RootNodeId.Identifier}.{this.Parameter.BrowseName})";
                }

                return $"{TraceHelper.GetFormattedName(this.GetType())}({this.Parameter.BrowseName})";
            }
        }

        protected NodeId FolderTypeId { get; set; } = ObjectTypeIds.FolderType;
        /// <summary>
        /// Placeholder used until StartupInternal assigns the real parameter; its options come from
        /// a configuration built only from a fixed URI.
        /// </summary>
        protected StructureParameter Parameter { get; private set; } = new StructureParameter(new TelbeliaComponentConfig(new Uri("http://vendor.example/opcuaserver/robotics")));

        protected NodeId ReferenceToComponentTypeId { get; set; } = ReferenceTypeIds.HasComponent;

        protected NodeId ReferenceToSubFolderTypeId { get; set; } = ReferenceTypeIds.Organizes;

        public virtual void BeforeReconfig()
        {
        }

        public virtual void AfterReconfig()
        {
        }

        public abstract void Startup(IStructureProviderManager frameworkNodeManager);

        public virtual void Shutdown()
        {
            ProgramFlow("<-- " + this.DisplayName);
        }

        public virtual Task CreateAsync()
        {
            return Task.CompletedTask;
        }

        protected IClock Clock { get; }

        protected IDataSourceRepository DataSourceRepository { get; }

        protected ObjectNode RootNode { get; set; }

        /// <summary>
        /// Keeps only the scheme and absolute path, so host, port, user info, query and fragment
        /// are dropped from the folder address.
        /// </summary>
        protected static DataAddress GetPureFolderAddress(DataAddress address)
        {
            var addressUriBuilder = new UriBuilder
            {
                Scheme = address.Scheme,
                Host = string.Empty,
                Path = address.AbsolutePath
            };

            return new DataAddress(addressUriBuilder.Uri);
        }

        /// <summary>
        /// Same reduction as the DataAddress overload, applied to a start path URI.
        /// </summary>
        protected static DataAddress GetPureFolderAddress(Uri parameterStartPath)
        {
            var addressUriBuilder = new UriBuilder
            {
                Scheme = parameterStartPath.Scheme,
                Host = string.Empty,
                Path = parameterStartPath.AbsolutePath
            };

            return new DataAddress(addressUriBuilder.Uri);
        }

        protected virtual void StartupInternal(StructureParameter defaultParameter)
        {
            // An explicit parameter wins. Otherwise one is built from this provider's
            // configuration, or from the fixed fallback configuration.
            this.Parameter = defaultParameter ?? new StructureParameter(this.Configuration ?? new TelbeliaComponentConfig(new Uri("http://vendor.example/opcuaserver/robotics")));
        }

        /// <summary>
        /// Before a root node exists this reports ObjectsFolder, which DisplayName then compares
        /// against the browse name.
        /// </summary>
        protected NodeId RootNodeId => this.RootNode?.NodeId ?? ObjectIds.ObjectsFolder;
    }
}
