/*
 * Builds in-memory address-space nodes for objects found in a data source repository below a
 * configured start path. StartupInternal supplies an ObjectStructureParameter as the default
 * parameter and creates the root node. CreateAsync then checks the root node and start path. On a
 * worker task it queries the repository, builds the folder hierarchy and subscribes HandleChange
 * to structure changes. For each object, CreateObjectDataNode creates a node typed from the
 * object's component, binds its variables and adds a machinery component. The FlatHierarchy option
 * makes every folder lookup resolve to the root node, so objects sit directly under it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer.Model;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// The <see cref="InMemoryObjectStructureProvider"/> is a <see cref="IStructureProvider"/> that generates in memory
    /// structure of the objects
    /// </summary>
    /// <seealso cref="InMemoryStructureProvider"/>
    [UsedImplicitly]
    public class InMemoryObjectStructureProvider : InMemoryStructureProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InMemoryObjectStructureProvider"/> class.
        /// </summary>
        /// <param name="dataSourceRepository">The data source.</param>
        /// <param name="clock">Instance of <see cref="IClock"/>.</param>
        public InMemoryObjectStructureProvider(IDataSourceRepository dataSourceRepository, IClock clock, TelbeliaComponentConfig configuration) 
            : base(dataSourceRepository, clock, configuration)
        {
        }

        public override Task CreateAsync()
        {
            // Started before the checks so the elapsed time logged in the finally block covers the
            // query, the hierarchy build and the subscription.
            var sw = Clock.StartNewStopwatch();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(DisplayName + " started.", GetType().Name + ".CreateAsync"); 
            // Both guards return an already completed task, so a caller awaiting it sees success
            // even though nothing was built.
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
            // Exceptions from the query, hierarchy build or subscription surface through the
            // returned task, after the finally block has logged.
            return Task.Run(() =>
            {
                try
                {
                    // Depth -1 is passed as it stands.
                    IEnumerable<IDataInfo> infos = DataSourceRepository.Query(rootAddress, -1);
                    CreateFolderHierarchy(infos);
                    // The subscription is kept in Subscription and only set after the initial
                    // hierarchy exists, with the "*" filter and the flag set to true.
                    Subscription = DataSourceRepository.WatchStructureChanges(
                        rootAddress,
                        DataSourceChangeTypes.All,
                        "*",
                        true).Subscribe(HandleChange);
                }
                finally
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", $"{GetType().Name}.CreateAsync");
                }
            });
        }

        protected static ExpandedNodeId GetComponentType(ComponentInfo component)
        {
            return component.GetComponentType();
        }

        protected override ObjectNode CreateObjectDataNode(NodeId parent, IObjectDataInfo objectDataInfo)
        {
            // The node gets an empty LocalizedText and null as its last argument.
            ObjectNode objectNode = NodeManager.CreateObject(parent,
                objectDataInfo.BrowseName,
                GetComponentType(objectDataInfo.Component),
                ReferenceToComponentTypeId,
                new LocalizedText(),
                null);
            
            BindVariables(objectNode, objectDataInfo.Component);
            // Every call passes this same fixed node id, whatever the object's parent is.
            AddMachineryComponent(objectDataInfo.Component, objectNode, Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC);
            return objectNode;
        }
        
        protected class ObjectStructureParameter : StructureParameter
        {
            /// <summary>
            /// Caches the parsed "FlatHierarchy" option; it stays null while the option is missing
            /// or unparsable, so parsing is retried on each read.
            /// </summary>
            private bool? flatHierarchy;
            private bool defaultFlatHierarchy = true;

            public ObjectStructureParameter(TelbeliaComponentConfig configuration) 
                : base(configuration, null)
            {
                // Nodes created with this parameter get a 500 ms minimum sampling interval.
                MinimumSamplingInterval = TimeSpan.FromMilliseconds(500);
            }

            public bool FlatHierarchy
            {
                get
                {
                    if (flatHierarchy == null)
                    {
                        string value;
                        bool newFlat;
                        // Example: "false" caches false; "no" fails bool.TryParse, so the getter
                        // returns the default (true) and parses again next time.
                        if (Configuration.Options.TryGetValue("FlatHierarchy", out value) && bool.TryParse(value, out newFlat))
                            flatHierarchy = newFlat;
                    }
                    return flatHierarchy ?? defaultFlatHierarchy;
                }
                // The setter only changes the fallback; a parsed configuration value still takes
                // precedence.
                set { defaultFlatHierarchy = value; }
            }
        }

        protected override ObjectNode GetOrCreateFolderNode(DataAddress folderAddress, string browseName, LocalizedText displayName,
            string description)
        {
            // The cast throws InvalidCastException if Parameter is any other StructureParameter
            // type, such as one passed in as defaultParameter.
            if (!((ObjectStructureParameter)Parameter).FlatHierarchy)
                return base.GetOrCreateFolderNode(folderAddress, browseName, displayName, description);
            // In flat mode every folder address maps to the existing root node, so no folder nodes
            // are created.
            return NodeManager.Server.FindNode<ObjectNode>(RootNodeId);
        }

        protected override NodeId GetParentFolder(DataAddress address)
        {
            if (!((ObjectStructureParameter)Parameter).FlatHierarchy)
                return base.GetParentFolder(address);
            return RootNodeId;
        }

        protected override void StartupInternal(StructureParameter defaultParameter)
        {
            if (Configuration == null)
                throw new InvalidOperationException("The objects structure provider is not properly initialized ! The parameters are missing!");
            // The root node is created after the base startup so the parameter's BrowseName and
            // ParentNodeId are available.
            base.StartupInternal(defaultParameter ?? new ObjectStructureParameter(Configuration));
            RootNode = GetOrCreateRootNode(Parameter.BrowseName, Parameter.ParentNodeId);
        }
    }
}
