/*
 * Builds and keeps current an OPC UA address space for one PLC from the data infos that a variable
 * source reports. CreateAsync subscribes to the source's change stream and then runs
 * CreateAndSetup under setupLock on a background task, and each later change runs the same rebuild
 * on a pool thread. A rebuild deletes the previous PLC node and the data types registered for it,
 * reinitialises and queries the source, then recreates PLC1 under DeviceSet with a CPU_1 resource,
 * its tasks and program instances, and one variable node per data info. Reconfiguration closes the
 * source before it and reinitialises it after.
 */
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using TorteRen.ProConOS.Configuration;
using TorteRen.ProConOS.DataSource;
using TorteRen.ProConOS.PLCopen;
using Landalia.Reactive;
using OpcFoundation.UaDi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NormeTra.UaBase;
using NormeTra.UaServer;
using ObjectIds = OpcFoundation.UaDi.ObjectIds;
using ObjectTypeIds = TorteRen.ProConOS.PLCopen.ObjectTypeIds;
using ReferenceTypeIds = NormeTra.UaBase.ReferenceTypeIds;

namespace TorteRen.ProConOS
{
    /// <summary>
    /// Structure provider whose node tree is built in memory and rebuilt as a whole whenever the
    /// variable source reports changed data infos.
    /// </summary>
    [UsedImplicitly]
    public sealed class ProConOSProvider : InMemoryStructureProvider
    {
        private readonly Core.Configuration.IEnvironment environment;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        private readonly ProConOSVariableSource variableSource;
        /// <summary>
        /// Handle of the change subscription; set inside the task started by CreateAsync and
        /// disposed in Shutdown.
        /// </summary>
        private IDisposable changedDataInfoObservable;
        /// <summary>
        /// Root PLC object of the last build. It stays null until a build reaches the PLC1 lookup,
        /// and the next build uses it to know which tree to delete.
        /// </summary>
        private ObjectNode plcNode;
        /// <summary>
        /// Held by the first build and by every change-triggered rebuild, so two builds never edit
        /// the node tree at the same time.
        /// </summary>
        private readonly object setupLock = new object();

        /// <summary>
        /// The variable source is resolved from the repository by its profile. If the repository
        /// returns another source type, the cast throws InvalidCastException, and a null result
        /// throws ArgumentNullException, so variableSource is set once a provider exists.
        /// </summary>
        public ProConOSProvider([NotNull] IDataSourceRepository dataSourceRepository, IClock clock, [NotNull] Core.Configuration.IEnvironment environment, ITelbeliaUserAccessManager userAccessManager, [CanBeNull] TelbeliaComponentConfig configuration) : base(dataSourceRepository, clock, configuration)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.userAccessManager = userAccessManager;
            variableSource = (ProConOSVariableSource) dataSourceRepository.GetDataSource(ProConOSVariableSourceProfile.Instance);
            if (variableSource == null)
            {
                throw new ArgumentNullException(nameof(variableSource));
            }
        }

        /// <summary>
        /// Reopens the source first and only then lets the base class finish the reconfiguration;
        /// this pairs with BeforeReconfig.
        /// </summary>
        public override void AfterReconfig()
        {
            variableSource?.Init();
            base.AfterReconfig();
        }

        /// <summary>
        /// Closes the source before the base class starts reconfiguring.
        /// </summary>
        public override void BeforeReconfig()
        {
            variableSource?.Close();
            base.BeforeReconfig();
        }

        /// <summary>
        /// Returns at once with a pool task that subscribes and runs the first build. Exceptions
        /// thrown while subscribing or during the first build are logged and not rethrown, so the
        /// returned task completes normally, and the elapsed time is logged in every case.
        /// </summary>
        public override Task CreateAsync()
        {
            // The stopwatch starts before Task.Run, so the logged time includes the wait for a
            // pool thread.
            IStopwatch sw = Clock.StartNewStopwatch();
            TraceModule.ProgramFlow(DisplayName + " started.");
            return Task.Run(() =>
            {
                try
                {
                    // The subscription is made before the first build, so a change raised while
                    // that build runs also triggers a rebuild; the rebuild runs on a pool thread,
                    // not on the thread that raised the change and may hold the channel, and waits
                    // on setupLock until the running build has finished.
                    changedDataInfoObservable = variableSource.ChangedDataInfos().Subscribe(infos => Task.Run(() =>
                    {
                        lock (setupLock)
                        {
                            CreateAndSetup();
                        }
                    }));
                    lock (setupLock)
                    {
                        CreateAndSetup();
                    }
                }
                catch (Exception ex)
                {
                    TraceModule.Error(ex, "Error on creating ProConOS structure!");
                }
                finally
                {
                    TraceModule.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", GetType().Name + ".CreateAsync");
                }
            });
        }

        /// <summary>
        /// The subscription is disposed first so that changes reported from then on queue no
        /// further rebuild. After that the source is closed and the node manager is dropped before
        /// the base class shuts down.
        /// </summary>
        public override void Shutdown()
        {
            changedDataInfoObservable?.Dispose();
            variableSource?.Close();
            NodeManager = null;
            base.Shutdown();
        }

        /// <summary>
        /// Adds extra Organizes references from folders under the PLC node to a global variable,
        /// chosen by the prefix of its browse name. The variable stays a child of GlobalVars and
        /// also becomes reachable from that folder. For example, PLCMODE_RUN gets a reference from
        /// Diagnostic. If the folder is missing, the reference is skipped silently.
        /// </summary>
        private void AddGvReferences(IDataInfo dataInfo, VariableNode variableNodeId)
        {
            if (dataInfo.BrowseName.StartsWith("PLCDEBUG") || dataInfo.BrowseName.StartsWith("PLCMODE"))
            {
                ObjectNode objNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(plcNode.NodeId, new[] { "Diagnostic" }, 7);
                if (objNode != null)
                {
                    NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, objNode.NodeId, ReferenceTypeIds.Organizes, false, variableNodeId.NodeId, false);
                }
            }

            if (dataInfo.BrowseName.StartsWith("PDD_KRC_"))
            {
                ObjectNode objNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(plcNode.NodeId, new[] { "ConfigVars" }, 7);
                if (objNode != null)
                {
                    NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, objNode.NodeId, ReferenceTypeIds.Organizes, false, variableNodeId.NodeId, false);
                }
            }

            if (dataInfo.BrowseName.StartsWith("bSPOC_"))
            {
                ObjectNode objNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(plcNode.NodeId, new[] { "AccessVars" }, 7);
                if (objNode != null)
                {
                    NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, objNode.NodeId, ReferenceTypeIds.Organizes, false, variableNodeId.NodeId, false);
                }
            }
        }

        /// <summary>
        /// Binds three fixed values onto the PLC node: the manufacturer taken from the
        /// environment's company name, a device manual path and a model string.
        /// </summary>
        private void AddPlcProperties()
        {
            BindVariable(plcNode, "Manufacturer", environment.CompanyName, false);
            BindVariable(plcNode, "DeviceManual", "D:\\LANDALIA_OPT\\ProConOS 4-1\\DOC", false);
            BindVariable(plcNode, "Model", "ProConOS 4-1", false);
        }

        /// <summary>
        /// Undoes the previous build. It deletes the PLC node, then unregisters, under the source's
        /// scheme, every generic type in the type repository that has a data type id. A bad delete
        /// status is only traced, and any exception is logged and swallowed, so the rebuild goes on
        /// even when cleanup failed.
        /// </summary>
        private void ClearPlcStructure(ObjectNode parentNode)
        {
            try
            {
                StatusCode statusCode = NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, parentNode.NodeId, true);
                if (statusCode.IsBad())
                {
                    TraceModule.ProgramFlow("can't delete node in ClearPlcStructure");
                }

                if (variableSource.TypeRepository?.GenericTypes != null)
                {
                    foreach (var generictype in variableSource.TypeRepository.GenericTypes.Where(pair => pair.Value.DataTypeId != null))
                    {
                        NodeManager.RemoveDataType(generictype.Value.Name.Name, variableSource.SourceProfile.Scheme);
                    }
                }
            }
            catch (Exception e)
            {
                TraceModule.Error(e, "Unexpected error!");
            }
        }

        /// <summary>
        /// Full rebuild, always called with setupLock held. The order matters: the old tree is
        /// cleared before Init and Query; PLC1 and CPU_1 exist before configuration values and
        /// tasks are bound; tasks are created before variables, so program instances already carry
        /// their ObjectNode when CreateReference looks them up for global variables.
        /// </summary>
        private void CreateAndSetup()
        {
            if (plcNode != null)
            {
                ClearPlcStructure(plcNode);
            }

            variableSource.Init();
            // A null result ends the build after the old tree was cleared, so no rebuilt structure
            // exists until a later change triggers another build.
            IEnumerable<IDataInfo> dataInfos = variableSource.Query(new DataAddress(ProConOSVariableSourceProfile.Instance.Uri), 3000);
            if (dataInfos == null)
            {
                TraceModule.Debug("ProConOS DataInfos is null");
                TraceModule.ProgramFlow("Provider " + DisplayName + " finished.");
                return;
            }

            // Reuses an existing PLC1 object under DeviceSet or creates one of the controller
            // configuration type. The Resources child is looked up below it, and without Resources
            // the build stops here.
            plcNode = (NodeManager.FindNodeByBrowsePath<ObjectNode>(ObjectIds.DeviceSet, new[] { "PLC1" }, 7)) ?? NodeManager.CreateObject(ObjectIds.DeviceSet, new QualifiedName("PLC1", NodeManager.DefaultNamespaceIndex), ObjectTypeIds.CtrlConfigurationType, ReferenceTypeIds.Organizes);
            ObjectNode resourcesNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(plcNode.NodeId, new[] { "Resources" }, 7);

            if (resourcesNode == null)
            {
                return;
            }

            // CPU_1 is created anew on every build. DeleteNotNeededNodes then strips its
            // HasProperty children and the SupportedTypes objects found under the resource and the
            // CPU.
            ObjectNode objCpuNode = NodeManager.CreateObject(resourcesNode.NodeId, new QualifiedName("CPU_1", NodeManager.DefaultNamespaceIndex), ObjectTypeIds.CtrlResourceType, ReferenceTypeIds.HasComponent);
            DeleteNotNeededNodes(objCpuNode, resourcesNode);
            AddPlcProperties();
            // The source parses configuration values and resolves their parents against the PLC
            // node; each value is bound there.
            foreach (PlcConfigParser.PlcXmlConfig cfgInfo in variableSource.CreatePcosConfig(NodeManager, plcNode.NodeId))
            {
                BindVariable(cfgInfo.Parent, cfgInfo.Name, cfgInfo.Value, true);
            }

            CreateTasks(objCpuNode.NodeId);

            foreach (IDataInfo dataInfo in dataInfos)
            {
                // A variable that carries a generic OPC type registers that type under its address
                // scheme before the variable node using it is created.
                var splittedDataInfo = dataInfo as VariableDataInfo<ProConOSVariableSourceProfile>;
                if (splittedDataInfo != null && splittedDataInfo.GenericOpcType != null)
                {
                    NodeManager.RegisterType(splittedDataInfo.GenericOpcType, dataInfo.Address.Scheme);
                }

                // Looked up again for each data info, but only the non-global branch below uses
                // it.
                ObjectNode programNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(objCpuNode.NodeId, new[] { "Programs" }, 7);
                // The first path segment selects the parent. For ["@GV","Speed"] parent is @GV.
                // For ["Main","Fb1","Fb2","Count"] parent is Main, Fb1 and Fb2 become function
                // blocks, and Count is the variable. A one-segment path leaves parent empty.
                string[] browsePath = dataInfo.Address.GetBrowsePath(false);
                string parent = string.Empty;
                if (browsePath.Length > 1)
                {
                    parent = browsePath[0];
                }

                VariableBinding binding = ((IVariableInfo) dataInfo).CreateBinding();
                // A global variable goes under GlobalVars of the PLC node, is linked to the
                // programs that list it as an external variable, and gets the prefix-based folder
                // references. If GlobalVars is missing, the variable is skipped entirely.
                if (parent.Equals("@GV"))
                {
                    ObjectNode gvNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(plcNode.NodeId, new[] { "GlobalVars" }, 7);
                    if (gvNode != null)
                    {
                        CreateVariableSettings settings = binding.CreateVariableSettings(NodeManager)
                                                                 .WithParentId(gvNode.NodeId)
                                                                 .Build();

                        VariableNode variableNodeId = NodeManager.CreateVariable(settings);
                        CreateReference(NodeManager, variableNodeId.NodeId, dataInfo.BrowseName);
                        AddGvReferences(dataInfo, variableNodeId);
                        variableSource.AddElementNodes(NodeManager, dataInfo, variableNodeId);
                    }
                }
                else
                {
                    // Any other variable gets a program organization unit object named after the
                    // first segment. It is created under Programs only when the lookup finds none,
                    // and the lookup can find an object that CreateTasks already made for a task
                    // instance of that name.
                    ObjectNode newParent = NodeManager.FindNodeByBrowsePath<ObjectNode>(programNode.NodeId, new[] { parent }, 7);
                    if (newParent == null)
                    {
                        newParent = NodeManager.CreateObject(programNode.NodeId,
                                                             new QualifiedName(parent, NodeManager.DefaultNamespaceIndex),
                                                             ObjectTypeIds.CtrlProgramOrganizationUnitType,
                                                             ReferenceTypeIds.HasComponent);
                    }

                    // Every segment between the first and the last becomes a function block nested
                    // under the previous one, and existing ones are reused. For
                    // ["Main","Fb1","Fb2","Count"], i=1 and i=2 build Main/Fb1/Fb2, and Count is
                    // created under Fb2. A two-segment path skips this step and places the
                    // variable directly under the program.
                    if (browsePath.Length > 2)
                    {
                        int i = 0;
                        foreach (string function in browsePath)
                        {
                            if (i > 0 && i < browsePath.Length - 1)
                            {
                                newParent = NodeManager.FindNodeByBrowsePath<ObjectNode>(newParent.NodeId, new[] { function }, 7)
                                            ?? NodeManager.CreateObject(newParent.NodeId,
                                                                        new QualifiedName(function, NodeManager.DefaultNamespaceIndex),
                                                                        ObjectTypeIds.CtrlFunctionBlockType,
                                                                        ReferenceTypeIds.HasComponent);
                            }

                            i++;
                        }
                    }

                    CreateVariableSettings variableSettings = binding.CreateVariableSettings(NodeManager)
                                                                     .WithParentId(newParent.NodeId)
                                                                     .Build();

                    VariableNode variableNodeId = NodeManager.CreateVariable(variableSettings);
                    variableSource.AddElementNodes(NodeManager, dataInfo, variableNodeId);
                }
            }
        }

        /// <summary>
        /// Creates one task object per configured task under the CPU's Tasks folder and binds its
        /// settings. For each task instance it also creates a program object under Programs and
        /// links it to the task. Any exception is logged as a warning and ends task creation for
        /// the remaining tasks, while the calling build continues.
        /// </summary>
        private void CreateTasks(NodeId cpuNode)
        {
            try
            {
                if (variableSource.Resources == null)
                {
                    return;
                }

                ObjectNode resourceNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(cpuNode, new[] { "Tasks" }, 7);
                if (resourceNode == null)
                {
                    TraceModule.Warning($"Can't find tasks node for {cpuNode}!");
                    return;
                }

                foreach (PlcTasks task in variableSource.Resources.Tasks)
                {
                    ObjectNode node = NodeManager.CreateObject(resourceNode.NodeId,
                                                               new QualifiedName(task.Name, NodeManager.DefaultNamespaceIndex),
                                                               ObjectTypeIds.CtrlTaskType,
                                                               ReferenceTypeIds.HasComponent);
                    BindVariable(node.NodeId, "type", new Variant(task.Type), true);

                    // The two conditions are complements. Types containing SYSTEM or EVENT get
                    // only Single. All other types get Interval and WatchDog as text with a unit
                    // suffix, so an interval of 10 is published as "10 ms".
                    if (!task.Type.Contains("SYSTEM") && !task.Type.Contains("EVENT"))
                    {
                        BindVariable(node.NodeId, "Interval", new Variant(task.Interval + " ms"), true);
                        BindVariable(node.NodeId, "WatchDog", new Variant(task.WatchDog + " ms"), true);
                    }

                    if (task.Type.Contains("SYSTEM") || task.Type.Contains("EVENT"))
                    {
                        BindVariable(node.NodeId, "Single", new Variant(task.Single), true);
                    }

                    // The priority is published shifted by 151 as an unsigned value, so a priority
                    // of 0 appears as 151.
                    BindVariable(node.NodeId, "Priority", new Variant((uint) (task.Priority + 151)), true);

                    // Looked up once per task; if Programs is missing, that task's instances get
                    // no program objects.
                    ObjectNode programsNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(cpuNode, new[] { "Programs" }, 7);
                    if (programsNode != null)
                    {
                        foreach (PlcInstance instance in task.Instances)
                        {
                            ObjectNode nodePrg = NodeManager.CreateObject(programsNode.NodeId,
                                                                          new QualifiedName(instance.Name, NodeManager.DefaultNamespaceIndex),
                                                                          ObjectTypeIds.CtrlProgramOrganizationUnitType,
                                                                          ReferenceTypeIds.HasComponent);
                            // Adds the PLCopen With reference from the program object to its task
                            // object. The reference type id is resolved against the server's
                            // namespace table.
                            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext,
                                                     nodePrg.NodeId,
                                                     PLCopen.ReferenceTypeIds.With.ToNodeId(NodeManager.Server.NamespaceUris),
                                                     false,
                                                     node.NodeId,
                                                     true);
                            // Storing the node on the program lets CreateReference attach
                            // external-variable references to it later in the same build.
                            if (instance.Program != null)
                            {
                                instance.Program.ObjectNode = nodePrg;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceModule.Warning(e, "Can't create task information!");
            }
        }

        /// <summary>
        /// For a global variable, finds each program of each task instance whose external-variable
        /// list contains the variable's browse name. It adds a HasExternalVars reference from that
        /// program's node to the variable and then updates the permissions of the variable's
        /// in-memory node. Programs without a node are skipped, and nothing happens when the source
        /// has no resources.
        /// </summary>
        private void CreateReference(IFrameworkNodeManager nodeManager, NodeId variable, string variableName)
        {
            if (variableSource.Resources == null)
            {
                return;
            }

            IEnumerable<PlcTasks> tasks = variableSource.Resources.Tasks;
            foreach (PlcTasks task in tasks ?? Enumerable.Empty<PlcTasks>())
            {
                foreach (PlcPrograms plcPrograms in task.Instances.Select(instance => instance.Program)
                                                        .Where(plcPrograms => plcPrograms?.ExternalVars != null && plcPrograms.ExternalVars.Contains(variableName)))
                {
                    if (plcPrograms.ObjectNode != null)
                    {
                        nodeManager.AddReference(nodeManager.Server.DefaultRequestContext,
                                                 plcPrograms.ObjectNode.NodeId,
                                                 PLCopen.ReferenceTypeIds.HasExternalVars.ToNodeId(nodeManager.Server.NamespaceUris),
                                                 false,
                                                 variable,
                                                 false);
                        Node inMemoryNode = nodeManager.FindInMemoryNode(variable);
                        if (inMemoryNode != null)
                        {
                            userAccessManager.UpdatePermissions(inMemoryNode, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Trims the freshly created CPU resource. It deletes every HasProperty target of the CPU
        /// node, the SupportedTypes object under Resources, and the SupportedTypes objects under
        /// the CPU, its Programs and its Tasks, each only where the browse path resolves. Only the
        /// Resources delete runs while the node manager's in-memory node lock is held.
        /// </summary>
        private void DeleteNotNeededNodes([NotNull] ObjectNode cpuNode, ObjectNode resourceNode)
        {
            if (cpuNode == null)
            {
                throw new ArgumentNullException(nameof(cpuNode));
            }

            // Targets come from HasProperty references and are converted to node ids against the
            // server's namespace table before each delete.
            foreach (NodeId nodeId in cpuNode.FindReferences(ReferenceTypeIds.HasProperty, false).Select(referenceNode => referenceNode.TargetId.ToNodeId(NodeManager.Server.NamespaceUris)))
            {
                NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, nodeId, false);
            }

            if (resourceNode != null)
            {
                var resourceTypesNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(resourceNode.NodeId, "SupportedTypes");
                var supportedResourceTypes = NodeManager.Server.FindNode<ObjectNode>(resourceTypesNodeId);
                if (supportedResourceTypes != null)
                {
                    lock (NodeManager.InMemoryNodeLock)
                    {
                        NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, supportedResourceTypes.NodeId, true);
                    }
                }
            }

            // The Programs path is only checked for null, while the CPU path must also resolve to
            // an existing object node before it is deleted.
            NodeId programsTypeNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(cpuNode.NodeId, "Programs", "SupportedTypes");
            NodeId supportedTypesNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(cpuNode.NodeId, "SupportedTypes");
            ObjectNode supportedTypes = NodeManager.Server.FindNode<ObjectNode>(supportedTypesNodeId);
            if (supportedTypes != null)
            {
                NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, supportedTypes.NodeId, true);
            }

            if (programsTypeNodeId != null)
            {
                NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, programsTypeNodeId, true);
            }

            // This is the last step; if the Tasks path does not resolve, there is nothing left to
            // delete.
            var tasksTypeNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(cpuNode.NodeId, "Tasks", "SupportedTypes");
            if (tasksTypeNodeId == null)
            {
                return;
            }

            NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, tasksTypeNodeId, true);
        }
    }
}
