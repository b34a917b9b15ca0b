/*
 * Serves the OPC UA PubSub dataset-folder methods for the node it is bound to. It creates child
 * folders, published-data-items datasets and published-events datasets under that node, and
 * removes folders or datasets. Each add path follows the same order: create the object node
 * through the node manager, build a model object that holds the dataset configuration, add method
 * nodes from type templates, link the model to the node, set the output node id, then start the
 * save timer. The node manager and save timer are handed from each folder model to every model it
 * creates, so nested folders share them. Removal checks the target's type definition before
 * deleting through the root node manager.
 */
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using TorteRen.Framework.Implementation;
using Landalia.OpcUaModel;
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;
using NormeTra.UaServer;
using UaLandaliaManagement = Landalia.UaLandaliaManagement;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    /// <summary>
    /// Method implementation of the DataSetFolderModel
    /// </summary>
    public class LandaliaDataSetFolderModel : DataSetFolderModel, IDataSetFolderMethods
    {
        #region Fields
        /// <summary>
        /// Handed to each model this class creates, so one instance is shared down the folder tree;
        /// it is started after changes to the address space.
        /// </summary>
        private readonly IPubSubSaveTimer saveTimer;
        #endregion

        #region Constructor
        /// <summary>
        /// The base receives a fresh DataSetFolderModel. The node manager and own node id are
        /// stored for later method calls, and every node this instance creates is placed under
        /// ownNodeId.
        /// </summary>
        public LandaliaDataSetFolderModel(IPubSubSaveTimer saveTimer, IFrameworkNodeManager nodeManager,
            NodeId ownNodeId) : base(new DataSetFolderModel())
        {
            this.saveTimer = saveTimer;
            this.NodeManager = nodeManager;
            this.OwnNodeId = ownNodeId;
        }
        #endregion

        /// <summary>
        /// Method implementation for the AddDataSetFolder method of the DataSetFolderModel
        /// </summary>
        public StatusCode AddDataSetFolder(RequestContext context, DataSetFolderModel model,
            string name, out NodeId dataSetFolderNodeId)
        {
            // With auto-generation off, the requested id joins this folder's identifier and the
            // new name with a dot, in the default namespace. For example, parent "Folders" and
            // name "Line1" give "Folders.Line1". With auto-generation on, null is passed and the
            // node manager picks the id.
            NodeId requestedId = NodeManager.NodeIdAutoGenerationEnabled
                ? null
                : new NodeId(OwnNodeId.Identifier + "." + name, NodeManager.DefaultNamespaceIndex);

            // The new folder is typed DataSetFolderType and is referenced from this folder with
            // Organizes rather than HasComponent, unlike the dataset nodes created below.
            var settings = new CreateObjectSettings
            {
                TypeDefinitionId = ObjectTypeIds.DataSetFolderType,
                ParentAsOwner = true,
                ParentNodeId = OwnNodeId,
                BrowseName = new QualifiedName(name),
                ReferenceTypeId = ReferenceTypeIds.Organizes,
                RequestedNodeId = requestedId,
            };
            ObjectNode datasetFolderNode;
            try
            {
                // The node is created with the server's default request context; the caller's
                // context parameter is not used here.
                datasetFolderNode = NodeManager.CreateObject(NodeManager.Server.DefaultRequestContext, settings);
            }
            catch (StatusException ex)
            {
                // On failure nothing else is built: no model, no method nodes. The out id is null,
                // the exception's status code is returned, and the save timer is not started.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to add node with nodeId {settings.RequestedNodeId} " +
                     $"Status:{ex.StatusCode}");
                dataSetFolderNodeId = null;
                return ex.StatusCode;
            }

            // The child model is bound to the new node's id and reuses this instance's save timer
            // and node manager. Methods invoked on the child folder then create their nodes
            // beneath it.
            LandaliaDataSetFolderModel datasetFolderModel =
                new LandaliaDataSetFolderModel(saveTimer, NodeManager, datasetFolderNode.NodeId);

            //Add child methods
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.DataSetFolderType_AddDataSetFolder, NodeManager.NodeIdAutoGenerationEnabled);
            // Together, these template calls give the new folder its own AddDataSetFolder,
            // AddPublishedDataItems, AddPublishedEvents, RemoveDataSetFolder and
            // RemovePublishedDataSet method nodes. The two Template variants are not added.
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.DataSetFolderType_AddPublishedDataItems, NodeManager.NodeIdAutoGenerationEnabled);
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.DataSetFolderType_AddPublishedEvents, NodeManager.NodeIdAutoGenerationEnabled);
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.DataSetFolderType_RemoveDataSetFolder, NodeManager.NodeIdAutoGenerationEnabled);
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.DataSetFolderType_RemovePublishedDataSet, NodeManager.NodeIdAutoGenerationEnabled);

            //Link model to opc ua node
            NodeManager.LinkModelToNode(datasetFolderNode.NodeId, datasetFolderModel);

            // The id is handed out only after the model is linked, so a caller that receives it
            // can already invoke the folder's methods.
            dataSetFolderNodeId = datasetFolderNode.NodeId;

            // Reached only on the success path; a failed creation returns before this.
            saveTimer.StartSaveTimer();
            return StatusCode.Good;
        }

        /// <summary>
        /// Adds a dataset by settings and writing all required dataset settings.
        /// </summary>
        public void AddPublishedDataItemsIntern(PublishedDataSetDataType dataSet, out NodeId dataSetNodeId)
        {
            // The method returns void, so a null dataSetNodeId is the only sign to the caller that
            // node creation failed.
            dataSetNodeId = null;
            ObjectNode publishedDataItemsNode;
            try
            {
                // Unlike AddDataSetFolder, no requested node id is passed here. The dataset node
                // is attached with HasComponent under this folder.
                publishedDataItemsNode = NodeManager.CreateObject(OwnNodeId, new QualifiedName(dataSet.Name),
                    ObjectTypeIds.PublishedDataItemsType, ReferenceTypeIds.HasComponent);
            }
            catch (StatusException ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to create publishedDataItemsNode. StatusCode: {ex.StatusCode}");
                return;
            }

            // Builds the model from a stored PublishedDataSetDataType. The metadata is copied
            // field by field, but Namespaces is replaced with the server's current namespace table
            // and a null Description becomes an empty LocalizedText. DataSetSource.Body must be a
            // PublishedDataItemsDataType or the cast throws. The model is marked non-generic with
            // an empty configuration file name.
            PublishedDataSet.LandaliaPublishedDataItemsModel publishedDataSetModel =
                new PublishedDataSet.LandaliaPublishedDataItemsModel
                (
                        dataSet.Name,
                        isGenericConfig: false,
                        "",
                        saveTimer,
                        nodeManager: this.NodeManager
                )
                {
                    DataSetMetaData = new LandaliaDataSetMetaDataType()
                    {
                        Name = dataSet.Name,
                        ConfigurationVersion = dataSet.DataSetMetaData.ConfigurationVersion,
                        Namespaces = NodeManager.Server.NamespaceUris.ToArray(),
                        Fields = dataSet.DataSetMetaData.Fields,
                        DataSetClassId = dataSet.DataSetMetaData.DataSetClassId,
                        Description = dataSet.DataSetMetaData.Description ?? new LocalizedText(),
                        EnumDataTypes = dataSet.DataSetMetaData.EnumDataTypes,
                        SimpleDataTypes = dataSet.DataSetMetaData.SimpleDataTypes,
                        StructureDataTypes = dataSet.DataSetMetaData.StructureDataTypes,
                    },
                    ConfigurationVersion = dataSet.DataSetMetaData.ConfigurationVersion,
                    PublishedData = ((PublishedDataItemsDataType)dataSet.DataSetSource.Body).PublishedData.ToArray()
                };

            //Add child methods
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_AddVariables, NodeManager.NodeIdAutoGenerationEnabled);
            // Each dataset node gets the AddVariables and RemoveVariables method nodes copied from
            // the PublishedDataItemsType templates.
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_RemoveVariables, NodeManager.NodeIdAutoGenerationEnabled);

            //Link opc model
            NodeManager.LinkModelToNode(publishedDataItemsNode.NodeId, publishedDataSetModel);
            // Set only after linking, so it stays null on the failure path above.
            dataSetNodeId = publishedDataItemsNode.NodeId;
            // Not reached when node creation failed, because that path returns early.
            saveTimer.StartSaveTimer();
        }

        /// <summary>
        /// Initial method call for creating a dataset from settings file for the runtimedataprovider
        /// </summary>
        public void AddPublishedDataItemsIntern(string name, PubSubDataSet genericConfig, out NodeId dataSetNodeId)
        {
            // As in the other overload, the out id stays null when node creation fails, and that
            // is the caller's only failure signal.
            dataSetNodeId = null;
            ObjectNode publishedDataItemsNode;
            try
            {
                // The caller's name becomes the browse name; no requested node id is given.
                publishedDataItemsNode = NodeManager.CreateObject(OwnNodeId, new QualifiedName(name),
                    ObjectTypeIds.PublishedDataItemsType, ReferenceTypeIds.HasComponent);
            }
            catch (StatusException ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to create publishedDataItemsNode. StatusCode: {ex.StatusCode}");
                return;
            }

            // One version object is assigned to both the metadata and the model, so they start out
            // equal. The metadata carries no Fields here; the content is held in GenericDataSet
            // instead.
            var configVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
            // This variant builds its content from the generic configuration, unlike the other
            // internal overload and the method call path.
            var publishedDataSetModel = new LandaliaPublishedDataItemsModel(name, isGenericConfig: true,
                configFileName: "", saveTimer, NodeManager)
            {
                DataSetMetaData = new DataSetMetaDataType()
                {
                    Name = name,
                    Namespaces = NodeManager.Server.NamespaceUris.ToArray(),
                    ConfigurationVersion = configVersion
                },
                ConfigurationVersion = configVersion,
                GenericDataSet = genericConfig
            };

            //Add child methods
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_AddVariables, NodeManager.NodeIdAutoGenerationEnabled);
            // Same method-node set as the other PublishedDataItems paths: AddVariables and
            // RemoveVariables.
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_RemoveVariables, NodeManager.NodeIdAutoGenerationEnabled);

            //Link opc model
            NodeManager.LinkModelToNode(publishedDataItemsNode.NodeId, publishedDataSetModel);
            // The out id is assigned only once the model is linked.
            dataSetNodeId = publishedDataItemsNode.NodeId;
            // Not reached when node creation failed.
            saveTimer.StartSaveTimer();
        }

        /// <summary>
        /// Method implementation for the AddPublishedDataItems method of the DataSetFolderModel
        /// </summary>
        public StatusCode AddPublishedDataItems(RequestContext context, DataSetFolderModel model, string name,
            string[] fieldNameAliases, ushort[] fieldFlags, PublishedVariableDataType[] variablesToAdd,
            out NodeId dataSetNodeId, out ConfigurationVersionDataType configurationVersion,
            out StatusCode[] addResults)
        {
            // Null arrays throw instead of returning a status code, so no outputs reach the caller
            // in that case.
            if (fieldNameAliases == null)
            {
                throw new ArgumentNullException(nameof(fieldNameAliases));
            }
            if (fieldFlags == null)
            {
                throw new ArgumentNullException(nameof(fieldFlags));
            }
            if (variablesToAdd == null)
            {
                throw new ArgumentNullException(nameof(variablesToAdd));
            }

            // Every result starts as Bad. The helper below overwrites each entry with Good or
            // BadNodeIdUnknown; on the early length-mismatch return, all of them stay Bad.
            addResults = Enumerable.Repeat(new StatusCode(StatusCodes.Bad), variablesToAdd.Length).ToArray();
            dataSetNodeId = null;
            configurationVersion = null;

            // All three arrays must have equal length. For example, 3 aliases, 3 flags and 2
            // variables return BadInvalidArgument, with two Bad results, no node created and a
            // null version.
            if (fieldNameAliases.Length != fieldFlags.Length ||
                variablesToAdd.Length != fieldNameAliases.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "The length of fieldNames, fieldFlags and variablesToAdd are not equal.");
                return StatusCodes.BadInvalidArgument;
            }

            ObjectNode publishedDataItemsNode;
            try
            {
                // The dataset node is created before the variables are checked, so it exists even
                // when every variable turns out to be unknown.
                publishedDataItemsNode = NodeManager.CreateObject(OwnNodeId, new QualifiedName(name),
                    ObjectTypeIds.PublishedDataItemsType, ReferenceTypeIds.HasComponent);
            }
            catch (StatusException ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to create publishedDataItemsNode. StatusCode: {ex.StatusCode}");
                return ex.StatusCode;
            }

            // Keeps only variables whose node the server knows, and sets each per-variable result.
            CreateListHelperLists(variablesToAdd, fieldFlags, fieldNameAliases, addResults,
                out var publishedVariableList, out var fieldMetaDataList);

            // This version object is shared by the metadata and the model, and is also returned to
            // the caller.
            configurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
            var fieldMetaDataCollection = new LandaliaFieldMetaData[publishedVariableList.Count];
            for (int i = 0; i < fieldMetaDataCollection.Length; i++)
            {
                var varNodeId = variablesToAdd[i].PublishedVariable;
                fieldMetaDataCollection[i] = new LandaliaFieldMetaData()
                {
                    Name = fieldNameAliases[i],
                    FieldFlags = (DataSetFieldFlags)fieldFlags[i],
                    DataSetFieldId = Guid.NewGuid(),
                    DataType = varNodeId != null ? NodeManager.Server.GetNodeMetadata(varNodeId)?.DataTypeId : null
                };
            }

            // PublishedData and the metadata Fields come from the two helper lists. Those lists
            // are filled in the same branch, so entry k of each refers to the same accepted
            // variable. The model is non-generic and names the publisher JSON configuration file.
            var publishedDataSetModel = new LandaliaPublishedDataItemsModel(name, isGenericConfig: false,
                configFileName: PubSubConfigProvider.PublisherConfigJson, saveTimer, NodeManager)
            {
                PublishedData = publishedVariableList.ToArray(),
                DataSetMetaData = new DataSetMetaDataType()
                {
                    Fields = new FieldMetaDataCollection(fieldMetaDataList.ToArray()),
                    Name = name,
                    Namespaces = NodeManager.Server.NamespaceUris.ToArray(),
                    ConfigurationVersion = configurationVersion
                },
                ConfigurationVersion = configurationVersion
            };

            //Add child methods
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_AddVariables, NodeManager.NodeIdAutoGenerationEnabled);
            // Same two method nodes as the internal overloads: AddVariables and RemoveVariables.
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, publishedDataItemsNode.NodeId,
                MethodIds.PublishedDataItemsType_RemoveVariables, NodeManager.NodeIdAutoGenerationEnabled);

            //Link opc model
            NodeManager.LinkModelToNode(publishedDataItemsNode.NodeId, publishedDataSetModel);
            // Reached only when the node was created; the out id, the version and the per-variable
            // results are all set at this point.
            dataSetNodeId = publishedDataItemsNode.NodeId;
            // Started only on the success path; argument errors and creation failures return
            // before it.
            saveTimer.StartSaveTimer();
            return StatusCode.Good;
        }

        /// <summary>
        /// Method implementation for the AddPublishedDataItemsTemplate method of the DataSetFolderModel
        /// </summary>
        public StatusCode AddPublishedDataItemsTemplate(RequestContext context, DataSetFolderModel model,
            string name, DataSetMetaDataType dataSetMetaData, PublishedVariableDataType[] variablesToAdd,
            out NodeId dataSetNodeId, out StatusCode[] addResults)
        {
            // No node is created. Both outputs are null and BadNotImplemented is returned,
            // although the save timer is still started.
            saveTimer.StartSaveTimer();
            dataSetNodeId = null;
            addResults = null;
            return StatusCodes.BadNotImplemented;
        }

        /// <summary>
        ///  Method implementation for the AddPublishedEvents method of the DataSetFolderModel
        /// </summary>
        public StatusCode AddPublishedEvents(RequestContext context, DataSetFolderModel model, string name,
            NodeId eventNotifier, string[] fieldNameAliases, ushort[] fieldFlags,
            SimpleAttributeOperand[] selectedFields, ContentFilter filter,
            out ConfigurationVersionDataType configurationVersion, out NodeId dataSetNodeId)
        {
            // A PublishedHistoricalEventsDataType in the context's UserData switches this call to
            // the historical-events node type and model. Null or any other UserData makes `as`
            // yield null, which selects plain published events.
            UaLandaliaManagement.PublishedHistoricalEventsDataType historicalEventsData =
                context.UserData as UaLandaliaManagement.PublishedHistoricalEventsDataType;
            UaLandaliaManagement.PublishedHistoricalEventsDataType historicalEventsDataType = null;
            bool isHistorical = false;
            if (historicalEventsData != null)
            {
                historicalEventsDataType = historicalEventsData;
                isHistorical = true;
            }

            dataSetNodeId = null;
            configurationVersion = null;
            // A name that already resolves as a browse path below the PublishSubscribe
            // PublishedDataSets object is rejected as a duplicate before any node is created.
            if (NodeManager.FindNodeByBrowsePath<ObjectNode>(ObjectIds.PublishSubscribe_PublishedDataSets, new string[]
                  {
                      name
                    }) != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"A DataSet with given name does already exist. Name:{name}");
                return StatusCodes.BadBrowseNameDuplicated;
            }

            // An unknown event notifier is rejected only for calls outside the server's default
            // context; default-context calls pass this check even when the notifier has no
            // metadata.
            if (NodeManager.Server.GetNodeMetadata(eventNotifier) == null && context.IsDefaultServerContext == false)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The eventNotifier is not known");
                return StatusCodes.BadNodeIdUnknown;
            }

            // Aliases, selected fields and flags must have equal length. For example, 2 aliases, 2
            // fields and 3 flags return BadInvalidArgument before any node is created.
            if (fieldNameAliases.Length != selectedFields.Length || selectedFields.Length != fieldFlags.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "The length of fieldNames, selectedFields or fieldFlags are not equal.");
                return StatusCodes.BadInvalidArgument;
            }

            ObjectNode datasetFolderNode;
            try
            {
                // The historical flag chooses the node's type definition, which
                // RemovePublishedDataSet later checks against.
                datasetFolderNode = NodeManager.CreateObject(OwnNodeId, new QualifiedName(name),
                    isHistorical
                        ? UaLandaliaManagement.ObjectTypeIds.PublishedHistoricalEventsType
                        : ObjectTypeIds.PublishedEventsType, ReferenceTypeIds.HasComponent);
            }
            catch (StatusException ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to create node with name: {name} "
                   + $"Status:{ex.StatusCode}");
                return ex.StatusCode;
            }

            // Shared by the model, its metadata and the caller, so all three report the same
            // version.
            configurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();

            // These two collections are filled together and stay parallel: each accepted field
            // adds one metadata entry and one selected field.
            var selectedFieldsList = new List<SimpleAttributeOperand>();
            var dataSetFieldCollection = new FieldMetaDataCollection();
            for (int i = 0; i < fieldNameAliases.Length; i++)
            {
                // Resolves the field's browse path from its event type definition to a variable
                // node. That node's data type, array dimensions and value rank describe the
                // dataset field.
                VariableNode variable = NodeManager.Server.FindChildNode<VariableNode>(selectedFields[i].TypeDefinitionId,
                                            ReferenceTypeIds.HierarchicalReferences, false,
                                            selectedFields[i].BrowsePath.ToArray());
                // A field selecting the NodeId attribute gets a synthetic scalar NodeId
                // description, which replaces the lookup result. Such a field is therefore never
                // skipped below.
                if (selectedFields[i].AttributeId == Attributes.NodeId)
                {
                    variable = new VariableNode
                    {
                        DataType = DataTypeIds.NodeId,
                        ArrayDimensions = new UInt32Collection(),
                        ValueRank = ValueRanks.Scalar
                    };
                }
                // An unresolvable field is logged and dropped from both collections, together with
                // its alias and flag. For example, with three fields where the middle one fails,
                // the dataset gets two fields built from aliases 0 and 2.
                if (variable == null)
                {
                    var browsePathString = string.Join(".", selectedFields[i].BrowsePath);
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        $"FindChildNode failed for events \"{name}\": typeDefId=\"{selectedFields[i].TypeDefinitionId}\" and browsePath: \"{browsePathString}\""
                        );
                    continue;
                }

                dataSetFieldCollection.Add(new LandaliaFieldMetaData()
                {
                    Name = fieldNameAliases[i],
                    DataSetFieldId = Guid.NewGuid(),
                    FieldFlags = (DataSetFieldFlags)fieldFlags[i],
                    DataType = variable.DataType,
                    ArrayDimensions = variable.ArrayDimensions,
                    ValueRank = variable.ValueRank
                });

                selectedFieldsList.Add(selectedFields[i]);
            }

            PublishedEventsModel publishedEventsModel;
            // Both branches build the same configuration. The historical model additionally
            // carries DaysToPast, and both are stored as PublishedEventsModel so they are linked
            // the same way.
            if (isHistorical == false)
            {
                // Only calls made with the server's default context take the generic configuration.
                var eventConfigModel = new PublishedDataSet.LandaliaPublishedEventsItemsModel(
                    name, isGenericConfig: context.IsDefaultServerContext,
                    configFileName: PubSubConfigProvider.PublisherConfigJson, saveTimer)
                {
                    ConfigurationVersion = configurationVersion,
                    PubSubEventNotifier = eventNotifier,
                    EventNotifier = eventNotifier,
                    SelectedFields = selectedFieldsList.ToArray(),
                    DataSetMetaData = new DataSetMetaDataType()
                    {
                        ConfigurationVersion = configurationVersion,
                        Name = name,
                        Fields = dataSetFieldCollection,
                        Namespaces = NodeManager.Server.NamespaceUris.ToArray()
                    },
                    Filter = filter
                };
                publishedEventsModel = eventConfigModel;
            }
            else
            {
                // DaysToPast comes from the UserData found above and falls back to 0.
                var historicalEventConfigModel = new PublishedDataSet.LandaliaPublishedHistoricalEventsModel(
                    name, isGenericConfig: context.IsDefaultServerContext,
                    configFileName: PubSubConfigProvider.PublisherConfigJson, saveTimer)
                {
                    ConfigurationVersion = configurationVersion,
                    PubSubEventNotifier = eventNotifier,
                    EventNotifier = eventNotifier,
                    SelectedFields = selectedFieldsList.ToArray(),
                    DataSetMetaData = new DataSetMetaDataType()
                    {
                        ConfigurationVersion = configurationVersion,
                        Name = name,
                        Fields = dataSetFieldCollection,
                        Namespaces = NodeManager.Server.NamespaceUris.ToArray()
                    },
                    Filter = filter,
                    DaysToPast = historicalEventsDataType?.DaysToPast ?? 0
                };
                publishedEventsModel = historicalEventConfigModel;
            }

            //Add child methods
            NodeExtensions.CreateMethodNodeFromTemplate(NodeManager, datasetFolderNode.NodeId,
                MethodIds.PublishedEventsType_ModifyFieldSelection, NodeManager.NodeIdAutoGenerationEnabled);

            //Link model to Node
            NodeManager.LinkModelToNode(datasetFolderNode.NodeId, publishedEventsModel);
            // The node receives only the ModifyFieldSelection method node before its id is handed
            // out.
            dataSetNodeId = datasetFolderNode.NodeId;
            // Reached only after the node and model are in place; every earlier rejection returns
            // without starting the timer.
            saveTimer.StartSaveTimer();
            // Returned even when some selected fields were skipped; those are visible only as
            // warnings in the log.
            return StatusCode.Good;
        }

        /// <summary>
        /// Method implementation for the AddPublishedEventsTemplate method of the DataSetFolderModel
        /// </summary>
        public StatusCode AddPublishedEventsTemplate(RequestContext context, DataSetFolderModel model, string name,
            DataSetMetaDataType dataSetMetaData, NodeId eventNotifier, SimpleAttributeOperand[] selectedFields,
            ContentFilter filter, out NodeId dataSetNodeId)
        {
            // No node is created. The out id is null and BadNotImplemented is returned, with the
            // save timer still started.
            saveTimer.StartSaveTimer();
            dataSetNodeId = null;
            return StatusCodes.BadNotImplemented;
        }

        /// <summary>
        /// Method implementation for the RemoveDataSetFolder method of the DataSetFolderModel
        /// </summary>
        public StatusCode RemoveDataSetFolder(RequestContext context, DataSetFolderModel model,
            NodeId dataSetFolderNodeId)
        {
            // A null id throws instead of returning a status code.
            if (dataSetFolderNodeId == null)
            {
                throw new ArgumentNullException(nameof(dataSetFolderNodeId));
            }

            // The node must exist on the server; an unknown id returns BadNodeIdUnknown and
            // nothing is deleted.
            var nodeMetadata = NodeManager.Server.GetNodeMetadata(dataSetFolderNodeId);
            if (nodeMetadata == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Could not find dataSetFolderNode to delete.");
                return StatusCodes.BadNodeIdUnknown;
            }

            // Equals compares against the exact DataSetFolderType id, so nodes of any other type
            // definition are refused.
            if (nodeMetadata.TypeDefinitionId.Equals(ObjectTypeIds.DataSetFolderType) == false)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Node to delete is not of type DataSetFolderType");
                return StatusCodes.BadInvalidArgument;
            }

            // Deleted through the root node manager with the server's default context. The delete
            // status is passed back unchanged.
            StatusCode result =
                NodeManager.Server.RootNodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext,
                    dataSetFolderNodeId, true);

            // Started whatever the delete result was, once the checks above have passed.
            saveTimer.StartSaveTimer();
            return result;
        }

        /// <summary>
        /// Method implementation for the RemovePublishedDataSet method of the DataSetFolderModel
        /// </summary>
        public StatusCode RemovePublishedDataSet(RequestContext context, DataSetFolderModel model, NodeId dataSetNodeId)
        {
            // Metadata lookup comes first; an unknown id ends the call before any type check.
            NodeMetadata nodeMetadata = NodeManager.Server.GetNodeMetadata(dataSetNodeId);
            if (nodeMetadata == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Could not find dataSetNode to delete.");
                return StatusCodes.BadNodeIdUnknown;
            }

            // Only nodes whose type definition is exactly PublishedDataItemsType,
            // PublishedEventsType or PublishedHistoricalEventsType pass this check.
            if (nodeMetadata.TypeDefinitionId.Equals(ObjectTypeIds.PublishedDataItemsType) == false
                && nodeMetadata.TypeDefinitionId.Equals(ObjectTypeIds.PublishedEventsType) == false
                && nodeMetadata.TypeDefinitionId.Equals(UaLandaliaManagement.ObjectTypeIds.PublishedHistoricalEventsType.ToNodeId(NodeManager.Server.NamespaceUris)) == false)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Node to delete is not of type PublishedDataItemsType or " +
                                          "PublishedEventsType.");
                return StatusCodes.BadInvalidArgument;
            }

            // Same deletion path as RemoveDataSetFolder: root node manager, default context,
            // status returned as is.
            StatusCode result =
                NodeManager.Server.RootNodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext,
                    dataSetNodeId, true);

            // Started after any delete attempt, successful or not.
            saveTimer.StartSaveTimer();

            return result;
        }

        #region properties
        /// <summary>
        /// Set once in the constructor and passed on unchanged to every model created here.
        /// </summary>
        private IFrameworkNodeManager NodeManager { get; }

        /// <summary>
        /// The node this model is linked to, and the parent of every node this instance creates.
        /// </summary>
        public NodeId OwnNodeId { get; }
        #endregion

        #region private

        /// <summary>
        /// For each input index, accepts the variable only when it has a PublishedVariable and the
        /// server returns metadata for it. An accepted variable is appended together with a field
        /// entry (alias, flags, new Guid, data type), and its result is set to Good; otherwise the
        /// result is BadNodeIdUnknown. addResults must be at least as long as variablesToAdd. For
        /// example, [known, null, unknown] gives one-entry lists and results [Good,
        /// BadNodeIdUnknown, BadNodeIdUnknown].
        /// </summary>
        private void CreateListHelperLists(
            PublishedVariableDataType[] variablesToAdd,
            ushort[] fieldFlags,
            string[] fieldNameAliases,
            StatusCode[] addResults,
            out List<PublishedVariableDataType> publishedVariableList,
            out List<FieldMetaData> fieldMetaDataList)
        {
            publishedVariableList = new List<PublishedVariableDataType>();
            fieldMetaDataList = new List<FieldMetaData>();
            for (int i = 0; i < variablesToAdd.Length; i++)
            {
                var varNodeId = variablesToAdd[i].PublishedVariable;
                // Checking for null first avoids a metadata lookup with a null id; a null
                // PublishedVariable falls straight to BadNodeIdUnknown.
                var metaData = varNodeId != null
                    ? NodeManager.Server.GetNodeMetadata(varNodeId)
                    : null;
                if (varNodeId != null && metaData != null)
                {
                    publishedVariableList.Add(variablesToAdd[i]);

                    fieldMetaDataList.Add(new LandaliaFieldMetaData {
                        Name = fieldNameAliases[i],
                        FieldFlags = (DataSetFieldFlags)fieldFlags[i],
                        DataSetFieldId = Guid.NewGuid(),
                        DataType = metaData.DataTypeId
                    });

                    addResults[i] = new StatusCode(StatusCodes.Good);
                }
                else
                {
                    addResults[i] = new StatusCode(StatusCodes.BadNodeIdUnknown);
                }
            }
        }
        #endregion

    }
}
