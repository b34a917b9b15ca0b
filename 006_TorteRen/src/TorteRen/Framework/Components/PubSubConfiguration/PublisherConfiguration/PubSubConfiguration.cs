/*
 * Loads, removes and saves the PubSub configuration held in the server's address space under the
 * PublishSubscribe node. Initialize must run first: it stores the node manager, builds the JSON
 * serializer settings and links the PublishSubscribe, Status and PublishedDataSets nodes to their
 * models, each of which receives this instance. GetPubSubConfigStructureProvider reads a .pscj
 * file or PublisherConfiguration.json into a PubSubConfigurationFile. AddPubSubConfiguration turns
 * that into data set folders, published data sets and connections, each tagged with the source
 * file name so that RemovePubSubConfiguration and ConfigFileNameChanged can find them later.
 * StartSaveTimer arms a 10-second one-shot timer whose handler writes every connection and data
 * set not taken from a .pscj file back to PublisherConfiguration.json and then reports a model
 * change event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Timers;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations;
using TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using IFileSystem = System.IO.Abstractions.IFileSystem;
using IFileInfo = System.IO.Abstractions.IFileInfo;
using ObjectTypeIds = NormeTra.UaBase.ObjectTypeIds;
using ObjectIds = NormeTra.UaBase.ObjectIds;
using MethodIds = NormeTra.UaBase.MethodIds;
using VariableIds = NormeTra.UaBase.VariableIds;
using VariableTypeIds = NormeTra.UaBase.VariableTypeIds;
using DataTypeIds = NormeTra.UaBase.DataTypeIds;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    /// <summary>
    /// Implements both the configuration interface and the save-timer interface, so the models
    /// created in Initialize can reach StartSaveTimer through the same object that built them.
    /// </summary>
    public class PubSubConfiguration : IPubSubConfiguration, IPubSubSaveTimer
    {
        /// <summary>
        /// Resolves the vendor folder under which PersistPubSubConfiguration writes
        /// PublisherConfiguration.json.
        /// </summary>
        private readonly IEnvironment environment;
        /// <summary>
        /// Passed to every model and reader this class creates; it is not used directly here.
        /// </summary>
        private readonly IErrorStateListener errorStateListener;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        /// <summary>
        /// Null until Initialize assigns it. Nearly every other method dereferences it, so calling
        /// them before Initialize throws a NullReferenceException.
        /// </summary>
        private IFrameworkNodeManager nodeManager;

        /// <summary>
        /// Read only once, when Initialize builds the PublishSubscribe model, so a value set after
        /// Initialize does not reach that model.
        /// </summary>
        public string QueueNamePrefix { get; set; } = "LANDALIA/KRC";
        /// <summary>
        /// File access goes through this abstraction for both reading and writing, so a substitute
        /// file system can be injected.
        /// </summary>
        private IFileSystem FileSystem { get; }
        
        /// <summary>
        /// Stays null until the first StartSaveTimer call and becomes null again after
        /// StopSaveTimer. After it fires, the timer is stopped but the reference is kept, so it can
        /// be restarted.
        /// </summary>
        private System.Timers.Timer SaveTimer { get; set; }
        
        /// <summary>
        /// Created in Initialize and shared by reading and writing, so PublisherConfiguration.json
        /// is parsed with the same converters that wrote it.
        /// </summary>
        private JsonSerializerSettings Settings { get; set; }

        /// <summary>
        /// Only stores the dependencies. No node is touched here, because the node manager only
        /// arrives later through Initialize.
        /// </summary>
        public PubSubConfiguration(IFileSystem fileSystem, IEnvironment environment,
            IErrorStateListener errorStateListener, ITelbeliaUserAccessManager userAccessManager)
        {
            this.environment = environment;
            this.errorStateListener = errorStateListener;
            this.userAccessManager = userAccessManager;
            this.FileSystem = fileSystem;
        }

        /// <summary>
        /// Replaces the config file name stored in the connections and published data sets by the new name.
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public void ConfigFileNameChanged(string oldName, string newName)
        {
            // Connections are found by browsing the HasComponent object children of
            // PublishSubscribe and keeping those whose type definition is PubSubConnectionType.
            var serverInternalClient = nodeManager.Server.InternalClient;
            var requestContext = nodeManager.Server.DefaultRequestContext;
            var connectionTypeNodesFilter = new BrowseDescription()
            {
                NodeId = ObjectIds.PublishSubscribe,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                BrowseDirection = BrowseDirection.Forward,
                NodeClassMask = (uint) NodeClass.Object,
                ResultMask = (uint) BrowseResultMask.All
            };
            // The query is lazy: Browse runs once, but FindNode runs per item as the foreach walks
            // it. FindNode can yield null, which the loop handles with the null-conditional
            // access.
            var connectionNodeIds = serverInternalClient.Browse(requestContext, null, connectionTypeNodesFilter).Where(refDescription =>
                    refDescription.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                        .Equals(ObjectTypeIds.PubSubConnectionType))
                .Select(refDescription => nodeManager.Server.FindNode<ObjectNode>(refDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris)));

            foreach (var connectionNode in connectionNodeIds)
            {
                // Objects that carry no connection model, such as nodes created elsewhere, are
                // left alone.
                var model = connectionNode?.UserData as LandaliaPubSubConnectionModel;
                if (model == null)
                {
                    continue;
                }
                
                // Contains makes this a substring match. A stored name "cfg/a.pscj" matches an
                // oldName of "a.pscj", and the whole stored value is then replaced by newName, not
                // only the matching part.
                if (model.ConfigFileName.Contains(oldName))
                {
                    model.ConfigFileName = newName;    
                }
            }
            // Data sets are renamed only on an exact match of the stored name, which is stricter
            // than the substring test used for connections above.
            RenamePublishedDataSetsConfigFile(oldName, newName);
        }

        /// <summary>
        /// Returns an PubSubConfigStructureProvider containing all PubSub configuration objects of the PubSubLoader-Folder-Path as a PubSubConfigDataType file.
        /// </summary>
        /// <param name="configFile"> The file info of the current PubSubLoader-Folder-Path config file for each.</param>
        /// <returns></returns>
        public PubSubConfigurationFile GetPubSubConfigStructureProvider(IFileInfo configFile)
        {

            // The extension test ignores case, so ".PSCJ" also goes down this path. A null result
            // from the reader falls through to the final return null.
            if (configFile.Extension.Equals(".pscj", StringComparison.OrdinalIgnoreCase))
            {
                var readConfig = new GenericPubSubConfiguration(errorStateListener, nodeManager);
                var configFiles = readConfig.ReadPubSubConfiguration(configFile);

                if (configFiles != null)
                {
                    return new PubSubConfigurationFile(configFile.FullName, configFiles);
                }
            }
            else if(configFile.Name.Equals("PublisherConfiguration.json", StringComparison.OrdinalIgnoreCase) && configFile.Exists)
            {
                // This branch runs only for a file named exactly PublisherConfiguration.json,
                // compared without case, that exists. Any other file name or extension yields
                // null.
                try
                {
                    // The file is decoded as UTF-8, which matches the encoding that
                    // PersistPubSubConfiguration writes by default.
                    var publisherConfigFile = FileSystem.File.ReadAllText(configFile.FullName, System.Text.Encoding.UTF8);
                    var traceWriter = new MemoryTraceWriter();
                    // A new trace writer is placed on the shared Settings for each read, so every
                    // call starts with an empty trace. This line throws if Initialize has not yet
                    // created Settings, and the catch below turns that into a logged error.
                    Settings.TraceWriter = traceWriter;
                    // The converters registered in Initialize handle extension objects, variants,
                    // qualified-name collections and type infos within the JSON.
                    var pubSubConfigDataType = JsonConvert.DeserializeObject<PubSubConfigurationDataType>(publisherConfigFile, Settings);
                    if (pubSubConfigDataType != null)
                    {
                        // The null second argument means no generic configuration is attached. As
                        // a result, AddPubSubConfiguration finds no generic data sets for this
                        // file and uses the standard data set path for each one.
                        var pubSubConfigurationDataType = new PubSubConfigDataType(pubSubConfigDataType, null);
                        return new PubSubConfigurationFile(configFile.FullName, pubSubConfigurationDataType);
                    }
                    // Newtonsoft returns null for empty or whitespace-only text, so an empty file
                    // ends here with a warning instead of an exception.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            $"Failed to deserialize PublisherConfiguration.json");

                    return null;
                }
                catch (Exception e)
                {
                    // I/O and JSON errors are logged with the exception text, and the method then
                    // returns null like the other failure paths.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Failed to read PubSubConfiguration" + e);
                }
            }
            return null;
        }

        /// <summary>
        /// Delete all the added nodes in each defined PubSubLoader-Folder-Path.
        /// </summary>
        /// <param name="configFileName"> The file info of the PubSubLoader-Folder-Path config file.</param>
        public void RemovePubSubConfiguration(string configFileName)
        {
            // Walks the same connection browse as ConfigFileNameChanged but removes the nodes
            // instead of renaming them, then removes the data sets from the same file.
            var connectionRefDescList = nodeManager.Server.InternalClient.Browse(nodeManager.Server.DefaultRequestContext,
                null,
                new BrowseDescription()
                {
                    NodeId = ObjectIds.PublishSubscribe,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    BrowseDirection = BrowseDirection.Forward,
                    NodeClassMask = (uint) NodeClass.Object,
                    ResultMask = (uint) BrowseResultMask.All
                });
            // Counts only successful deletions. It is used only for the summary log line.
            int removedConnections = 0;
            foreach (var reference in connectionRefDescList)
            {
                // Components of PublishSubscribe that are not connections, such as the Status and
                // PublishedDataSets objects, are skipped here.
                if (!reference.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                    .Equals(ObjectTypeIds.PubSubConnectionType))
                {
                    continue;
                }

                var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                if (node == null)
                {
                    continue;
                }
                if (!(node.UserData is LandaliaPubSubConnectionModel model))
                    continue;
                // This is the same substring match as in ConfigFileNameChanged, so a short
                // configFileName can match connections from several files.
                if (!model.ConfigFileName.Contains(configFileName))
                    continue;
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    $"Now deleting LandaliaPubSubConnectionModel node {node.NodeId}");
                (model.Address as LandaliaAddressModel)?.Dispose();
                (model.Status as LandaliaPubSubStatusModel)?.Dispose();
                // Passing true deletes the whole connection subtree, including writer groups and
                // data set writers.
                var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, node.NodeId, true);
                if (deleteNode.IsGood())
                {
                    removedConnections++;
                    continue;
                }
                // A failed delete is logged and not counted, and the loop goes on with the
                // remaining connections.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("DeleteNode failed {0}", node.NodeId);
            }

            // Data sets are removed only after all connections are gone. Their match on the file
            // name is exact, not a substring test.
            int removedDataSets = RemovePublishedDataSets(configFileName);

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"removed configuration for {configFileName} (Connections={removedConnections}, DataSets={removedDataSets})");
            // Restarts the save countdown so that, about 10 seconds later,
            // PublisherConfiguration.json no longer contains the removed items, or is deleted if
            // nothing remains.
            StartSaveTimer();
        }
        /// <summary>
        /// Stops the PubSub variable synchronization by disposing the address and status models of all connections.
        /// </summary>
        public void StopPubSubConfigKrlVarSync()
        {

            // Applies to every connection, whatever file it came from. The nodes themselves stay
            // in place, and only the address and status models are disposed.
            var serverInternalClient = nodeManager.Server.InternalClient;
            var requestContext = nodeManager.Server.DefaultRequestContext;
            var connectionTypeNodesFilter = new BrowseDescription()
            {
                NodeId = ObjectIds.PublishSubscribe,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                BrowseDirection = BrowseDirection.Forward,
                NodeClassMask = (uint)NodeClass.Object,
                ResultMask = (uint)BrowseResultMask.All
            };
            var connectionNodeIds = serverInternalClient.Browse(requestContext, null, connectionTypeNodesFilter).Where(refDescription =>
                    refDescription.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                        .Equals(ObjectTypeIds.PubSubConnectionType))
                .Select(refDescription => nodeManager.Server.FindNode<ObjectNode>(refDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris)));

            foreach (var connectionNode in connectionNodeIds)
            {
                if (!(connectionNode?.UserData is LandaliaPubSubConnectionModel model))
                    continue;

                (model.Address as LandaliaAddressModel)?.Dispose();
                (model.Status as LandaliaPubSubStatusModel)?.Dispose();
            }
        }


        /// <summary>
        /// Adds configs to the PubSubLoader-Folder
        /// </summary>
        /// <param name="configProvider">the configuration that is to be added.</param>
        public void AddPubSubConfiguration(PubSubConfigurationFile configProvider)
        {
            // Needs the folder model that Initialize links to PublishedDataSets. Without it, the
            // method returns without adding anything and without logging.
            var publishedDataSetFolderNode = nodeManager.Server.FindNode<ObjectNode>(ObjectIds.PublishSubscribe_PublishedDataSets)?.UserData as LandaliaDataSetFolderModel;

            if (publishedDataSetFolderNode == null)
                return;

            try
            {
                // A failed name check rejects the whole file, so either nothing from a file is
                // added or every data set and connection is attempted. The check itself makes no
                // changes.
                if (!DuplicateNameCheck(configProvider)) 
                {
                    return;
                }
            }
            catch (Exception e)
            {
                // Any exception during the check, for example a null collection in the
                // configuration, also rejects the file.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, "Unhandled Exception in DuplicateNameCheckAndCorrection.");
                return;
            }
            
            
            // Data sets are added before connections. This count includes every data set handed
            // on, even one whose source type was unknown and only produced a warning.
            int dataSetsAdded = 0;
            foreach (var dataSet in configProvider.Configuration.ConfigDataType.PublishedDataSets)
            {
                // The data set's folder path, for example ["A","B"], is created beneath
                // PublishedDataSets wherever folders are missing. The returned model is the
                // deepest folder.
                var node = CreateFoldersAndGetFolderModel(publishedDataSetFolderNode, dataSet.DataSetFolder);
                if (node == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Cannot create LandaliaDataSetFolderModel for " + dataSet.Name + "!");
                    continue;
                }
                // A generic data set is matched by name. GenericConfig is null for
                // PublisherConfiguration.json input, so in that case this stays null and the
                // standard path is used.
                var genericDataSet = configProvider.Configuration.GenericConfig?.DataSets.FirstOrDefault(d => d.Name == dataSet.Name);
                if (genericDataSet != null)
                {
                    // The file-level namespace table is copied onto the matched data set so it can
                    // resolve its node references on its own later.
                    genericDataSet.Namespaces = configProvider.Configuration.GenericConfig?.Namespaces;
                }
                AddPublishedDataSets(dataSet, node, configProvider.ConfigFileName, genericDataSet);
                dataSetsAdded++;
            }

            int connectionsAdded = 0;
            foreach (var connection in configProvider.Configuration.ConfigDataType.Connections)
            {
                // The PublishSubscribe model is looked up for each connection. If it is missing,
                // the method returns at once, skipping the remaining connections and the summary
                // log.
                var publishSubScribe = nodeManager.Server.FindNode<ObjectNode>(ObjectIds.PublishSubscribe)?.UserData as LandaliaPublishSubscribeModel;
                if (publishSubScribe == null)
                    return;
                // On success, the new connection's node id is returned through the out parameter
                // and used to tag the connection with its source file.
                var status = publishSubScribe.AddConnection(nodeManager.Server.DefaultRequestContext, publishSubScribe, connection, out var pubSubConnectionNodeId);
                
                if (status.IsGood())
                {
                    var pubSubConnectionModel = nodeManager.Server.FindNode<ObjectNode>(pubSubConnectionNodeId)?.UserData as LandaliaPubSubConnectionModel;
                    if (pubSubConnectionModel != null)
                    {
                        // This tag is what RemovePubSubConfiguration, ConfigFileNameChanged and
                        // the .pscj filter in PersistPubSubConfiguration look at later.
                        pubSubConnectionModel.ConfigFileName = configProvider.ConfigFileName;   
                    }
                    connectionsAdded++;
                    continue;
                }
                // A failed connection is logged and skipped. The connections already added stay in
                // place.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("AddConnection failed for " + configProvider.ConfigFileName);
            }
            
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"successfully processed {configProvider.ConfigFileName} (Connections={connectionsAdded}, DataSets={dataSetsAdded})");
        }


        /// <summary>
        /// Initializes the PubSub nodes once per flow: added the node and merthods of each described model.
        /// </summary>
        /// <param name="nodeMgr">
        /// The node manager of the PubSub nodes that should be initialized
        /// </param>
        public void Initialize(IFrameworkNodeManager nodeMgr)
        {

            // This must run before any other member is used, because every node operation goes
            // through this field.
            nodeManager = nodeMgr ?? throw new ArgumentNullException(nameof(nodeMgr));

            // Node manager 0 is the one that owns namespace 0, where the standard PublishSubscribe
            // nodes live. The cast throws if that node manager is not a BaseNodeManager.
            var baseNodeManager = (BaseNodeManager) nodeManager.Server.RootNodeManager.FindNodeManager(0);

            // These converters make the standard UA structures, extension objects and variants
            // readable and writable as JSON, for both loading and persisting.
            Settings = new JsonSerializerSettings
            {
                Converters = new JsonConverter[]
                {
                    new ExtensionObjectConverter(nodeManager),
                    new QualifiedNameCollectionConverter(),
                    new VariantConverter(),
                    new TypeInfoConverter()
                },
            };

            // The PublishSubscribe node receives a model that can add connections. That model
            // receives this instance, so it can later trigger saves.
            var pubSubModel = new LandaliaPublishSubscribeModel(errorStateListener, this, QueueNamePrefix, nodeManager, userAccessManager);
            baseNodeManager.LinkModelToNode(ObjectIds.PublishSubscribe, pubSubModel, null);

            var dataSetFolderModel = new LandaliaDataSetFolderModel(this, nodeManager, ObjectIds.PublishSubscribe_PublishedDataSets);

            var nodeId = ObjectIds.PublishSubscribe_Status;
            // The overall PubSub status starts as Operational with an empty error message.
            // OnSave's Enabled value is read from this State variable.
            var pubSubStatusModel = new LandaliaPubSubStatusModel(errorStateListener, this, nodeManager)
            {
                State = PubSubState.Operational,
                OwnNodeId = nodeId,
                ErrorMessage = ""
            };
            baseNodeManager.LinkModelToNode(nodeId, pubSubStatusModel, null);
            
            // The Enable and Disable methods are instantiated from the PubSubStatusType templates
            // under the Status object. The auto-generation flag controls how their node ids are
            // assigned.
            baseNodeManager.CreateMethodNodeFromTemplate(nodeId, MethodIds.PubSubStatusType_Enable,
                nodeManager.NodeIdAutoGenerationEnabled);
            baseNodeManager.CreateMethodNodeFromTemplate(nodeId, MethodIds.PubSubStatusType_Disable,
                nodeManager.NodeIdAutoGenerationEnabled);

            // The five DataSetFolderType methods are created under PublishedDataSets from their
            // type templates before the folder model is linked to that node.
            baseNodeManager.CreateMethodNodeFromTemplate(ObjectIds.PublishSubscribe_PublishedDataSets, MethodIds.DataSetFolderType_AddDataSetFolder,
                nodeManager.NodeIdAutoGenerationEnabled);

            baseNodeManager.CreateMethodNodeFromTemplate(ObjectIds.PublishSubscribe_PublishedDataSets,
                MethodIds.DataSetFolderType_AddPublishedDataItems, nodeManager.NodeIdAutoGenerationEnabled);

            baseNodeManager.CreateMethodNodeFromTemplate(ObjectIds.PublishSubscribe_PublishedDataSets,
                MethodIds.DataSetFolderType_AddPublishedEvents, nodeManager.NodeIdAutoGenerationEnabled);

            baseNodeManager.CreateMethodNodeFromTemplate(ObjectIds.PublishSubscribe_PublishedDataSets,
                MethodIds.DataSetFolderType_RemoveDataSetFolder, nodeManager.NodeIdAutoGenerationEnabled);

            baseNodeManager.CreateMethodNodeFromTemplate(ObjectIds.PublishSubscribe_PublishedDataSets,
                MethodIds.DataSetFolderType_RemovePublishedDataSet, nodeManager.NodeIdAutoGenerationEnabled);

            baseNodeManager.LinkModelToNode(ObjectIds.PublishSubscribe_PublishedDataSets, dataSetFolderModel, null);
        }



        /// <summary>
        /// The first call creates an enabled one-shot timer of 10000 ms. Later calls stop and
        /// restart it, so a burst of changes causes only one save. For example, changes at 0 s and
        /// 4 s lead to a single save at about 14 s.
        /// </summary>
        public void StartSaveTimer()
        {
            if (SaveTimer == null)
            {
                SaveTimer = new System.Timers.Timer
                {
                    Interval = TimeSpan.FromSeconds(10).TotalMilliseconds,
                    Enabled = true,
                    AutoReset = false
                };
                
                // The handler is attached only once, at creation, so restarting the timer never
                // causes duplicate saves.
                SaveTimer.Elapsed += OnSave;
            }
            else
            {
                SaveTimer.Stop();
                SaveTimer.Start();
            }
        }

        /// <summary>
        /// Any save still pending is dropped. The handler is detached and the reference cleared, so
        /// the next StartSaveTimer creates a fresh timer.
        /// </summary>
        public void StopSaveTimer()
        {
            if (SaveTimer != null)
            {
                SaveTimer.Stop();
                SaveTimer.Elapsed -= OnSave;
                SaveTimer = null;
            }
        }

        /// <summary>
        /// True for models loaded from a .pscj file, in any letter case. CollectDataSets uses it to
        /// keep those data sets out of PublisherConfiguration.json.
        /// </summary>
        private static bool IsFromDataSetConfiguration(ILandaliaPublishedDataSetModel model)
        {
            return model.ConfigFileName.EndsWith(".pscj", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tries oldName followed by "(1)", "(2)" and so on, and adds the first candidate not
        /// already in the set. For example, with "Conn" and "Conn(1)" in the set, "Conn(2)" is
        /// returned. Index 1000 is never tried, so 999 candidates exist; when all are taken, an
        /// error is logged and "" is returned.
        /// </summary>
        private string AddNewUniqueName(ISet<string> set, string oldName)
        {
            const int maxValues = 1000;
            const int startIndex = 1;
            const string endString = ")";
            var index = startIndex;
            do
            {
                var newName = oldName + "(" + index + endString;
                if (set.Add(newName)) 
                {
                    return newName;
                }
                ++index;
            } while (index != maxValues);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("sanity check failed (>1000 elements)");
            return "";
        }

        ///<summary>
        ///Adds the configuration dataset with data items.
        ///</summary>
        ///<param name="dataSet">The configuration dataset with data items that should be loaded.</param>
        ///<param name="folderModel"> The folder model where the  data items dataset should be saved.</param>
        ///<param name="configFileName">the file name of config file.</param>
        ///<param name="genericDataSet">generic dataset configuration</param>
        ///<returns></returns>
        private void AddPublishedDataItems(PublishedDataSetDataType dataSet, LandaliaDataSetFolderModel folderModel,
            string configFileName, PubSubDataSet genericDataSet)
        {
            // A generic data set from a .pscj file is built from its own description. Otherwise,
            // the standard PublishedDataSetDataType is used. Both overloads report the created
            // node's id through the out parameter.
            NodeId pDataSetDataItemNodeId;
            if (genericDataSet != null)
            {
                folderModel.AddPublishedDataItemsIntern(dataSet.Name, genericDataSet,
                    out pDataSetDataItemNodeId);
            }
            else
            {
                folderModel.AddPublishedDataItemsIntern(dataSet, out pDataSetDataItemNodeId);
            }
            var publishedDataItemsModel = nodeManager.Server
                    .FindNode<ObjectNode>(pDataSetDataItemNodeId)
                    ?.UserData as
                LandaliaPublishedDataItemsModel;
            // If the created node has no data items model, for example because creation failed,
            // the node is left without a file tag, so removal by file name will not find it.
            if (publishedDataItemsModel == null)
                return;
            publishedDataItemsModel.ConfigFileName = configFileName;
            
            // The configuration version from the file is written to both the metadata and the
            // model, so reloading a saved file keeps the version it had.
            publishedDataItemsModel.DataSetMetaData.ConfigurationVersion =
                dataSet.DataSetMetaData.ConfigurationVersion;
            publishedDataItemsModel.ConfigurationVersion = dataSet.DataSetMetaData.ConfigurationVersion;
        }

        ///<summary>
        ///Adds the configuration dataset according to the type of its data set source.
        ///</summary>
        ///<param name="dataSet">The configuration dataset that should be loaded.</param>
        ///<param name="folderModel"> The folder model where the dataset should be saved.</param>
        ///<param name="configFileName">the file name of config file.</param>
        ///<param name="genericDataSet">generic dataset configuration</param>
        private void AddPublishedDataSets(PublishedDataSetDataType dataSet, LandaliaDataSetFolderModel folderModel,
            string configFileName, PubSubDataSet genericDataSet)
        {
            // Dispatches on the runtime type of the decoded data set source. A missing source
            // gives null and is skipped without a log.
            var dataSetSource = dataSet.DataSetSource?.Body;
            if (dataSetSource is PublishedDataItemsDataType)
            {
                AddPublishedDataItems(dataSet, folderModel, configFileName, genericDataSet);
            }
            else if (dataSetSource is PublishedHistoricalEventsDataType publishedHistoricalEventsDataType)
            {
                AddPublishedEvents(dataSet, folderModel, configFileName, publishedHistoricalEventsDataType, genericDataSet);
            }
            else if (dataSetSource is PublishedEventsDataType publishedEventsDataType)
            {
                AddPublishedEvents(dataSet, folderModel, configFileName, publishedEventsDataType, genericDataSet);
            }
            else if (dataSetSource is PublishedTriggeredFilesDataType publishedTriggeredFilesDataType)
            {
                AddPublishedFileData(dataSet, folderModel, configFileName, publishedTriggeredFilesDataType, genericDataSet);
            }
            else if (dataSetSource is PublishedFilesDataType publishedFilesDataType)
            {
                AddPublishedFileData(dataSet, folderModel, configFileName, publishedFilesDataType, genericDataSet);
            }
            else if (dataSetSource != null)
            {
                // A source of any other type only produces a warning. AddPubSubConfiguration still
                // counts it as added.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Failed to add PublishedDataSet " + dataSet.Name + " defined in " + configFileName);
            }
        }

         ///<summary>
        ///Adds the configuration dataset with events.
        ///</summary>
        ///<param name="dataSet">The configuration dataset with data items that should be loaded.</param>
        ///<param name="folderModel"> The folder model where the  data items dataset should be saved.</param>
        ///<param name="configFileName">the file name of config file.</param>
        ///<param name="publishedEventsDataType">The events that should be added</param>
        ///<param name="genericDataSet">generic dataset configuration</param>
        private void AddPublishedEvents(PublishedDataSetDataType dataSet, LandaliaDataSetFolderModel folderModel, string configFileName,
            PublishedEventsDataType publishedEventsDataType, PubSubDataSet genericDataSet)
        {
            
            // Copy field types and field names of corresponding data set to new arrays.
            var fieldTypeArray = new ushort[dataSet.DataSetMetaData.Fields.Count];
            // The two arrays are index-parallel: entry i holds the name and the flags of metadata
            // field i, and the flags are narrowed to ushort for the folder model's method.
            var fieldNameArray = new string[dataSet.DataSetMetaData.Fields.Count];
            for (var i = 0; i < fieldNameArray.Length; i++)
            {
                fieldNameArray[i] = dataSet.DataSetMetaData.Fields[i].Name;
                fieldTypeArray[i] = (ushort) dataSet.DataSetMetaData.Fields[i].FieldFlags;
            }
            
            // A separate request context carries the full events source in its UserData, alongside
            // the individual arguments passed to the folder model.
            var requestContext = new RequestContext(nodeManager.Server, null, nodeManager.Server.DefaultRequestContext.RequestType)
            {
                UserData = publishedEventsDataType
            };
            StatusCode addPublishedEventsStatus = folderModel.AddPublishedEvents(
                requestContext, folderModel, dataSet.Name, publishedEventsDataType.EventNotifier,
                fieldNameArray, fieldTypeArray, publishedEventsDataType.SelectedFields.ToArray(),
                publishedEventsDataType.Filter, out var configurationVersion, out var eventsNodeId);
           
            // If adding the events data set fails, the method returns without a log, and the data
            // set gets no file tag.
            if (!addPublishedEventsStatus.IsGood())
            {
                return;
            }
            
            var addedModel = nodeManager.Server.FindNode<ObjectNode>(eventsNodeId)?.UserData;

            // The folder model can create either a current or a historical events model. Both
            // receive the same file tag, node manager and generic data set so that removal and
            // saving treat them alike.
            if (addedModel is LandaliaPublishedEventsItemsModel eventsItemsModel)
            {
                eventsItemsModel.ConfigFileName = configFileName;
                eventsItemsModel.NodeManager = nodeManager;
                eventsItemsModel.GenericDataSet = genericDataSet;
            }
            else if (addedModel is LandaliaPublishedHistoricalEventsModel historicEventsItemsModel)
            {
                historicEventsItemsModel.ConfigFileName = configFileName;
                historicEventsItemsModel.NodeManager = nodeManager;
                historicEventsItemsModel.GenericDataSet = genericDataSet;
            }
        }

        /// <summary>
        /// Creates a PublishedFilesType object under the folder, with a node id derived from the
        /// folder and the data set name. A StatusException from CreateObject is logged and stops
        /// the method before a model is linked.
        /// </summary>
        private void AddPublishedFileData(PublishedDataSetDataType dataSet, LandaliaDataSetFolderModel folderModel, string configFileName, PublishedFilesDataType publishedFilesData, PubSubDataSet genericDataSet)
        {
            var config = new CreateObjectSettings
            {
                BrowseName = new QualifiedName(dataSet.Name, nodeManager.DefaultNamespaceIndex),
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ParentNodeId = folderModel.OwnNodeId,
                TypeDefinitionId = Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedFilesType.ToNodeId(nodeManager.Server.NamespaceUris),
                RequestedNodeId = nodeManager.CreateNextNodeId(folderModel.OwnNodeId, dataSet.Name, NodeClass.Object)
            };
            
            ObjectNode publishedFilesDataItems;
            try
            {
                publishedFilesDataItems = nodeManager.CreateObject(nodeManager.Server.DefaultRequestContext, config);

            }
            catch (StatusException se)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to add node with nodeId: {config.RequestedNodeId} Status:{se.StatusCode}");
                return;
            }

            // A new configuration version is always assigned here, replacing any version read from
            // the file. The triggered-files overload below keeps an existing version instead.
            dataSet.DataSetMetaData.ConfigurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
            var model = new LandaliaPublishedFilesModel(dataSet.Name, publishedFilesData, configFileName, nodeManager, 
                genericDataSet)
            {
               DataSetMetaData = dataSet.DataSetMetaData
            };
            // Linking the model to the node is what later lets RemovePublishedDataSets and
            // RenamePublishedDataSetsConfigFile find this data set by its UserData.
            nodeManager.LinkModelToNode(publishedFilesDataItems.NodeId, model, null);
        }
        
        /// <summary>
        /// Works like the files overload but uses PublishedTriggeredFilesType, keeps an existing
        /// configuration version, and can add an InputArguments property.
        /// </summary>
        private void AddPublishedFileData(PublishedDataSetDataType dataSet, LandaliaDataSetFolderModel folderModel, string configFileName, PublishedTriggeredFilesDataType publishedTriggeredFilesData, PubSubDataSet genericDataSet)
        {
            var config = new CreateObjectSettings
            {
                BrowseName = new QualifiedName(dataSet.Name, nodeManager.DefaultNamespaceIndex),
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ParentNodeId = folderModel.OwnNodeId,
                TypeDefinitionId = Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedTriggeredFilesType.ToNodeId(nodeManager.Server.NamespaceUris),
                RequestedNodeId = nodeManager.CreateNextNodeId(folderModel.OwnNodeId, dataSet.Name, NodeClass.Object)
            };
            
            ObjectNode publishedTriggeredFilesDataItems;
            try
            {
                publishedTriggeredFilesDataItems = nodeManager.CreateObject(nodeManager.Server.DefaultRequestContext, config);

            }
            catch (StatusException se)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to add node with nodeId: {config.RequestedNodeId} Status:{se.StatusCode}");
                return;
            }

            var datasetMetaData = dataSet.DataSetMetaData;
            // A version is created only when the metadata has none, so a version loaded from the
            // file survives.
            datasetMetaData.ConfigurationVersion ??=
                new ConfigurationVersionDataType().SetConfigurationVersion();

            // The InputArguments property exists only when the source defines input arguments. Its
            // browse name uses the namespace index of the management namespace URI.
            if (publishedTriggeredFilesData.InputArguments != null)
            {
                var propertyBrowseName = new QualifiedName("InputArguments",
                    (ushort) nodeManager.Server.NamespaceUris.IndexOf(
                        "http://landalia.com/UA/Management/"));
                var propertyNodeId = nodeManager.CreateNextNodeId(
                    publishedTriggeredFilesDataItems.NodeId, propertyBrowseName,
                    NodeClass.Variable);
                // The property is a one-dimensional, readable and writable string array owned by
                // the data set object, so deleting the data set also removes it.
                var testVariable = new CreateVariableSettings
                {
                    ParentNodeId = publishedTriggeredFilesDataItems.NodeId,
                    RequestedNodeId = propertyNodeId,
                    ParentAsOwner = true,
                    BrowseName = propertyBrowseName,
                    DisplayName = new LocalizedText("", "InputArguments"),
                    Description = new LocalizedText("", ""),
                    TypeDefinitionId = VariableTypeIds.PropertyType,
                    DataType = DataTypeIds.String,
                    ValueRank = ValueRanks.OneDimension,
                    MinimumSamplingInterval = 0.0,
                    ReferenceTypeId = ReferenceTypeIds.HasProperty,
                    AccessLevel = (byte) (AccessLevels.CurrentRead | AccessLevels.CurrentWrite)
                };
                nodeManager.CreateVariable(nodeManager.Server.DefaultRequestContext, testVariable);
            }
        
            // The model's ConfigurationVersion is a clone, so changing the model's version does
            // not change the metadata object shared with the data set.
            var model = new LandaliaPublishedTriggeredFilesModel(dataSet.Name, publishedTriggeredFilesData, genericDataSet, configFileName, nodeManager)
            {
                DataSetMetaData = dataSet.DataSetMetaData,
                ConfigurationVersion = (ConfigurationVersionDataType)
                    dataSet.DataSetMetaData.ConfigurationVersion.Clone()
            };
            
            nodeManager.LinkModelToNode(publishedTriggeredFilesDataItems.NodeId, model, null);
        }

        ///<summary>
        ///Adds the writer groups of a connection node to the connection data type.
        ///</summary>
        ///<param name="connectionNodeId">the nodeId of the connection.</param>
        ///<param name="connection">The connection data type the writer groups are added to.</param>
        private void AddWriterGroupsToConnection(NodeId connectionNodeId, PubSubConnectionDataType connection)
        {
            // Rebuilds the writer group part of a connection from the live nodes, so that saving
            // reflects edits made at runtime.
            var serverInternalClient = nodeManager.Server.InternalClient;
            var requestContext = nodeManager.Server.DefaultRequestContext;
            var writerGroupNodesFilter = new BrowseDescription
            {
                NodeId = connectionNodeId,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                BrowseDirection = BrowseDirection.Forward,
                NodeClassMask = (uint) NodeClass.Object,
                ResultMask = (uint) BrowseResultMask.All
            };
            var writerGroupReferences = serverInternalClient.Browse(requestContext, null, writerGroupNodesFilter)
                .Where(d => d.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                    .Equals(ObjectTypeIds.WriterGroupType));

            foreach (var reference in writerGroupReferences)
            {
                var writerGroupNode = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                if (writerGroupNode == null)
                    continue;

                // A writer group without a Status child is left out of the saved configuration
                // altogether.
                var statusNode = nodeManager.Server.FindChildNode<ObjectNode>(writerGroupNode.NodeId,
                    ReferenceTypeIds.HasComponent, false, new QualifiedName("Status"));
                if (statusNode == null)
                    continue;

                // The data set writers are collected before the model check below, so this browse
                // also runs for groups that are then skipped.
                var dataSetWriters = GetDataSetWritersOfDataSetWriterGroup(writerGroupNode.NodeId);
                if (!(writerGroupNode.UserData is LandaliaWriterGroupModel writerGroupModel))
                    continue;

                var transportSettings = GetWriterGroupTransportSettings(writerGroupNode.NodeId);
                var messageSettings = GetWriterGroupMessageSettings(writerGroupNode.NodeId);
                // Enabled is true only when the Status node carries a status model whose state is
                // not Disabled. A Status node without that model gives false.
                var writerGroup = new WriterGroupDataType
                {
                    Name = writerGroupModel.Name,
                    Enabled = statusNode.UserData is LandaliaPubSubStatusModel statusModel && statusModel.State != PubSubState.Disabled,
                    KeepAliveTime = writerGroupModel.KeepAliveTime,
                    PublishingInterval = writerGroupModel.PublishingInterval,
                    WriterGroupId = writerGroupModel.WriterGroupId,
                    MaxNetworkMessageSize = writerGroupModel.MaxNetworkMessageSize,
                    GroupProperties = writerGroupModel.GroupProperties,
                    MessageSettings = messageSettings,
                    TransportSettings = transportSettings,
                    Priority = writerGroupModel.Priority,
                    LocaleIds = writerGroupModel.LocaleIds,
                    SecurityGroupId = writerGroupModel.SecurityGroupId,
                    DataSetWriters = dataSetWriters,
                    SecurityKeyServices = writerGroupModel.SecurityKeyServices,
                    SecurityMode = writerGroupModel.SecurityMode
                };
                connection.WriterGroups.Add(writerGroup);
            }
        }

        ///<summary>
        ///Gets the connection data as ConnectionDataType.
        ///</summary>
        ///<param name="connectionNode">the node of the connection.</param>
        ///<param name="connectionModel">The model of the connection that you need.</param>
        ///<returns></returns>
        private PubSubConnectionDataType GetConnectionDataTypeFromNodeAndModel(ObjectNode connectionNode,
            LandaliaPubSubConnectionModel connectionModel)
        {
            // The Address and TransportSettings children are optional. When one is missing, the
            // matching fields of the saved structure are null.
            var networkAddressUrlModel = nodeManager.Server
                    .FindChildNode<ObjectNode>(connectionNode.NodeId, ReferenceTypeIds.HasComponent, false,
                        new QualifiedName("Address"))
                    ?.UserData as NetworkAddressUrlModel;
            var transportSettings = nodeManager.Server
                    .FindChildNode<ObjectNode>(connectionNode.NodeId, ReferenceTypeIds.HasComponent, false,
                        new QualifiedName("TransportSettings"))
                    ?.UserData as BrokerConnectionTransportModel;
            var statusNode =
                nodeManager.Server.FindChildNode<ObjectNode>(connectionNode.NodeId, new QualifiedName("Status"));
            return new PubSubConnectionDataType
            {
                Name = connectionModel.Name,
                PublisherId = connectionModel.PublisherId == null ? new Variant(Environment.MachineName)
                    : new Variant(connectionModel.PublisherId, TypeInfo.Construct(connectionModel.PublisherId.GetType())),
                Enabled = statusNode?.UserData is LandaliaPubSubStatusModel statusModel && statusModel.State != PubSubState.Disabled,
                Address = new ExtensionObject(ObjectIds.NetworkAddressUrlDataType_Encoding_DefaultBinary,
                    new NetworkAddressUrlDataType
                    {
                        NetworkInterface = networkAddressUrlModel?.NetworkInterface.Value,
                        Url = networkAddressUrlModel?.Url
                    }),
                TransportProfileUri = connectionModel.TransportProfileUri.Value,
                TransportSettings = new ExtensionObject(ObjectIds.BrokerConnectionTransportDataType_Encoding_DefaultBinary,
                    new BrokerConnectionTransportDataType
                    {
                        ResourceUri = transportSettings?.ResourceUri,
                        AuthenticationProfileUri = transportSettings?.AuthenticationProfileUri
                    })
            };
        }

        ///<summary>
        ///Gets the view of the folder model in list.
        ///</summary>
        ///<param name="dataSetNodeId">the nodeId of the folder.</param>
        ///<returns></returns>
        private StringCollection GetDataSetFolders(NodeId dataSetNodeId)
        {
            // Walks upward from a data set through its DataSetFolderType parents to
            // PublishedDataSets, collecting folder names. For PublishedDataSets/A/B/DS, "B" then
            // "A" are collected, and the reverse yields the root-first path ["A","B"] that
            // CreateFoldersAndGetFolderModel expects.
            var nodeId = dataSetNodeId;
            var stringCollection = new StringCollection();
            while (!nodeId.Equals(ObjectIds.PublishSubscribe_PublishedDataSets))
            {
                var serverInternalClient = nodeManager.Server.InternalClient;
                var requestContext = nodeManager.Server.DefaultRequestContext;
                var hierarchicalReferencesRdl = new BrowseDescription
                {
                    NodeId = nodeId,
                    ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                    BrowseDirection = BrowseDirection.Inverse,
                    NodeClassMask = (uint) NodeClass.Object,
                    ResultMask = (uint) BrowseResultMask.All
                };

                var browseResult = serverInternalClient.Browse(requestContext, null, hierarchicalReferencesRdl);
                foreach (var referenceDescription in browseResult)
                {
                    if (!referenceDescription.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                        .Equals(ObjectTypeIds.DataSetFolderType))
                    {
                        continue;
                    }
                    // The root PublishedDataSets folder is a parent too, but its name is kept out
                    // of the path.
                    if (!referenceDescription.BrowseName.Name.Equals("PublishedDataSets"))
                    {
                        stringCollection.Add(referenceDescription.BrowseName.Name);
                    }
                    nodeId = referenceDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                }
            }
            // Reverses the list, so the names run from the root down instead of upward.
            stringCollection.Reverse();
            return stringCollection;
        }

        ///<summary>
        ///Gets the settings for the received message as ExtensionObject.
        ///</summary>
        ///<param name="dsWriterNodeId">the nodeId of the wished dataset writer</param>
        ///<returns></returns>
        private ExtensionObject GetDataSetWriterMessageSettings(NodeId dsWriterNodeId)
        {
            // Only JSON data set writer message settings are carried over. A missing child, any
            // other type, or a missing model gives null.
            var transportNode = nodeManager.Server.FindChildNode<ObjectNode>(dsWriterNodeId,
                new QualifiedName("MessageSettings"));
            if (transportNode == null)
            {
                return null;
            }

            if (!transportNode.TypeDefinitionId.Equals(ObjectTypeIds.JsonDataSetWriterMessageType))
            {
                return null;
            }

            var messageSettingsModel =
                    nodeManager.Server.FindNode<ObjectNode>(transportNode.NodeId)
                        ?.UserData as
                        JsonDataSetWriterMessageModel;

            if (messageSettingsModel == null)
            {
                return null;
            }
            
            var dataSetWriterMessageType =
                new JsonDataSetWriterMessageDataType
                {
                    DataSetMessageContentMask = (JsonDataSetMessageContentMask) messageSettingsModel
                        .DataSetMessageContentMask
                };
            return new ExtensionObject(ObjectIds.JsonDataSetWriterMessageDataType_Encoding_DefaultBinary, dataSetWriterMessageType);
        }

        ///<summary>
        ///Gets the list of dataset writers of dataset writer group node for a dataset writer-group function.
        ///</summary>
        ///<param name="nodeId">the nodeId of the dataset writer.</param>
        ///<returns></returns>
        private DataSetWriterDataTypeCollection GetDataSetWritersOfDataSetWriterGroup(NodeId nodeId)
        {
            // Each Select wraps the previous anonymous object in a new field named a, so
            // a.a.a.a.dataSetWriterModel reaches back to the first stage. Writers without a data
            // set writer model are dropped before the settings are looked up.
            var dataSetWriterDataTypeCollection = new DataSetWriterDataTypeCollection();
            var referenceDescriptions =
                nodeManager.Server.InternalClient.Browse(nodeManager.Server.DefaultRequestContext, null,
                    new BrowseDescription
                    {
                        NodeId = nodeId,
                        ReferenceTypeId = ReferenceTypeIds.HasComponent,
                        BrowseDirection = BrowseDirection.Forward,
                        NodeClassMask = (uint) NodeClass.Object,
                        ResultMask = (uint) BrowseResultMask.All
                    });
            dataSetWriterDataTypeCollection.AddRange(
                referenceDescriptions
                    .Where(d => d.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris).Equals(ObjectTypeIds
                        .DataSetWriterType)).Select(refDescription =>
                        new
                        {
                            reference = refDescription,
                            dataSetWriterModel = nodeManager.Server
                                .FindNode<ObjectNode>(refDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris))
                                ?.UserData as LandaliaDataSetWriterModel
                        }).Where(a => a.dataSetWriterModel != null)
                    .Select(a => new
                    {
                        a,
                        messageSettings = GetDataSetWriterMessageSettings(
                            a.reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris))
                    }).Select(a => new
                    {
                        a,
                        transportSettings = GetDataSetWriterTransportSettings(
                            a.a.reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris))
                    })
                    .Select(a => new
                    {
                        a,
                        pubSubStatusModel =
                        nodeManager.Server
                                .FindChildNode<ObjectNode>(a.a.a.dataSetWriterModel.OwnNodeId,
                                    new QualifiedName("Status"))?.UserData as LandaliaPubSubStatusModel
                    })
                    .Select(a => new DataSetWriterDataType
                    {
                        Name = a.a.a.a.dataSetWriterModel.Name,
                        Enabled = a.pubSubStatusModel.State != PubSubState.Disabled,
                        DataSetFieldContentMask =
                            (DataSetFieldContentMask) a.a.a.a.dataSetWriterModel.DataSetFieldContentMask,
                        MessageSettings = a.a.a.messageSettings,
                        TransportSettings = a.a.transportSettings,
                        DataSetName = a.a.a.a.dataSetWriterModel.DataSetName,
                        KeyFrameCount = a.a.a.a.dataSetWriterModel.KeyFrameCount.GetValueOrDefault(),
                        DataSetWriterId = a.a.a.a.dataSetWriterModel.DataSetWriterId,
                        DataSetWriterProperties = a.a.a.a.dataSetWriterModel.DataSetWriterProperties
                    }));
            return dataSetWriterDataTypeCollection;
        }

        ///<summary>
        ///Gets the settings for the transport job from dataset node as ExtensionObject.
        ///</summary>
        ///<param name="dsWriterNodeId">the nodeId of the wished dataset writer</param>
        ///<returns></returns>
        private ExtensionObject GetDataSetWriterTransportSettings(NodeId dsWriterNodeId)
        {
            // Only broker data set writer transport settings are converted. A missing child, any
            // other type definition, or a missing model gives null.
            var transportNode = nodeManager.Server.FindChildNode<ObjectNode>(dsWriterNodeId, new QualifiedName("TransportSettings"));
            if (transportNode == null)
            {
                return null;
            }
            if (!transportNode.TypeDefinitionId.Equals(ObjectTypeIds.BrokerDataSetWriterTransportType))
            {
                return null;
            }
            var brokerDataSetWriterTransportModel =
                    nodeManager.Server.FindNode<ObjectNode>(transportNode.NodeId)
                        ?.UserData as
                        BrokerDataSetWriterTransportModel;
            if (brokerDataSetWriterTransportModel == null)
            {
                return null;
            }

            var brokerDataSetWriterTransportDataType = new BrokerDataSetWriterTransportDataType
            {
                QueueName = brokerDataSetWriterTransportModel.QueueName,
                AuthenticationProfileUri = brokerDataSetWriterTransportModel.AuthenticationProfileUri,
                ResourceUri = brokerDataSetWriterTransportModel.ResourceUri,
                MetaDataQueueName = brokerDataSetWriterTransportModel.MetaDataQueueName,
                MetaDataUpdateTime = brokerDataSetWriterTransportModel.MetaDataUpdateTime
            };
            return new ExtensionObject
                (ObjectIds.BrokerDataSetWriterTransportDataType_Encoding_DefaultBinary, brokerDataSetWriterTransportDataType);
        }

        ///<summary>
        ///Gets the message settings from node as ExtensionObject.
        ///</summary>
        ///<param name="writerGroupNodeId">the nodeId of wished writer group node.</param>
        ///<returns></returns>
        private ExtensionObject GetWriterGroupMessageSettings(NodeId writerGroupNodeId)
        {
            // Only JSON writer group message settings are converted, and only their network
            // message content mask is kept.
            var messageSettingsNode =
                nodeManager.Server.FindChildNode<ObjectNode>(writerGroupNodeId, new QualifiedName("MessageSettings"));
            if (messageSettingsNode == null || !messageSettingsNode.TypeDefinitionId.Equals(ObjectTypeIds.JsonWriterGroupMessageType))
            {
                return null;
            }
            var messageSettingsModel =
                    nodeManager.Server.FindNode<ObjectNode>(messageSettingsNode.NodeId)
                        ?.UserData as
                        JsonWriterGroupMessageModel;
            if (messageSettingsModel == null)
            {
                return null;
            }

            var writerGroupMessageDataType = new JsonWriterGroupMessageDataType
            {
                NetworkMessageContentMask =
                    (JsonNetworkMessageContentMask) messageSettingsModel.NetworkMessageContentMask
            };
            return new ExtensionObject(ObjectIds.JsonWriterGroupMessageDataType_Encoding_DefaultBinary,
                writerGroupMessageDataType);
        }

        ///<summary>
        ///Gets the transport settings from node as ExtensionObject.
        ///</summary>
        ///<param name="writerGroupNodeId">the nodeId of wished writer group node.</param>
        ///<returns></returns>
        private ExtensionObject GetWriterGroupTransportSettings(NodeId writerGroupNodeId)
        {
            // Only broker writer group transport settings are converted: queue name, delivery
            // guarantee, authentication profile and resource URI.
            var transportSettingsNode =
                nodeManager.Server.FindChildNode<ObjectNode>(writerGroupNodeId, new QualifiedName("TransportSettings"));
            if (transportSettingsNode == null)
            {
                return null;
            }

            if (!transportSettingsNode.TypeDefinitionId.Equals(ObjectTypeIds.BrokerWriterGroupTransportType))
            {
                return null;
            }
            
            var transportSettingsModel =
                    nodeManager.Server.FindNode<ObjectNode>(transportSettingsNode.NodeId)
                        ?.UserData as
                        BrokerWriterGroupTransportModel;

            if (transportSettingsModel == null)
            {
                return null;
            }
            
            var brokerWriterGroupTransportDataType = new BrokerWriterGroupTransportDataType
            {
                QueueName = transportSettingsModel.QueueName,
                RequestedDeliveryGuarantee =
                    transportSettingsModel.RequestedDeliveryGuarantee,
                AuthenticationProfileUri = transportSettingsModel.AuthenticationProfileUri,
                ResourceUri = transportSettingsModel.ResourceUri
            };

            return new ExtensionObject(ObjectIds.BrokerWriterGroupTransportDataType_Encoding_DefaultBinary,
                brokerWriterGroupTransportDataType);
        }

        /// <summary>
        ///  Event Handler for Timer
        /// </summary>
        private void OnSave(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread. Any exception is caught and logged, so a failed save neither
            // ends the process nor leaves the event half-sent: the event is reported only after
            // persisting succeeds.
            try
            {
                PersistPubSubConfiguration();
                // A GeneralModelChangeEvent with severity 100 is raised from PublishSubscribe, so
                // subscribed clients learn that the configuration changed.
                var generalModelChangeEvent = new GenericEvent(this.nodeManager.Server.FilterManager);
                generalModelChangeEvent.Initialize(null,
                    ObjectTypeIds.GeneralModelChangeEventType,
                    ObjectIds.PublishSubscribe,
                    "PublishSubscribe",
                    (EventSeverity) 100,
                    new LocalizedText("PubSub configuration has changed."));

                var pubSubConfigNode = this.nodeManager.FindInMemoryNode(ObjectIds.PublishSubscribe);
                // Event permissions are copied only when the PublishSubscribe node carries
                // TelbeliaNodeAccessInfo; otherwise the event keeps its default access info.
                if (pubSubConfigNode != null && pubSubConfigNode.Permissions is TelbeliaNodeAccessInfo)
                {
                    generalModelChangeEvent.NodeAccessInfo = userAccessManager.UpdatePermissions(pubSubConfigNode);
                }
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("PubSubConfiguration changed. Firing event.");
                // The event is reported only after the file has been written or deleted.
                nodeManager.Server.ReportEvent(ObjectIds.PublishSubscribe, generalModelChangeEvent);
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Failed to Persist PubSubConfiguration" + ex);
            }
        }

        ///<summary>
        ///Saves the PubSub config file to PublisherConfiguration the location of PublisherConfiguration to Common/OpcUa/PublisherConfiguration.json.
        ///</summary>
        ///<returns></returns>
        private void PersistPubSubConfiguration()
        {

            // Saved where PubSubConfigProvider reads it at start-up:
            // "<DiagnosticLogVendorFiles>/Common/OpcUa/PublisherConfiguration.json".
            var filePath = FileSystem.Path.Combine(
                environment.GetDirectoryInfo(KnownFolder.DiagnosticLogVendorFiles, Environment.SpecialFolderOption.Create, "Common", "OpcUa").FullName,
                "PublisherConfiguration.json");

            // Reads the live connections from the address space instead of from any stored file.
            var referenceDescriptions =
                nodeManager.Server.InternalClient.Browse(nodeManager.Server.DefaultRequestContext, null,
                    new BrowseDescription
                    {
                        NodeId = ObjectIds.PublishSubscribe,
                        ReferenceTypeId = ReferenceTypeIds.HasComponent,
                        BrowseDirection = BrowseDirection.Forward,
                        NodeClassMask = (uint) NodeClass.Object,
                        ResultMask = (uint) BrowseResultMask.All
                    });

            var connections = new PubSubConnectionDataTypeCollection();

            foreach (var reference in referenceDescriptions)
            {
                if (!reference.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris).Equals(ObjectTypeIds.PubSubConnectionType))
                {
                    continue;
                }
            
                var connectionNode = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                if (!(connectionNode?.UserData is LandaliaPubSubConnectionModel connectionModel))
                    continue;
                
                // Connections loaded from .pscj files are skipped because that file stays their
                // source; only connections from PublisherConfiguration.json or added at runtime
                // are written back. Like IsFromDataSetConfiguration, this check ignores case.
                if (connectionModel.ConfigFileName.EndsWith(".pscj", StringComparison.OrdinalIgnoreCase))
                    continue;

                // Each saved connection is rebuilt from its node, its model and its writer groups,
                // including any edits made since loading.
                var connection = GetConnectionDataTypeFromNodeAndModel(connectionNode, connectionModel);
                AddWriterGroupsToConnection(connectionNode.NodeId, connection);
                connections.Add(connection);
            }

            var publishedDataSets = new PublishedDataSetDataTypeCollection();
            // Data sets are collected from all folder levels. .pscj data sets are filtered out
            // inside CollectDataSets.
            CollectPublishedDataSetsRecursively(ObjectIds.PublishSubscribe_PublishedDataSets, publishedDataSets);
            
            // The top-level Enabled flag is taken from the current value of the PubSub Status
            // State variable.
            var configData = new PubSubConfigurationDataType
            {
                Connections = connections,
                Enabled = nodeManager.Server.InternalClient.ReadValue<bool>(nodeManager.Server.DefaultRequestContext,
                    VariableIds.PublishSubscribe_Status_State, "State"),
                PublishedDataSets = publishedDataSets
            };

            var connectionsCount = connections.Count;
            var dataSetsCount = publishedDataSets.Count;

            // When nothing remains to save, any existing file is deleted instead of being written
            // with an empty configuration, and a missing file is left as it is.
            if (connectionsCount == 0 && dataSetsCount == 0)
            {
                //Delete file
                if (!FileSystem.File.Exists(filePath))
                    return;

                FileSystem.File.Delete(filePath);

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"deleted {filePath}");
                return;
            }

            // The file is overwritten as indented JSON using the same Settings as reading, so
            // GetPubSubConfigStructureProvider can load it back.
            FileSystem.File.WriteAllText(filePath, JsonConvert.SerializeObject(configData, Formatting.Indented, Settings));
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"wrote {configData.Connections.Count} Connections and {configData.PublishedDataSets.Count} DataSets to '{filePath}'");
        }

        /// <summary>
        /// Does an iterative depth-first walk over PublishedDataSets with a stack. Folders are
        /// pushed for later, and five data set types are deleted, with their children, when their
        /// stored file name equals configFileName exactly, case included. The result counts only
        /// successful deletions.
        /// </summary>
        int RemovePublishedDataSets(string configFileName)
        {
            int removedDataSets = 0;
            var nodeIdStack = new Stack<NodeId>();
            nodeIdStack.Push(ObjectIds.PublishSubscribe_PublishedDataSets);

            while (nodeIdStack.Count > 0)
            {
                var serverInternalClient = nodeManager.Server.InternalClient;
                var requestContext = nodeManager.Server.DefaultRequestContext;
                var hierarchicalReferencesRdl = new BrowseDescription
                {
                    NodeId = nodeIdStack.Pop(),
                    ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                    BrowseDirection = BrowseDirection.Forward,
                    NodeClassMask = (uint) NodeClass.Object,
                    ResultMask = (uint) BrowseResultMask.All
                };

                var browseResult = serverInternalClient.Browse(requestContext, null, hierarchicalReferencesRdl);
                foreach (var reference in browseResult)
                {
                    // Despite its name, this variable holds the node's type definition, which
                    // decides how the reference is handled.
                    var referenceTypeId = reference.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris);
                    if (referenceTypeId.Equals(ObjectTypeIds.DataSetFolderType))
                    {
                        // Subfolders are pushed instead of visited at once, so the whole tree is
                        // walked without recursion.
                        nodeIdStack.Push(reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                        continue;
                    }
                    
                    if (referenceTypeId.Equals(ObjectTypeIds.PublishedDataItemsType))
                    {
                        var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as LandaliaPublishedDataItemsModel;
                        if (node == null)
                            continue;
                        if (!node.ConfigFileName.Equals(configFileName))
                            continue;
                        var removeNodeId = reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                        var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, removeNodeId, deleteChildren: true);
                        if (!deleteNode.IsGood())
                        {
                            // A failed delete is only logged as a warning and is not counted.
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("DeleteNode {0} failed", removeNodeId);
                        }
                        else
                        {
                            removedDataSets++;
                        }
                        continue;
                    }

                    if (referenceTypeId.Equals(ObjectTypeIds.PublishedEventsType))
                    {
                        var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as LandaliaPublishedEventsItemsModel;
                        if (node == null)
                            continue;
                        if (!node.ConfigFileName.Equals(configFileName))
                            continue;
                        var removeNodeId = reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                        var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, removeNodeId, deleteChildren: true);
                        if (!deleteNode.IsGood())
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("DeleteNode {0} failed", removeNodeId);
                        }
                        else
                        {
                            removedDataSets++;
                        }
                        continue;
                    }
                    if (referenceTypeId.Equals(Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedFilesType.ToNodeId(nodeManager.Server
                        .NamespaceUris)))
                    {
                        var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as PublishedFilesModel;
                        if (node == null)
                            continue;
                        if (!node.ConfigFileName.Equals(configFileName))
                            continue;
                        var removeNodeId = reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                        var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, removeNodeId, deleteChildren: true);
                        if (!deleteNode.IsGood())
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("DeleteNode {0} failed", removeNodeId);
                        }
                        else
                        {
                            removedDataSets++;
                        }
                        continue;
                    }
                    if (referenceTypeId.Equals(Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedHistoricalEventsType.ToNodeId(nodeManager.Server
                        .NamespaceUris)))
                    {
                        var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as LandaliaPublishedHistoricalEventsModel;
                        if (node == null)
                            continue;
                        if (!node.ConfigFileName.Equals(configFileName))
                            continue;
                        var removeNodeId = reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                        var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, removeNodeId, deleteChildren: true);
                        if (!deleteNode.IsGood())
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("DeleteNode {0} failed", removeNodeId);
                        }
                        else
                        {
                            removedDataSets++;
                        }
                        continue;
                    }
                    if (referenceTypeId.Equals(Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedTriggeredFilesType.ToNodeId(nodeManager.Server
                        .NamespaceUris)))
                    {
                        var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as PublishedTriggeredFilesModel;
                        if (node == null)
                            continue;
                        if (!node.ConfigFileName.Equals(configFileName))
                            continue;
                        var removeNodeId = reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris);
                        var deleteNode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, removeNodeId, deleteChildren: true);
                        if (!deleteNode.IsGood())
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("DeleteNode {0} failed", removeNodeId);
                        }
                        else
                        {
                            removedDataSets++;
                        }
                    }
                }
            }
            
            return removedDataSets;
        }

        /// <summary>
        /// Uses the same stack walk as RemovePublishedDataSets but renames instead of deleting. Any
        /// node whose model implements ILandaliaPublishedDataSetModel and whose stored name exactly
        /// equals oldName gets newName.
        /// </summary>
        void RenamePublishedDataSetsConfigFile(string oldName, string newName)
        {
            var nodeIdStack = new Stack<NodeId>();
            nodeIdStack.Push(ObjectIds.PublishSubscribe_PublishedDataSets);

            while (nodeIdStack.Count > 0)
            {
                var serverInternalClient = nodeManager.Server.InternalClient;
                var requestContext = nodeManager.Server.DefaultRequestContext;
                var hierarchicalReferencesRdl = new BrowseDescription
                {
                    NodeId = nodeIdStack.Pop(),
                    ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                    BrowseDirection = BrowseDirection.Forward,
                    NodeClassMask = (uint) NodeClass.Object,
                    ResultMask = (uint) BrowseResultMask.All
                };

                var browseResult = serverInternalClient.Browse(requestContext, null, hierarchicalReferencesRdl);
                foreach (var reference in browseResult)
                {
                    if (reference.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                        .Equals(ObjectTypeIds.DataSetFolderType))
                    {
                        nodeIdStack.Push(reference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                        continue;
                    }
                    var node = nodeManager.Server.FindNode<ObjectNode>(reference.NodeId)?.UserData as ILandaliaPublishedDataSetModel;
                    if (node != null && node.ConfigFileName.Equals(oldName))
                    {
                        node.ConfigFileName = newName;
                        continue;
                    }
                    // Any other node, including a data set that belongs to a different file, only
                    // produces a debug log.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("node not renamed ({0})", reference.BrowseName);
                }
            }
        }

        /// <summary>
        /// Only PublishedDataItemsType and PublishedEventsType nodes are turned into saved data
        /// sets, and those from .pscj files are skipped. Each entry gets its folder path from
        /// GetDataSetFolders and its source from the model.
        /// </summary>
        private void CollectDataSets(PublishedDataSetDataTypeCollection dataSets, IEnumerable<ReferenceDescription> browseResult)
        {
            dataSets.AddRange(browseResult.Select(refDescription => new {refDescription, typeNodeId = refDescription.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)})
                .Where(a =>
                {
                    var typeNodeId = a.typeNodeId;
                    return typeNodeId.Equals(ObjectTypeIds.PublishedDataItemsType) ||
                           typeNodeId.Equals(ObjectTypeIds.PublishedEventsType);
                })
                .Select(a => nodeManager.Server.FindNode<ObjectNode>(a.refDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris)))
                .Select(publishedDataSetNode => new { publishedDataSetNode, publishedDataSetModel = publishedDataSetNode.UserData as ILandaliaPublishedDataSetModel })
                .Where(a => a.publishedDataSetModel != null && !IsFromDataSetConfiguration(a.publishedDataSetModel))
                .Select(a => new PublishedDataSetDataType
                {
                    Name = a.publishedDataSetModel.Name,
                    DataSetMetaData = a.publishedDataSetModel.DataSetMetaData,
                    DataSetFolder = GetDataSetFolders(a.publishedDataSetNode.NodeId),
                    DataSetSource = a.publishedDataSetModel.GetDataSetSource()
                })
            );
        }
        
        /// <summary>
        /// Collects data sets at this level first, then descends into each child folder, so parents
        /// come before their subfolders in the saved list.
        /// </summary>
        private void CollectPublishedDataSetsRecursively(NodeId startingNode, PublishedDataSetDataTypeCollection dataSets)
        {
            var serverInternalClient = nodeManager.Server.InternalClient;
            var requestContext = nodeManager.Server.DefaultRequestContext;
            var hierarchicalReferencesRdl = new BrowseDescription
            {
                NodeId = startingNode,
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                BrowseDirection = BrowseDirection.Forward,
                NodeClassMask = (uint) NodeClass.Object,
                ResultMask = (uint) BrowseResultMask.All
            };
            
            var browseResult = serverInternalClient.Browse(requestContext, null, hierarchicalReferencesRdl);
            CollectDataSets(dataSets, browseResult);
            
            foreach (var referenceDescription in browseResult.Where(refDesc => refDesc.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris)
                .Equals(ObjectTypeIds.DataSetFolderType)))
            {
                // Follow child folders recursively to get all data sets
                CollectPublishedDataSetsRecursively(referenceDescription.NodeId.ToNodeId(nodeManager.Server.NamespaceUris), dataSets);
            }
        }

        /// <summary>
        /// Follows the path one name at a time, for example ["A","B"]. An existing child reached by
        /// Organizes or a subtype is reused, and a missing one is created with AddDataSetFolder. An
        /// empty path returns the starting folder.
        /// </summary>
        private LandaliaDataSetFolderModel CreateFoldersAndGetFolderModel(LandaliaDataSetFolderModel dataSetFolderModel, StringCollection dataSetFolders)
        {
            if (dataSetFolders.Count == 0)
            {
                return dataSetFolderModel;
            }

            var tempModel = dataSetFolderModel;
            foreach (var dataSetFolder in dataSetFolders)
            {
                // A step whose node has no folder model ends the walk with null, and the caller
                // then skips the data set.
                if (tempModel == null)
                {
                    return null;
                }
                var childNodeReference = nodeManager.Server.InternalClient.Browse(nodeManager.Server.DefaultRequestContext, null, new BrowseDescription
                {
                    NodeId = tempModel.OwnNodeId,
                    ReferenceTypeId = ReferenceTypeIds.Organizes,
                    BrowseDirection = BrowseDirection.Forward,
                    NodeClassMask = (uint) NodeClass.Object,
                    ResultMask = (uint) BrowseResultMask.All,
                    IncludeSubtypes = true
                }).FirstOrDefault(d => d.BrowseName.Name.Equals(dataSetFolder));

                if (childNodeReference != null)
                {
                    tempModel =
                            nodeManager.Server
                                .FindNode<ObjectNode>(childNodeReference.NodeId.ToNodeId(nodeManager.Server
                                    .NamespaceUris))
                                ?.UserData as
                                LandaliaDataSetFolderModel;
                    continue;
                }
                    
                // The new folder's id comes back through the out parameter. If creation fails, the
                // lookup below gives null, which stops the next iteration, or is returned directly
                // after the last one.
                tempModel.AddDataSetFolder(nodeManager.Server.DefaultRequestContext, tempModel, dataSetFolder, out var nodeId);
                tempModel =
                nodeManager.Server.FindNode<ObjectNode>(nodeId)
                        ?.UserData as
                        LandaliaDataSetFolderModel;
            }
            return tempModel;
        }

        /// <summary>
        /// Returns false to reject a file that has no connections, that has a connection without a
        /// name, or whose connection or data set names clash with existing nodes or with each
        /// other. For example, two connections both named "C1" fail on the second one.
        /// </summary>
        private bool DuplicateNameCheck(PubSubConfigurationFile configProvider)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("start check " + configProvider.ConfigFileName);
            var fileName = configProvider.ConfigFileName;
            var config = configProvider.Configuration;
            if (config.ConfigDataType.Connections.Count == 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("No connection defined for " + fileName + " - ignore file");
                return false;
            }
            var connectionNodeNames = new HashSet<string>();
            var publishedDataSetNodeNames = new HashSet<string>();

            var pubSubNodeId = ObjectIds.PublishSubscribe;
            var publishedDataSetNodeId = ObjectIds.PublishSubscribe_PublishedDataSets;

            var browseDescription = new BrowseDescription
            {
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                NodeClassMask = (uint)NodeClass.Object,
                NodeId = pubSubNodeId,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ResultMask = (uint)BrowseResultMask.All
            };

            // Every object component of PublishSubscribe is collected, not only connections, so a
            // connection named like any existing component is also rejected.
            var browseResults = nodeManager.Server.InternalClient
                .Browse(nodeManager.Server.DefaultRequestContext, null, browseDescription);

            foreach (var browseResult in browseResults)
            {
                if (browseResult?.BrowseName?.Name == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("browseResult?.BrowseName?.Name == null (" + fileName + ")");
                }
                else
                {
                    connectionNodeNames.Add(browseResult.BrowseName.Name);
                }
            }
            foreach (var connection in config.ConfigDataType.Connections)
            {
                if (string.IsNullOrEmpty(connection.Name))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("ConnectionName is null in " + fileName);
                    return false;
                }

                // The set keeps growing as the file's connections are added, so duplicates inside
                // the file are caught as well as clashes with the server.
                if (!connectionNodeNames.Add(connection.Name))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                        "ConnectionName \"" + connection.Name + "\" already defined => ignore file " + fileName);
                    return false;
                }
            }
            
            // The same browse settings are reused for PublishedDataSets, so only its direct
            // component objects are compared. Names inside subfolders are not collected.
            browseDescription.NodeId = publishedDataSetNodeId;
            
            browseResults = nodeManager.Server.InternalClient
                .Browse(nodeManager.Server.DefaultRequestContext, null, browseDescription);
            
            foreach (var browseResult in browseResults)
            {
                publishedDataSetNodeNames.Add(browseResult.BrowseName.Name);
            }
            
            foreach (var dataSet in config.ConfigDataType.PublishedDataSets)
            {
                // The first clashing data set name rejects the whole file before anything has been
                // added.
                if (!publishedDataSetNodeNames.Add(dataSet.Name))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("DataSet Name \"{0}\" already defined - ignore file {1}",
                         dataSet.Name, fileName);
                    return false;
                }
            }

            // Reached only when every connection and data set name is new. AddPubSubConfiguration
            // then goes on to create the nodes.
            return true;
        }
    }
}
