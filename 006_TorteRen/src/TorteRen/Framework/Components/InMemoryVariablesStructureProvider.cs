/*
 * Builds in-memory address-space nodes for variables found in a data source repository below a
 * configured start path. StartupInternal sets the folder type and default
 * VariableStructureParameter, then creates the root node. CreateAsync validates the root node and
 * start path. On a worker task it queries the repository up to MaxDepth, builds the folder
 * hierarchy and subscribes HandleChange to structure changes using the parameter's Filter. Each
 * variable becomes a binding, loses current-write access unless the parameter is writable, and is
 * bound to a node together with its child variables. Any binding failure is rethrown as an
 * InvalidOperationException naming the variable and its parent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer.Model;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// The <see cref="InMemoryVariablesStructureProvider"/> is a <see cref="IStructureProvider"/> that generates in memory
    /// structure of the variables
    /// </summary>
    /// <seealso cref="InMemoryStructureProvider"/>
    [UsedImplicitly]
    public class InMemoryVariablesStructureProvider : InMemoryStructureProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InMemoryVariablesStructureProvider"/> class.
        /// </summary>
        /// <param name="dataSourceRepository">The data source.</param>
        /// <param name="clock">Instance of <see cref="IClock"/>.</param>
        public InMemoryVariablesStructureProvider(IDataSourceRepository dataSourceRepository, IClock clock, TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
        }

        public override Task CreateAsync()
        {
            var sw = Clock.StartNewStopwatch();
            if (RootNodeId == ObjectIds.ObjectsFolder)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                    $"The RootNodeId of {DisplayName} is still the default the {ObjectIds.ObjectsFolder}! ");
                return Task.CompletedTask;
            }
            if (Parameter.StartPath == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The start path for " + DisplayName + " is not defined! ");
                return Task.CompletedTask;
            }
            var rootAddress = new DataAddress(Parameter.StartPath);
            // Logged only after validation, so skipped runs produce a warning or error but no
            // start entry.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{DisplayName} {rootAddress} started.", GetType().Name + ".CreateAsync");

            return Task.Run(() =>
            {
                try
                {
                    // The cast is inside the try, so an InvalidCastException from a different
                    // parameter type still reaches the finally log.
                    VariableStructureParameter param = (VariableStructureParameter)Parameter;
                    IEnumerable<IDataInfo> infos = DataSourceRepository.Query(rootAddress, param.MaxDepth);
                    CreateFolderHierarchy(infos);
                    Subscription = DataSourceRepository.WatchStructureChanges(
                        rootAddress,
                        DataSourceChangeTypes.All,
                        param.Filter,
                        param.MaxDepth > 0).Subscribe(HandleChange);
                }
                finally
                {  
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{DisplayName} {rootAddress} finished {sw.ElapsedMilliseconds}[ms].", $"{GetType().Name}.CreateAsync");
                }
            });
        }

        protected override VariableNode CreateVariableDataNode(NodeId parent, IVariableInfo variable)
        {
            if (variable == null)
                throw new ArgumentNullException(nameof(variable));
            VariableBinding varP = variable.CreateBinding();
            // With no parameter, or a parameter that is not Writable, the binding is exposed
            // without current-write access.
            if (Parameter == null || !Parameter.Writable)
                varP.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite);
            try
            {
                var varNode = BindVariable(parent, varP, true);
                if (varNode != null)
                {
                    // Child variables are added starting at level 0 below the new node.
                    AddChildrenVariables(varNode, varP, 0);
                }
                else
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        $"The variable binding {varP} can not bind to a variable node!");
                    // This exception is caught by the handler below and wrapped again, so callers
                    // receive an outer InvalidOperationException with this one as its inner
                    // exception.
                    throw new InvalidOperationException($"The variable binding {varP} can not bind to a variable node!");
                }
                return varNode;
            }
            catch (Exception e)
            {
                // The type shown is the generic OPC type's name when present, otherwise the source
                // data type's name.
                throw new InvalidOperationException($"Can not bind to variable {varP.BrowseName} : {(varP.GenericOpcType?.Name.Name ?? varP.SourceDataType.Name)} of {parent}!", e);
            }
        }

        protected class VariableStructureParameter : StructureParameter
        {
            private int? maxDepth;
            private bool? virtualBrowse;

            /// <summary>
            /// Defaults to "*" and is not read from Options here, so only code that sets it changes
            /// the watch filter.
            /// </summary>
            public string Filter { get; set; } = "*";

            public VariableStructureParameter(TelbeliaComponentConfig configuration)
                : base(configuration, null)
            {
            }

            public int MaxDepth
            {
                get
                {
                    if (maxDepth == null)
                    {
                        string value;
                        int newDepth;
                        // Example: "5" caches 5; "abc" leaves the cache null, so the getter
                        // returns 100 and parses again on each read.
                        if (Options.TryGetValue("MaxDepth", out value) && int.TryParse(value, out newDepth))
                            maxDepth = newDepth;
                    }
                    return maxDepth ?? 100;
                }
            }

            public bool VirtualBrowse
            {
                get
                {
                    if (virtualBrowse == null)
                    {
                        string value;
                        bool newVirtualBrowse;
                        // A missing or unparsable value caches false, so unlike MaxDepth this
                        // option is evaluated only once; bool.TryParse accepts "True" or "true".
                        virtualBrowse = Options.TryGetValue("VirtualBrowse", out value) && bool.TryParse(value, out newVirtualBrowse) &&
                                        newVirtualBrowse;
                    }
                    return virtualBrowse.Value;
                }
            }
        }

        protected override void StartupInternal(StructureParameter defaultParameter)
        {
            // Set before the Configuration check and before base startup; it needs NodeManager and
            // its server to be available already.
            FolderTypeId = Landalia.UaLandaliaManagement.ObjectTypeIds.VariablesFolderType.ToNodeId(NodeManager.Server.NamespaceUris);
            if (Configuration == null)
                throw new InvalidOperationException("The variables structure provider is not properly initialized ! The parameters are missing!");
            base.StartupInternal(defaultParameter ?? new VariableStructureParameter(Configuration));
            // A null BrowseName throws an InvalidOperationException without a message instead of
            // creating a root node.
            RootNode = GetOrCreateRootNode(Parameter.BrowseName ?? throw new InvalidOperationException(), Parameter.ParentNodeId);
        }
    }
}
