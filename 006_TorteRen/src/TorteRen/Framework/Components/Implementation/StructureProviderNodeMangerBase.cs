/*
 * Hosts a set of structure providers in an OPC UA node manager and routes address-space requests
 * to per-node browse managers. Providers are handed over once through AddStructureProviders, which
 * marks the manager initialized and must precede Startup and Shutdown. Startup starts the
 * providers in list order after the base has started, Shutdown stops them in reverse order before
 * the base, and the reconfiguration hooks pass through to each provider. Handle lookups and
 * browse-path translation ask the base first and, when it fails, fall back to an IBrowseManager
 * kept in the UserData of the node or of its root node; RegisterBrowseManager installs that
 * manager. Data types are registered per scheme into schema builders created on first use, and
 * nodes added later get permissions from their reverse browse paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    /// <summary>
    /// Concrete subclasses supply node creation, variable setup and node-version reporting through
    /// the abstract members below, while this base owns the provider lifecycle, browse dispatch,
    /// data type registration and permission assignment.
    /// </summary>
    public abstract class StructureProviderNodeMangerBase : DataSourceNodeMangerBase, IInitializeNodeManager, IFrameworkNodeManager,
        IObjectMappingManager, INodeManagementManager, IStructureProviderManager, INodeManager
    {
        /// <summary>
        /// Serializes RemoveDataType's edits to a schema builder's private type tables;
        /// RegisterType does not take this lock.
        /// </summary>
        private readonly object typeDirectoryLock = new object();

        /// <summary>
        /// counter for the generation of internal generic type nodeIds
        /// </summary>
        uint genericTypeNodeId = 10000;

        /// <summary>
        /// Set only by AddStructureProviders, after the provider list is stored and a configuration
        /// is known to exist; together with a non-null provider list it forms IsInitialized.
        /// </summary>
        bool initialized;
        /// <summary>
        /// Stays null until AddStructureProviders runs; the lifecycle and reconfiguration methods
        /// treat null as having no providers.
        /// </summary>
        private IList<IStructureProvider> structureProviders;

        /// <summary>
        /// When false, provider creation, startup, shutdown and reconfiguration return without
        /// touching any provider, but the node manager itself still starts and stops.
        /// </summary>
        protected bool IsActive { get; set; } = true;
        private IClock Clock { get; }

        /// <summary>
        /// Set by Shutdown and cleared at the end of Startup; BeforeReconfig and AfterReconfig do
        /// nothing while it is true.
        /// </summary>
        private bool IsShutDown { get; set; }

        /// <summary>
        /// One schema builder per scheme name, created on first use by GetSchemaBuilder and shared
        /// by RegisterType and RemoveDataType.
        /// </summary>
        private Dictionary<string, SchemaBuilder> SchemaBuilders { get; } = new Dictionary<string, SchemaBuilder>();

        protected StructureProviderNodeMangerBase(
            NormeTra.UaServer.ServerManager server,
            ISamplingManager samplingManager,
            ITelbeliaUserAccessManager userAccessManager,
            IClock clock,
            TelbeliaComponentConfig configuration)
            : base(server, userAccessManager, samplingManager, configuration)
        {
            // A null clock throws at construction, because Startup times itself with it and would
            // fail later otherwise.
            Clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        /// <summary>
        /// Called once, at the end of AddStructureProviders, when the provider list and the
        /// configuration are both in place.
        /// </summary>
        protected abstract void OnInitialized();

        public override void Shutdown()
        {
            // Shutdown before AddStructureProviders has succeeded throws instead of quietly doing
            // nothing.
            if (!((IInitializeNodeManager)this).IsInitialized)
                throw new InvalidOperationException("The node manager is not properly initialized !");
            if (Configuration == null)
                throw new InvalidOperationException("The node manager is not properly initialized ! The parameters are missing!");
            // An already disposed manager returns without a second shutdown, but only after the
            // initialization checks have passed.
            if (IsDisposed)
                return;
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"=> StructureProviderNodeManger '{GetType().Name}' Shutdown for Namespace {Configuration.NamespaceUri} - {Guid}");
            // Providers stop before base.Shutdown, so the base node manager is still running while
            // each provider tears down.
            if (structureProviders?.Any() == true)
                ShutdownStructureProviders();

            IsShutDown = true;
            // IsShutDown is set before the base shuts down, so a reconfiguration that arrives
            // during base shutdown is already ignored.
            base.Shutdown();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"<= StructureProviderNodeManger '{GetType().Name}' Shutdown for Namespace {Configuration?.NamespaceUri} - {Guid}");
        }

        public override void Startup()
        {
            var sw = Clock.StartNewStopwatch();
            // The default permissions and view scope 100 are set before the initialization checks,
            // so they remain in place even when Startup then throws.
            DefaultPermissions = new TelbeliaNodeAccessInfo() { PermissionsOther = PermissionType.Browse | PermissionType.Read | PermissionType.Write };
            if (!Server.DefaultRequestContext.ScopeIds.Contains(100))
                Server.DefaultRequestContext.ScopeIds.Add(100);//add view scope

            if (!((IInitializeNodeManager)this).IsInitialized)
                throw new InvalidOperationException("The node manager is not properly initialized !");
            if (Configuration == null)
                throw new InvalidOperationException(
                    $"The node manager '{GetType().Name}'( {Guid} ) is not properly initialized ! The parameters are missing!");
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"=> StructureProviderNodeManger '{GetType().Name}' Startup for Namespace '{Configuration.NamespaceUri}' - {Guid}");

            // The base starts first so the address space exists before any provider is started
            // against it.
            base.Startup();
            if (structureProviders?.Any() == true)
            {
                StartupStructureProviders();
            }
            else
            {
                // A manager without providers still starts; the empty case only logs a warning.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                    $"The node manager'{GetType().Name}' {DefaultNamespaceUri} ( {Guid} ) does not have any structure provider!");
            }

            // Cleared only after the providers have started, which lets the reconfiguration hooks
            // reach providers again.
            IsShutDown = false;
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"<= StructureProviderNodeManger {sw.ElapsedMilliseconds}[ms] '{GetType().Name}' Startup for Namespace '{Configuration?.NamespaceUri}' - {Guid}");
        }

        /// <summary>
        /// Completes synchronously: the result goes to the callback before returning, and the
        /// return value is Good whenever no argument check throws, with any failure carried in the
        /// BrowsePathResult.
        /// </summary>
        public override StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse, RelativePath relativePath,
            uint index, Delegate callback, object callbackData)
        {
            // validate parameters.
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (nodeToBrowse == null)
                throw new ArgumentNullException(nameof(nodeToBrowse));
            // A callback of any other delegate type is reported as ArgumentNullException, the same
            // as a missing one.
            if (!(callback is TranslateCompletedEventHandler asyncCallback))
                throw new ArgumentNullException(nameof(callback));

            // An index past the last path element ends the translation; for a path of 2 elements,
            // index 2 gives BadNoMatch.
            if (relativePath == null || relativePath.Elements.Count <= index)
            {
                asyncCallback(nodeToBrowse, callbackData, new BrowsePathResult() { StatusCode = StatusCodes.BadNoMatch }, false);
                return StatusCodes.Good;
            }
            var result = new BrowsePathResult();
            // A good or uncertain status leaves result.StatusCode as the translation set it; only
            // a bad one overwrites it.
            var error = Translate(context, nodeToBrowse.BrowseHandle, relativePath, index, result);

            if (error.IsBad())
            {
                result.StatusCode = error;
            }

            asyncCallback(nodeToBrowse, callbackData, result, false);
            return StatusCodes.Good;
        }

        /// <summary>
        /// Resolves in up to two steps: the base handle is used unless its NodeData is a browse
        /// manager, which then resolves again and replaces the handle; a bad base result falls back
        /// to a browse manager found through GetBrowseManager.
        /// </summary>
        public override StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId, out BrowseHandle handle)
        {
            var result = base.GetBrowseHandle(context, view, nodeId, out handle);
            if (result.IsGood()
                && handle.NodeData is IBrowseManager nodeDispatcher)
            {
                return nodeDispatcher.GetBrowseHandle(context, view, nodeId, out handle);
            }

            // A non-bad result without a browse manager in NodeData is returned as the base
            // produced it.
            if (!result.IsBad())
                return result;

            // When no browse manager is registered for the node or its root, the base's bad status
            // and handle are returned unchanged.
            if (!GetBrowseManager(nodeId, out nodeDispatcher))
                return result;

            return nodeDispatcher.GetBrowseHandle(context, view, nodeId, out handle);
        }

        /// <summary>
        /// Unlike GetBrowseHandle, a good base handle is never redirected; the browse manager is
        /// only asked when the base fails.
        /// </summary>
        public override StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId,
            out NodeAttributeHandle handle)
        {
            var result = base.GetNodeHandle(context, nodeId, attributeId, out handle);

            if (!result.IsBad())
                return result;
            if (!GetBrowseManager(nodeId, out var nodeDispatcher))
                return result;

            return nodeDispatcher.GetNodeHandle(context, nodeId, attributeId, out handle);
        }

        public override StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId,
            out MethodHandle handle)
        {
            // The fallback looks up the browse manager by the object's id, not the method's, so
            // methods on dispatched objects are resolved by the object's manager.
            var result = base.GetMethodHandle(context, objectId, methodId, out handle);

            if (!result.IsBad())
                return result;
            if (!GetBrowseManager(objectId, out var nodeDispatcher))
                return result;

            return nodeDispatcher.GetMethodHandle(context, objectId, methodId, out handle);
        }

        public override StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle)
        {
            // Same pattern as GetNodeHandle: base first, browse manager only after a bad base
            // result.
            var result = base.GetNotifierHandle(context, nodeId, out handle);

            if (!result.IsBad())
                return result;
            if (!GetBrowseManager(nodeId, out var nodeDispatcher))
                return result;

            return nodeDispatcher.GetNotifierHandle(context, nodeId, out handle);
        }

        /// <summary>
        /// Removes a registered type from one scheme: first its nodes, then its entries in the
        /// builder's private type table, binary description table and XML schema table, which are
        /// reached by reflection on SchemaBuilder fields. An unknown type name returns without
        /// changes, while a missing binary table is skipped and a missing XML table ends the
        /// removal early.
        /// </summary>
        public void RemoveDataType(string typeName, string scheme)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Removing dataType with name " + typeName);
            // May create the scheme's builder when the scheme has not been used yet; that builder
            // then has no such type, so the call returns early.
            var builder = GetSchemaBuilder(scheme);
            lock (typeDirectoryLock)
            {
                //remove type
                var dict = typeof(SchemaBuilder)
                  .GetField("m_types", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField)
                  ?.GetValue(builder) as Dictionary<string, GenericDataType>;
                // Returns before any node is deleted when the private type table can't be read or
                // doesn't hold the name.
                if (dict == null || !dict.ContainsKey(typeName))
                    return;
                // Nodes are deleted while the type is still in the builder's table, before any
                // table entry is removed.
                RemoveDataTypeNode(typeName, scheme);

                dict.Remove(typeName);

                // The binary and XML tables are keyed by qualified name, so the entry is matched
                // by local name only and the first match is removed.
                var header = typeof(SchemaBuilder)
                    .GetField("m_binary", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);

                if (header != null)
                {
                    var codeTypes = header.FieldType
                        .GetField("m_types", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                    if (codeTypes != null)
                    {
                        var codeDict = (Dictionary<XmlQualifiedName, NormeTra.OpcBinary.TypeDescription>)codeTypes.GetValue(header.GetValue(builder));
                        var itm = codeDict.FirstOrDefault(d => d.Key.Name.Equals(typeName));
                        if (itm.Key != null && codeDict.ContainsKey(itm.Key))
                            codeDict.Remove(itm.Key);
                    }
                }



                // A missing XML field or table returns after the other removals have already taken
                // effect.
                var xmlField = typeof(SchemaBuilder)
                   .GetField("m_xml", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                if (xmlField == null)
                    return;
                var schemaTypes = xmlField.FieldType
                  .GetField("m_types", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                if (schemaTypes == null)
                    return;
                var schemaDict =
                    (Dictionary<XmlQualifiedName, XmlSchemaObject>)schemaTypes.GetValue(xmlField.GetValue(builder));
                var schemaItm = schemaDict.FirstOrDefault(d => d.Key.Name.Equals(typeName));
                if (schemaItm.Key != null && schemaDict.ContainsKey(schemaItm.Key))
                    schemaDict.Remove(schemaItm.Key);
            }
        }

        /// <summary>
        /// Registers an enumeration or structure into the scheme's builder, skipping names the
        /// builder already knows. The type's Name is rewritten into the scheme's schema namespace
        /// and new node ids are assigned before creation, and a failure in CreateGenericDataType is
        /// logged as a warning without reaching the caller.
        /// </summary>
        public virtual void RegisterType(GenericDataType genericDataType, string scheme)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Registering type: " + genericDataType.Name.Name);
            var typeName = genericDataType.Name.Name;
            var builder = GetSchemaBuilder(scheme);

            // The index of the builder's node namespace in the server namespace table, passed to
            // CreateGenericDataType for both enumerations and structures.
            var codeNamespaceIndex = (ushort)Server.NamespaceUris.IndexOf(builder.NamespaceUriForNodes);

            switch (genericDataType)
            {
                case GenericEnumeratedDataType enumeratedType:
                    {
                        // An existing type keeps its previous ids and Name; the passed object is
                        // not modified.
                        if (builder.TypeExists(typeName))
                            break;
                        enumeratedType.Name = new XmlQualifiedName(typeName, builder.NamespaceUriForSchema);
                        // Browse name suffixes keep the ids of one type distinct when the id type
                        // is String, for example "Mode_Enumeration"; with the numeric ids this
                        // manager's builders use, the text is ignored.
                        enumeratedType.DataTypeId = NewNodeId(typeName + "_Enumeration", builder.AutoGeneratedIdType, builder.NamespaceUriForNodes);

                        // add new dataType
                        try
                        {
                            CreateGenericDataType(Server.DefaultRequestContext, enumeratedType, codeNamespaceIndex);

                        }
                        catch (Exception exception)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(exception, "Known bug in the SDK. If there are problems with reading dataTypes, just restart the OpcUa-Server.");
                        }

                        break;
                    }
                case GenericStructureDataType structureType:
                    {
                        if (builder.TypeExists(typeName))
                            break;
                        structureType.Name = new XmlQualifiedName(typeName, builder.NamespaceUriForSchema);
                        // A structure needs three ids: the data type itself and its default binary
                        // and XML encodings.
                        structureType.DataTypeId = NewNodeId(typeName + "_Structure", builder.AutoGeneratedIdType, builder.NamespaceUriForNodes);
                        structureType.BinaryEncodingNodeId = NewNodeId(typeName + "_Encoding_DefaultBinary", builder.AutoGeneratedIdType, builder.NamespaceUriForNodes);
                        structureType.XmlEncodingNodeId = NewNodeId(typeName + "_Encoding_DefaultXml", builder.AutoGeneratedIdType, builder.NamespaceUriForNodes);

                        // Field types without a DataTypeId are registered first, recursively, so
                        // nested structures and enumerations exist before the structure that uses
                        // them; field types that already have an id are left alone.
                        foreach (var fieldName in structureType.Fields)
                        {
                            var currentTypeDescription = structureType[fieldName].TypeDescription;
                            if (currentTypeDescription.DataTypeId == null)
                            {
                                RegisterType(currentTypeDescription, scheme);
                            }
                        }

                        // add new dataType
                        try
                        {
                            CreateGenericDataType(Server.DefaultRequestContext, structureType, codeNamespaceIndex);

                        }
                        catch (Exception exception)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(exception, "Known bug in the SDK. If there are problems with reading dataTypes, just restart the OpcUa-Server.");
                        }

                        break;
                    }
                // Simple types are accepted without registration.
                case GenericSimpleDataType _:
                    break;
                default:
                    // Any other GenericDataType subclass is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int InMemoryNodeCount
        {
            get
            {
                // Counted under the same lock that guards in-memory node changes, so the count
                // never sees a half-finished update.
                lock (InMemoryNodeLock)
                {
                    return InMemoryNodes.Count();
                }

            }
        }

        /// <summary>
        /// Starts CreateAsync on every provider at once and returns a task that completes when all
        /// have finished. Exceptions thrown synchronously by CreateAsync are logged and replaced by
        /// a completed task, while a task that faults later still faults the combined task.
        /// </summary>
        public Task CreateStructureProvidersAsync()
        {
            if (!IsActive)
                return Task.CompletedTask;
            return Task.WhenAll(
                ((IInitializeNodeManager)this).StructureProviders.Select(provider =>
                {
                    try
                    {
                        return provider.CreateAsync();
                    }
                    catch (StatusException sx)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(sx,
                            "The provider " + provider.GetType().Name + " can not be created in the node manager " + DefaultNamespaceUri + "!");
                    }
                    catch (Exception ex)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                            "Fatal Error! The provider " + provider.GetType().Name + " can not be created in the node manager " + DefaultNamespaceUri + "!");
                    }


                    return Task.CompletedTask;

                }).ToArray());
        }

        /// <summary>
        /// Stops providers in reverse list order, logging each failure and continuing, so one
        /// failing provider doesn't keep the rest running.
        /// </summary>
        private void ShutdownStructureProviders()
        {
            if (!IsActive)
                return;
            // Takes a local copy of the list before the null check and the loop.
            var providers = structureProviders;
            if (providers == null)
                return;
            foreach (var provider in providers.Reverse())
            {
                try
                {
                    provider.Shutdown();
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                       "The provider " + provider.GetType().Name + " can not shutdown in the node manager " + DefaultNamespaceUri + "!");
                }
            }
        }

        /// <summary>
        /// The explicit IStructureProviderManager members expose the protected monitoring methods
        /// of the base to providers.
        /// </summary>
        DataMonitoringResult IStructureProviderManager.StartDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle,
            MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
        {
            return StartDataMonitoring(context, itemHandle, settings, callback);
        }

        DataMonitoringResult IStructureProviderManager.ModifyDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle,
            MonitoredItemModifyRequest settings)
        {
            return ModifyDataMonitoring(context, itemHandle, settings);
        }

        StatusCode IStructureProviderManager.SetDataMonitoringMode(RequestContext context, MonitoredItemHandle itemHandle,
            MonitoringMode monitoringMode, MonitoringParameters parameters)
        {
            // A null status from the base is reported as StatusCodes.Bad, so providers never
            // receive null.
            return SetDataMonitoringMode(context, itemHandle, monitoringMode, parameters) ?? StatusCodes.Bad;
        }

        StatusCode IStructureProviderManager.StopDataMonitoring(RequestContext context, MonitoredItemHandle monitoredItemHandle)
        {
            return StopDataMonitoring(context, monitoredItemHandle) ?? StatusCodes.Bad;
        }

        /// <summary>
        /// Starts providers in list order and passes this manager to each; failures are logged per
        /// provider and the rest still start.
        /// </summary>
        private void StartupStructureProviders()
        {
            if (!IsActive)
                return;

            // The interface getter yields a read-only snapshot, empty when no providers were
            // given.
            foreach (var provider in ((IInitializeNodeManager)this).StructureProviders)
            {
                try
                {
                    provider.Startup(this);
                }
                catch (StatusException sx)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(sx,
                        "The provider " + provider.GetType().Name + " can not be initialized in the node manager " + DefaultNamespaceUri + "!");
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                        "Fatal Error! The provider " + provider.GetType().Name + " can not be created in the node manager " + DefaultNamespaceUri + "!");
                }

            }

            // Ensures view scope 100 is present in the default request context after all providers
            // have started.
            if (!Server.DefaultRequestContext.ScopeIds.Contains(100))
                Server.DefaultRequestContext.ScopeIds.Add(100);//Add View Scope to context
        }

        /// <summary>
        /// Tells callers whether this manager generates node ids by itself; each subclass decides.
        /// </summary>
        public abstract bool NodeIdAutoGenerationEnabled { get; }

        public abstract void AddNodeVersionProperty(NodeId parentNodeId, bool checkIfExist = true);

        public abstract ObjectNode CreateObject(ExpandedNodeId parentId, string browseName, ExpandedNodeId typeId,
            NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);
        public abstract ObjectNode CreateObject(ExpandedNodeId parentId, AbsoluteName absoluteName, ExpandedNodeId typeId,
            NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);
        public abstract ObjectNode CreateObject(ExpandedNodeId parentId, QualifiedName browseName, ExpandedNodeId typeId,
            NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);


        public abstract VariableNode CreateVariable(CreateVariableSettings settings);


        public abstract T FindNodeByBrowsePath<T>(ExpandedNodeId startId, string[] browsePath, uint nodeClassMask = 7) where T : Node;
        public abstract NodeId FindNodeIdByBrowsePath(ExpandedNodeId startId, string[] browsePath, uint nodeClassMask = 7);
        public abstract VariableNode GetVariableTemplateNode(ExpandedNodeId parentNodeTypeId, params string[] browsePath);


        public abstract VariableNode SetupVariable(ExpandedNodeId variableNodeId, Variant value);

        public abstract VariableNode SetupVariable(ExpandedNodeId variableNodeId, VariableBinding binding);

        public abstract VariableNode SetupVariable(VariableNode variable, VariableBinding binding);


        public abstract VariableNode SetupVariable(VariableNode variable, Variant value);

        public abstract void UpdateNodeVersion(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags);
        public abstract void ReportModelChanged(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags);
        public abstract void UpdateNodeVersion(InstanceNode node, UpdateNodeFlags changeFlags);
        public abstract void ReportModelChanged(InstanceNode node, UpdateNodeFlags changeFlags);
        /// <summary>
        /// Registers against the in-memory node with this id; when no such node exists or it isn't
        /// an ObjectNode, the overload below throws ArgumentNullException.
        /// </summary>
        public ObjectNode RegisterBrowseManager(NodeId nodeId, IBrowseManager nodeManager)
        {
            if (nodeId == null)
                throw new ArgumentNullException(nameof(nodeId));
            ObjectNode objectNode;
            // The overload takes the same lock again, which the Monitor-based lock statement
            // allows on the same thread.
            lock (InMemoryNodeLock)
            {
                objectNode = FindInMemoryNode(nodeId) as ObjectNode;
                RegisterBrowseManager(objectNode, nodeManager);
            }

            return objectNode;
        }
        /// <summary>
        /// Attaches a browse manager to an object node of this manager by storing a
        /// CombinedBrowseManager in its UserData, which GetBrowseManager later finds.
        /// </summary>
        public void RegisterBrowseManager(ObjectNode objectNode, IBrowseManager nodeManager)
        {
            if (objectNode == null)
                throw new ArgumentNullException(nameof(objectNode));
            if (nodeManager == null)
                throw new ArgumentNullException(nameof(nodeManager));
            lock (InMemoryNodeLock)
            {
                if (FindInMemoryNode(objectNode.NodeId) == null)
                    throw new ArgumentException(
                        "The objectNode " + objectNode.ToString("ni", null) +
                        " is not valid in this nodeManager!");

                // UserData must be empty or already hold a CombinedBrowseManager; any other value
                // throws rather than being overwritten.
                if (!(objectNode.UserData is CombinedBrowseManager combinedBrowseManager))
                {
                    if (objectNode.UserData != null)
                        throw new InvalidOperationException(
                            $"The userData of the objectNode {objectNode.ToString("ni", null)} is not null! {objectNode.UserData}");

                    objectNode.UserData = combinedBrowseManager = new CombinedBrowseManager(this, UserAccessManager);
                }

                // Each call adds another manager to the same combined manager, so several browse
                // managers can share one node.
                combinedBrowseManager.Add(nodeManager);
            }
        }

        public override bool HasAccess(RequestContext context, BrowseHandle nodeHandle)
        {
            // All HasAccess overrides defer to the user access manager with the same arguments.
            return UserAccessManager.HasAccess(context, nodeHandle);
        }

        public override bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks)
        {
            return UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }

        public override bool HasAccess(RequestContext context, MethodHandle nodeHandle)
        {
            return UserAccessManager.HasAccess(context, nodeHandle);
        }

        public override bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks)
        {
            return
                UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }

        public override bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks)
        {
            return UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }
        public NodeId CreateNextNodeId(ExpandedNodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass)
        {
            // Uses this manager's default namespace index for the new id.
            return CreateNextNodeId(parentNodeId, browseName, nodeClass, DefaultNamespaceIndex);
        }

        public NodeId CreateNextNodeId(ExpandedNodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass, ushort namespaceIndex)
        {
            // The parent id is resolved through the server namespace table before the base creates
            // the id.
            return CreateNodeId(parentNodeId.ToNodeId(Server.NamespaceUris), browseName, nodeClass, namespaceIndex);
        }

        /// <summary>
        /// Exposes the base's IsNotifierForSource as a public member.
        /// </summary>
        public bool IsNotifierForSource(NotifierHandle notifierHandle, NodeId sourceId)
        {
            return base.IsNotifierForSource(notifierHandle, sourceId);
        }

        protected override void AfterNodesAdded(RequestContext context, IList<Node> nodes)
        {
            // Permissions are assigned only after the base has added the nodes, because the
            // reverse browse paths need the nodes and their references to exist.
            base.AfterNodesAdded(context, nodes);
            foreach (var node in nodes)
                AssignNodePermissions(node.NodeId);
        }

        /// <summary>
        /// Reads event history through the EventBinding stored on the handle. A first call builds a
        /// request from the details, and a repeated call continues the request held in the
        /// continuation point; a new continuation point is returned only while the request can
        /// continue. Any exception becomes the result's status code.
        /// </summary>
        protected override HistoryReadResult HistoryReadEvent(RequestContext context, ReadEventDetails details,
            HistoryEventHandle nodeHandle, ref HistoryContinuationPoint continuationPoint)
        {
            var result = new HistoryReadResult();
            try
            {
                // Nodes without an event binding or without a history event accessor don't support
                // event history reads.
                if (!(nodeHandle.NodeData is EventBinding binding) || binding.EventDataInfo?.HistoryEventAccessor == null)
                {
                    return new HistoryReadResult() { StatusCode = StatusCodes.BadHistoryOperationUnsupported };
                }

                // validate event filter.
                var filterResult = binding.EventDataInfo.HistoryEventAccessor.EventFilterManager.ValidateFilter(context, details.Filter, out _);

                // An invalid filter stops the read before any request is built or continued.
                if (filterResult.IsBad())
                {
                    return new HistoryReadResult() { StatusCode = StatusCodes.BadEventFilterInvalid };
                }

                HistoryEventReadRequest request;

                if (continuationPoint == null)
                {
                    try
                    {
                        // The filter's reference count is raised only while the request is built
                        // or continued and is lowered again in finally, even when that step
                        // throws.
                        binding.EventDataInfo.HistoryEventAccessor.EventFilterManager.UpdateReferenceCount(details.Filter, true);
                        request = binding.EventDataInfo.HistoryEventAccessor.CreateHistoryReadRequest(context, details, nodeHandle);
                    }
                    finally
                    {
                        binding.EventDataInfo.HistoryEventAccessor.EventFilterManager.UpdateReferenceCount(details.Filter, false);
                    }
                }
                else
                {
                    // A continuation point of any other type is rejected as invalid.
                    request = continuationPoint as HistoryEventReadRequest;

                    if (request == null)
                    {
                        return new HistoryReadResult() { StatusCode = StatusCodes.BadContinuationPointInvalid };
                    }

                    try
                    {
                        binding.EventDataInfo.HistoryEventAccessor.EventFilterManager.UpdateReferenceCount(details.Filter, true);
                        request = request.Accessor.ContinueHistoryReadRequest(context, request);
                    }
                    finally
                    {
                        // The incoming continuation point is consumed in every case; one is handed
                        // back below only when more events remain.
                        continuationPoint = null;
                        binding.EventDataInfo.HistoryEventAccessor.EventFilterManager.UpdateReferenceCount(details.Filter, false);
                    }
                }

                var historyEvent = new HistoryEvent();

                // Copies the events of the current page into the HistoryEvent that is returned
                // inside an ExtensionObject.
                foreach (var hEventFieldList in request.Events)
                {
                    historyEvent.Events.Add(hEventFieldList);
                }

                // The request itself serves as the next continuation point.
                if (request.CanContinue())
                {
                    continuationPoint = request;
                }

                result.HistoryData = new ExtensionObject(historyEvent);
            }
            catch (Exception e)
            {
                return new HistoryReadResult() { StatusCode = new StatusCode(e) };
            }

            return result;
        }

        /// <summary>
        /// Builds the dictionary settings of one scheme from the default namespace. For a namespace
        /// "A/B//" and scheme "S", all trailing slashes are trimmed, giving schema namespace
        /// "A/B/S/Types/", node namespace "A/B/S/", browse name "S.Types" and dictionary node ids
        /// "OPCBinary.S" and "XMLSchema.S".
        /// </summary>
        private static CreateTypeDictionarySettings GetTypeDictionarySettings(string nodeManagerDefaultNameSpaceUri, ushort nodeManagerDefaultNameSpaceIndex, string scheme)
        {
            return new CreateTypeDictionarySettings
            {
                NamespaceUriForSchema = nodeManagerDefaultNameSpaceUri.TrimEnd('/', '\\') + "/" + scheme + "/" + "Types/",
                NamespaceUriForNodes = nodeManagerDefaultNameSpaceUri.TrimEnd('/', '\\') + "/" + scheme + "/",
                BrowseName = new QualifiedName(scheme + ".Types", nodeManagerDefaultNameSpaceIndex),
                BinaryDictionaryNodeId = new NodeId("OPCBinary." + scheme, nodeManagerDefaultNameSpaceIndex),
                XmlDictionaryNodeId = new NodeId("XMLSchema." + scheme, nodeManagerDefaultNameSpaceIndex)
            };
        }

        private void AssignNodePermissions(NodeId nodeId)
        {
            // A node reachable from the root along several paths is processed once for each path.
            var browsePaths = Server.GetReverseBrowsePaths(ObjectIds.RootFolder, nodeId);
            foreach (var browsePath in browsePaths)
            {
                AssignPermissions(nodeId, browsePath);
            }
        }

        private void AssignPermissions(NodeId nodeId, QualifiedNameCollection browsePath)
        {
            // The path joins browse names without namespace indexes, for example
            // "Root/Objects/Server/PublishSubscribe/Conn".
            var path = string.Join("/", browsePath.Select(d => d.Name));
            // Nodes on these paths are left with whatever permissions they already have.
            if (path.StartsWith("Root/Types/DataTypes") ||
                    path.StartsWith("Root/Objects/Server/Configuration") ||
                    path.StartsWith("Root/Objects/Server/DataSourceDiagnostics") ||
                    path.StartsWith("Root/Objects/Server/ServerConfiguration"))
            {
                return;
            }

            var node = Server.FindNode<Node>(nodeId);
            // Nodes the server can't find are skipped.
            if (node == null)
                return;
            // Any other permission object is replaced, so nodes outside those subtrees always end
            // up with a TelbeliaNodeAccessInfo.
            if (!(node.Permissions is TelbeliaNodeAccessInfo))
            {
                node.Permissions = new TelbeliaNodeAccessInfo();
            }

            // The trailing slash limits this to nodes below PublishSubscribe; for
            // "Root/Objects/Server/PublishSubscribe/Conn" the Publisher role gets read, browse and
            // write, tagged with the current access configuration version.
            if (path.Contains("Server/PublishSubscribe/"))
            {
                ((TelbeliaNodeAccessInfo)node.Permissions).AddPermission(TelbeliaRole.Publisher, PermissionType.Read | PermissionType.Browse | PermissionType.Write, 0, ((TelbeliaNodeAccessInfo)node.Permissions).CurrentAccessConfigVersion);
            }
        }

        /// <summary>
        /// Browses one page through the continuation point's own manager when that is a browse
        /// manager, otherwise through this manager's Browse; the returned continuation point is
        /// null when no more pages remain.
        /// </summary>
        private ContinuationPoint CallBrowse(RequestContext context, ContinuationPoint continuationPoint,
            List<ReferenceDescription> browseResult)
        {
            if (continuationPoint.NodeManager is IBrowseManager browseManager)
            {
                var nextContinuationPoint = browseManager.Browse(context, continuationPoint, out var references);
                if (references != null)
                    browseResult.AddRange(references);
                return nextContinuationPoint;
            }
            else
                return Browse(context, continuationPoint, browseResult);
        }

        /// <summary>
        /// A null handle or one owned by an ordinary manager is translated here; only a browse
        /// manager handles its own nodes.
        /// </summary>
        private StatusCode CallTranslate(RequestContext context, BrowseHandle handle, RelativePath path, uint index,
            BrowsePathResult browseResult)
        {
            if (!(handle?.NodeManager is IBrowseManager browseManager))
                return Translate(context, handle, path, index, browseResult);
            else
                return browseManager.Translate(context, handle, path, index, browseResult);
        }

        private SchemaBuilder CreateTypeDictionary(string scheme)
        {
            var settings = GetTypeDictionarySettings(DefaultNamespaceUri, DefaultNamespaceIndex, scheme);
            var builder = base.CreateTypeDictionary(Server.DefaultRequestContext, settings);
            builder.AutoGeneratedIdType = IdType.Numeric;
            return builder;
        }

        /// <summary>
        /// Looks for a browse manager in the UserData of in-memory nodes, first at the root node
        /// that DataAddress derives from the id and then at the node itself, so a manager on the
        /// root covers all nodes beneath it.
        /// </summary>
        private bool GetBrowseManager(NodeId nodeId, out IBrowseManager nodeDispatcher)
        {
            nodeDispatcher = null;
            var rootNodeId = DataAddress.GetRootNodeId(nodeId);
            if (rootNodeId != null)
            {
                if (FindInMemoryNode(rootNodeId)?.UserData is IBrowseManager browseManager)
                {
                    nodeDispatcher = browseManager;
                    return true;
                }
            }
            if (!(FindInMemoryNode(nodeId)?.UserData is IBrowseManager browseManagerT))
                return false;
            nodeDispatcher = browseManagerT;
            return true;
        }

        private SchemaBuilder GetSchemaBuilder(string scheme)
        {
            // Builders are created lazily and cached; each scheme gets its dictionary nodes only
            // once.
            if (SchemaBuilders.ContainsKey(scheme)) return SchemaBuilders[scheme];
            var builder = CreateTypeDictionary(scheme);
            SchemaBuilders.Add(scheme, builder);
            return builder;
        }

        /// <summary>
        /// Builds an id in the given node namespace according to the builder's id type: the text
        /// for String, its UTF-8 bytes for Opaque, a new random Guid for Guid, and the counter for
        /// every other type, including Numeric.
        /// </summary>
        private ExpandedNodeId NewNodeId(string text, IdType autoGeneratedIdType, string namespaceUriForNodes)
        {
            ExpandedNodeId id;
            switch (autoGeneratedIdType)
            {
                case IdType.String:
                    id = new ExpandedNodeId(text, namespaceUriForNodes);
                    break;
                case IdType.Guid:
                    id = new ExpandedNodeId(Guid.NewGuid(), namespaceUriForNodes);
                    break;
                case IdType.Opaque:
                    id = new ExpandedNodeId(text != null ? Encoding.UTF8.GetBytes(text) : null, namespaceUriForNodes);
                    break;
                default:
                    // Pre-increment: the counter starts at 10000, so the first generated id is
                    // 10001 and the next one 10002.
                    var nextId = ++genericTypeNodeId;
                    id = new ExpandedNodeId(nextId, namespaceUriForNodes);
                    break;
            }
            return id;
        }

        /// <summary>
        /// Deletes the dictionary node of the type found below the OPC binary type system at the
        /// path "&lt;scheme&gt;.Types/&lt;typeName&gt;", then each DataType node with that browse
        /// name found by browsing Structure and Enumeration, together with the type's mapping in
        /// the global encodeable factory.
        /// </summary>
        private void RemoveDataTypeNode(string typeName, string scheme)
        {
            var settings = GetTypeDictionarySettings(DefaultNamespaceUri, DefaultNamespaceIndex, scheme);
            var requestContext = Server.DefaultRequestContext;
            var nodeId = FindNodeIdByBrowsePath(ObjectIds.OPCBinarySchema_TypeSystem,
                new[] { settings.BrowseName.Name, typeName });
            if (nodeId != null)
                DeleteNode(requestContext, nodeId, true);

            // Browse names are matched by name only, so a data type with the same name in any
            // namespace is also removed.
            var refs = Server.InternalClient.Browse(requestContext, null, new BrowseDescription() { NodeId = DataTypeIds.Structure, BrowseDirection = BrowseDirection.Forward, IncludeSubtypes = true, NodeClassMask = (uint)NodeClass.DataType, }).Where(d => d.BrowseName.Name.Equals(typeName)).ToList();
            refs.AddRange(Server.InternalClient.Browse(requestContext, null, new BrowseDescription() { NodeId = DataTypeIds.Enumeration, BrowseDirection = BrowseDirection.Forward, IncludeSubtypes = true, NodeClassMask = (uint)NodeClass.DataType, }).Where(d => d.BrowseName.Name.Equals(typeName)));
            if (refs.Count < 1)
                return;

            foreach (var id in refs)
            {
                var dataTypeNodeId = id.NodeId.ToNodeId(Server.NamespaceUris);
                ExpandedNodeId ex;
                // Only numeric and string ids are turned back into expanded ids; other id types
                // give null for the factory call.
                switch (dataTypeNodeId.IdType)
                {
                    case IdType.Numeric:
                        ex = new ExpandedNodeId((uint)dataTypeNodeId.Identifier, Server.NamespaceUris[dataTypeNodeId.NamespaceIndex]);
                        break;
                    case IdType.String:
                        ex = new ExpandedNodeId(dataTypeNodeId.Identifier.ToString(), Server.NamespaceUris[dataTypeNodeId.NamespaceIndex]);
                        break;
                    default:
                        ex = null;
                        break;
                }
                EncodeableFactory.GlobalFactory.RemoveGenericDataTypeMapping(ex);
                // Each matching node is deleted with the deletion flag the dictionary node also
                // uses.
                DeleteNode(requestContext, dataTypeNodeId, true);
            }
        }

        #region IInitializeNodeManager

        /// <summary>
        /// True only after AddStructureProviders has stored a list and passed the configuration
        /// check.
        /// </summary>
        bool IInitializeNodeManager.IsInitialized => structureProviders != null && initialized;

        /// <summary>
        /// Accepts the provider list once; a second call after success throws.
        /// </summary>
        void IInitializeNodeManager.AddStructureProviders(IList<IStructureProvider> providers)
        {
            if (((IInitializeNodeManager)this).IsInitialized)
                throw new InvalidOperationException("The node manager was already initialized !");
            // The list is stored before the configuration check; if that check throws, initialized
            // stays false, so IsInitialized is still false and the call can be made again.
            structureProviders = providers ?? throw new ArgumentNullException(nameof(providers));
            if (Configuration == null)
                throw new InvalidOperationException("The node manager is not properly initialized ! The parameters are missing!");

            initialized = true;
            OnInitialized();
        }

        IList<IStructureProvider> IInitializeNodeManager.StructureProviders
        {
            get
            {
                // Wraps the list read-only so callers can't change which providers run; before
                // initialization the list is empty.
                return new ReadOnlyCollection<IStructureProvider>(structureProviders ?? Array.Empty<IStructureProvider>());
            }
        }

        #endregion

        #region NodeManagerBase
        /// <summary>
        /// Passes AfterReconfig to every provider in list order, logging each failure and
        /// continuing.
        /// </summary>
        public virtual void AfterReconfig()
        {
            if (IsShutDown)
                return;
            if (!IsActive)
                return;
            if (structureProviders == null)
                return;

            foreach (var structureProvider in structureProviders)
            {
                try
                {
                    structureProvider.AfterReconfig();
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                        "The provider '" + structureProvider.DisplayName + "' can not handle Reconfig in the node manager " + DefaultNamespaceUri + "!");
                }
            }
        }
        /// <summary>
        /// Passes BeforeReconfig to every provider in list order under the same conditions as
        /// AfterReconfig.
        /// </summary>
        public virtual void BeforeReconfig()
        {
            if (IsShutDown)
                return;
            if (!IsActive)
                return;
            if (structureProviders == null)
                return;
            foreach (var structureProvider in structureProviders)
            {
                try
                {
                    structureProvider.BeforeReconfig();
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                        "The provider '" + structureProvider.DisplayName + "' can not handle Reconfig in the node manager " + DefaultNamespaceUri + "!");
                }
            }
        }
        /// <summary>
        /// Continues a translation at a target node; a null id or a node without a browse handle
        /// adds no targets and still returns Good.
        /// </summary>
        private StatusCode Translate(RequestContext context, NodeId startingNodeId, RelativePath path, uint index,
            BrowsePathResult browseResult)
        {
            if (NodeId.IsNull(startingNodeId))
                return StatusCodes.Good;
            BrowseHandle browseHandle = null;
            var error = GetBrowseHandle(context, null, startingNodeId, out browseHandle);
            if (!error.IsBad())
                return CallTranslate(context, browseHandle, path, index, browseResult);
            return StatusCodes.Good;
        }

        /// <summary>
        /// Follows one element of the relative path from the handle's node, reading every page of
        /// references. Matches at the last element, or matches with absolute ids, become targets;
        /// other matches are visited and followed with the next element, either here or through the
        /// server's internal client. The loop ends with BadTimeout once the operation deadline
        /// passes, unless a debugger is attached or the context is the server's default one.
        /// </summary>
        private StatusCode Translate(RequestContext context, BrowseHandle browseHandle, RelativePath path, uint index,
            BrowsePathResult browseResult)
        {
            // The last element is marked by uint.MaxValue, the standard's marker for a fully
            // followed path; for 3 elements, index 2 becomes uint.MaxValue and index 0 stays 0.
            var element = path.Elements[(int)index];
            index = path.Elements.Count - 1 <= index ? uint.MaxValue : index;

            // check for valid handle.
            if (browseHandle.UserAccessManager != null && !context.IsDefaultServerContext &&
                 !browseHandle.UserAccessManager.HasAccess(context, browseHandle))
            {
                // Reached only for a non-default context whose handle has an access manager that
                // denies browsing.
                return StatusCodes.BadUserAccessDenied;
            }

            // setup continuation point.
            var continuationPoint = new ContinuationPoint
            {
                NodeManager = browseHandle.NodeManager,
                NodeToBrowse = browseHandle,
                TargetName = element.TargetName,
                Settings = new BrowseDescription
                {
                    NodeId = browseHandle.NodeId,
                    ReferenceTypeId = element.ReferenceTypeId,
                    BrowseDirection = element.IsInverse ? BrowseDirection.Inverse : BrowseDirection.Forward,
                    IncludeSubtypes = element.IncludeSubtypes,
                    ResultMask = (uint)BrowseResultMask.TargetInfo,
                    NodeClassMask = (uint)NodeClass.Unspecified
                }
            };

            // Collects the distinct intermediate targets of this element, so a node reached
            // through several references is followed only once.
            var visited = new HashSet<NodeId>();

            // Each pass reads one page of references; the loop leaves through the return below
            // once no continuation point remains.
            while (Debugger.IsAttached || context.IsDefaultServerContext ||
                   context.OperationDeadline >= Utils.GetTickCount())
            {
                var references = new List<ReferenceDescription>();

                var error = CallBrowse(context, continuationPoint, references);
                // A new continuation point replaces the old one, which is disposed; a null one
                // also disposes the old one and ends paging.
                if (error != continuationPoint)
                {
                    continuationPoint.Dispose();
                    continuationPoint = error;
                }


                // Only references whose browse name equals the element's target name, namespace
                // included, are considered.
                foreach (var reference in
                    references.Where(rd => rd.BrowseName == element.TargetName))
                {
                    // unqualified or absolute path.
                    if (index == uint.MaxValue || reference.NodeId.IsAbsolute)
                    {
                        // A target already in the result is not added twice; it keeps the larger
                        // RemainingPathIndex of the two matches.
                        var duplicated = false;
                        foreach (var target in browseResult.Targets.Where(target =>
                            target.TargetId == reference.NodeId))
                        {
                            if (index > target.RemainingPathIndex)
                                target.RemainingPathIndex = index;
                            duplicated = true;
                            break;
                        }

                        if (!duplicated)
                            browseResult.Targets.Add(new BrowsePathTarget
                            {
                                TargetId = reference.NodeId,
                                RemainingPathIndex = index
                            });
                        continue;
                    }


                    // At this point the element is not the last one and the target is local to the
                    // server, so it is followed later with the next element.
                    var targetId = (NodeId)reference.NodeId;

                    // check for circular references.
                    if (visited.Contains(targetId))
                        continue;

                    visited.Add(targetId);
                }

                // Recursion starts only after all pages of this element are read, so every visited
                // target is known.
                if (continuationPoint == null)
                {
                    foreach (var targetId in visited)
                    {
                        // The deadline is checked again before each target, because each recursion
                        // can take time.
                        if (!(Debugger.IsAttached || context.IsDefaultServerContext ||
                              context.OperationDeadline >= Utils.GetTickCount())) return StatusCodes.BadTimeout;
                        try
                        {
                            // Targets in this manager's namespaces are translated here, others
                            // through the server's internal client, always with the next path
                            // index.
                            var result = NamespaceIndexes.Contains(targetId.NamespaceIndex)
                                ? Translate(context, targetId, path, index + 1, browseResult)
                                : Server.InternalClient.Translate(context, targetId, path, index + 1, browseResult);

                            // A timeout from a deeper level stops the whole translation; other
                            // statuses let the next target continue.
                            if (result == StatusCodes.BadTimeout)
                                return result;
                        }
                        catch (Exception ex1)
                        {
                            if ((ex1 as StatusException)?.StatusCode == StatusCodes.BadTimeout)
                                return StatusCodes.BadTimeout;
                            // Other errors are logged and the remaining targets are still
                            // followed.
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex1,
                                "Unexpected error following browse path: " + element.TargetName);
                        }
                    }

                    // Good is returned even when no target matched; the targets collected in
                    // browseResult carry the outcome.
                    return StatusCodes.Good;
                }
            }

            // Reached only when the deadline passes while references are still being paged.
            return StatusCodes.BadTimeout;
        }

        /// <summary>
        /// The explicit IFrameworkNodeManager members expose protected base members, such as the
        /// in-memory node lock and node creation, to framework callers.
        /// </summary>
        object IFrameworkNodeManager.InMemoryNodeLock => InMemoryNodeLock;

        MethodNode IFrameworkNodeManager.CreateMethod(RequestContext context, CreateMethodSettings settings)
        {
            return CreateMethod(context, settings);
        }

        ObjectNode IFrameworkNodeManager.CreateObject(RequestContext context, CreateObjectSettings settings)
        {
            return CreateObject(context, settings);
        }

        VariableNode IFrameworkNodeManager.CreateVariable(RequestContext context, CreateVariableSettings settings)
        {
            return CreateVariable(context, settings);
        }

        Node IFrameworkNodeManager.FindInMemoryNode(NodeId sourceId, NodeId referenceTypeId, bool isInverse,
            QualifiedName[] browseNames)
        {
            return FindInMemoryNode(sourceId, referenceTypeId, isInverse, browseNames);
        }

        Node IFrameworkNodeManager.FindInMemoryNode(NodeId nodeId)
        {
            return FindInMemoryNode(nodeId);
        }

        /// <summary>
        /// The IStructureProviderManager members in this part hand providers the namespace index,
        /// the server and type creation of the base.
        /// </summary>
        ushort IStructureProviderManager.DefaultNamespaceIndex => DefaultNamespaceIndex;

        NormeTra.UaServer.ServerManager IStructureProviderManager.Server => Server;

        void IStructureProviderManager.CreateGenericDataType(RequestContext context, GenericDataType dataType,
            ushort namespaceIndex)
        {
            CreateGenericDataType(context, dataType, namespaceIndex);
        }
        #endregion

        #region IStructureProviderManager

        /// <summary>
        /// Creates a type dictionary through the base with the caller's settings, bypassing the
        /// per-scheme cache and the numeric id setting of the private CreateTypeDictionary.
        /// </summary>
        SchemaBuilder IStructureProviderManager.CreateTypeDictionary(RequestContext serverDefaultRequestContext,
            CreateTypeDictionarySettings settings)
        {
            return CreateTypeDictionary(serverDefaultRequestContext, settings);
        }

        #endregion
    }
}
