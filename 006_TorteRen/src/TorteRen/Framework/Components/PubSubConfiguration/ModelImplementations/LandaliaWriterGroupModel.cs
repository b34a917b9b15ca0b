/*
 * Implements the add-DataSetWriter method of a PubSub writer group by building the writer's nodes
 * in the server address space and linking data models to them. AddDataSetWriter creates the writer
 * object under the group's own node and copies the KeyFrameCount property from its type. It builds
 * TransportSettings and MessageSettings children through the two CreateAndLink helpers and links a
 * LandaliaDataSetWriterModel. It then searches the published data sets tree for the named data set
 * and adds a DataSetToWriter reference. Finally it wires the Status component with Enable and
 * Disable methods and a status model, and starts the shared save timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    public class LandaliaWriterGroupModel : WriterGroupModel, IWriterGroupMethods
    {
        /// <summary>
        /// Only passed on to the status model of each new writer.
        /// </summary>
        private readonly IErrorStateListener errorStateListener;
        /// <summary>
        /// Used as the whole queue name for writers whose transport settings have no TypeId, and
        /// prepended with a slash to queue names sent by clients.
        /// </summary>
        private readonly string queueNamePrefix;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        /// <summary>
        /// Started at the end of each successful AddDataSetWriter and passed on to the status model
        /// that call creates.
        /// </summary>
        private readonly IPubSubSaveTimer saveTimer;

        public LandaliaWriterGroupModel(
            string name,
            NodeId ownNodeId,
            IErrorStateListener errorStateListener,
            IPubSubSaveTimer saveTimer,
            string queueNamePrefix,
            IFrameworkNodeManager nodeManager,
            ITelbeliaUserAccessManager userAccessManager)
            : base(new WriterGroupModel())
        {
            Name = name;
            NodeManager = nodeManager;
            this.errorStateListener = errorStateListener;
            this.saveTimer = saveTimer;
            this.queueNamePrefix = queueNamePrefix;
            this.userAccessManager = userAccessManager;
            OwnNodeId = ownNodeId;
        }

        public string Name { get; }

        private IFrameworkNodeManager NodeManager { get; }

        private NodeId OwnNodeId { get; }

        /// <summary>
        /// Returns Good with the new writer's node id, or returns the StatusCode thrown by object
        /// creation with a null id. It returns BadNotSupported when the KeyFrameCount declaration
        /// or the writer's Status component is missing. In the Status case, the writer node, its
        /// settings and models already exist and dataSetWriterNodeId is already set.
        /// </summary>
        public StatusCode AddDataSetWriter(RequestContext context, WriterGroupModel model, DataSetWriterDataType configuration, out NodeId dataSetWriterNodeId)
        {
            ObjectNode dsWriter;

            try
            {
                // A StatusException from creating the writer object ends the call before any other
                // node exists.
                dsWriter = NodeManager.CreateObject(OwnNodeId, new QualifiedName(configuration.Name), ObjectTypeIds.DataSetWriterType, ReferenceTypeIds.HasDataSetWriter);
            }
            catch (StatusException se)
            {
                dataSetWriterNodeId = null;
                return se.StatusCode;
            }

            // The KeyFrameCount declaration on DataSetWriterType serves as a template, and its
            // attributes are copied onto a new property of this writer.
            var keyFrameCountvariable = NodeManager.Server.FindNode<VariableNode>(VariableIds.DataSetWriterType_KeyFrameCount);
            if (keyFrameCountvariable == null)
            {
                dataSetWriterNodeId = null;
                return StatusCodes.BadNotSupported;
            }

            NodeManager.CreateVariable(
                NodeManager.Server.DefaultRequestContext,
                new CreateVariableSettings
                {
                    ParentNodeId = dsWriter.NodeId,
                    RequestedNodeId = NodeManager.CreateNextNodeId(dsWriter.NodeId, "KeyFrameCount", NodeClass.Variable),
                    ParentAsOwner = true,
                    BrowseName = keyFrameCountvariable.BrowseName,
                    DisplayName = keyFrameCountvariable.DisplayName,
                    Description = keyFrameCountvariable.Description,
                    TypeDefinitionId = keyFrameCountvariable.TypeDefinitionId,
                    DataType = keyFrameCountvariable.DataType,
                    ValueRank = keyFrameCountvariable.ValueRank,
                    Value = keyFrameCountvariable.Value,
                    ModellingRuleId = keyFrameCountvariable.ModellingRuleId,
                    MinimumSamplingInterval = keyFrameCountvariable.MinimumSamplingInterval,
                    ReferenceTypeId = ReferenceTypeIds.HasProperty,
                    AccessLevel = (byte)(AccessLevels.CurrentRead | AccessLevels.CurrentWrite)
                });

            // Requests that do not come from the server's default context get the queue name
            // prefix. With prefix "plant", a client queue "line1" becomes "plant/line1", while the
            // default context keeps "line1".
            CreateAndLinkDataSetWriterTransportSettings(configuration.TransportSettings, dsWriter, !context.IsDefaultServerContext);
            CreateAndLinkDataSetWriterMessageSettings(configuration.MessageSettings, dsWriter);

            var dataSetWriterModel = new LandaliaDataSetWriterModel()
            {
                DataSetFieldContentMask = (uint)configuration.DataSetFieldContentMask,
                DataSetWriterId = configuration.DataSetWriterId,
                KeyFrameCount = configuration.KeyFrameCount,
                DataSetName = configuration.DataSetName,
                Name = configuration.Name,
                OwnNodeId = dsWriter.NodeId,
                DataSetWriterProperties = configuration.DataSetWriterProperties.ToArray()
            };
            NodeManager.LinkModelToNode(dsWriter.NodeId, dataSetWriterModel);
            dataSetWriterNodeId = dsWriter.NodeId;

            // Links the writer to its data set by name, searching below PublishedDataSets; if no
            // data set matches, no reference is added and no error is raised.
            AddDataSetToWriterReference(
                NodeManager.Server.DefaultRequestContext,
                configuration.DataSetName,
                dsWriter.NodeId,
                ObjectIds.PublishSubscribe_PublishedDataSets);

            // The Status component is found by browse path from the writer node, and Enable and
            // Disable methods are then created on it from the PubSubStatusType templates.
            NodeId pubSubStatusNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(
                dsWriter.NodeId,
                new QualifiedNameCollection { new QualifiedName("Status", 0) });

            if (pubSubStatusNodeId == null)
                return StatusCodes.BadNotSupported;

            ((BaseNodeManager)NodeManager).CreateMethodNodeFromTemplate(pubSubStatusNodeId, MethodIds.PubSubStatusType_Enable, NodeManager.NodeIdAutoGenerationEnabled);
            ((BaseNodeManager)NodeManager).CreateMethodNodeFromTemplate(pubSubStatusNodeId, MethodIds.PubSubStatusType_Disable, NodeManager.NodeIdAutoGenerationEnabled);

            var pubSubStatusModel = new LandaliaPubSubStatusModel(errorStateListener, saveTimer, NodeManager)
            {
                State = configuration.Enabled ? PubSubState.Paused : PubSubState.Disabled,
                OwnNodeId = pubSubStatusNodeId,
                ErrorMessage = ""
            };
            NodeManager.LinkModelToNode(pubSubStatusNodeId, pubSubStatusModel);

            // The State variable is made writable when it exists; if the path does not resolve,
            // the writer is still reported as Good.
            var stateVariable = NodeManager.Server.FindNode<VariableNode>(
                NodeManager.Server.TranslateBrowsePathToNodeId(
                pubSubStatusNodeId,
                new QualifiedNameCollection { new QualifiedName("State") }));
            if (stateVariable != null)
            {
                stateVariable.AccessLevel = (byte)(AccessLevels.CurrentRead | AccessLevels.CurrentWrite);
            }
            saveTimer.StartSaveTimer();
            return StatusCodes.Good;
        }

        public StatusCode RemoveDataSetWriter(RequestContext context, WriterGroupModel model, NodeId dataSetWriterNodeId)
        {
            saveTimer.StartSaveTimer();
            return StatusCodes.BadNotImplemented;
        }

        /// <summary>
        /// Searches depth-first for an Object child named dataSetName, reached through Organizes or
        /// HasComponent references from nodeToBrowse, and adds a DataSetToWriter reference from
        /// that data set to the writer. When a level has no match, the search recurses into every
        /// child, so matches in several subtrees each get a reference. Recursion stops only at
        /// levels that have a match or have no children.
        /// </summary>
        private void AddDataSetToWriterReference(RequestContext context, string dataSetName, NodeId dataSetWriterNodeId, NodeId nodeToBrowse)
        {
            var referenceDescriptions = NodeManager.Server.InternalClient.Browse(context, null, new BrowseDescription
            {
                NodeId = nodeToBrowse,
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                NodeClassMask = (uint)NodeClass.Object,
                ReferenceTypeId = ReferenceTypeIds.Organizes,
                ResultMask = (uint)BrowseResultMask.All
            });

            var referenceDescriptionsAll = NodeManager.Server.InternalClient.Browse(context, null, new BrowseDescription
            {
                NodeId = nodeToBrowse,
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                NodeClassMask = (uint)NodeClass.Object,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ResultMask = (uint)BrowseResultMask.All
            });

            // Both browse results are merged, so children reached through either reference type
            // are searched in one list.
            referenceDescriptions.AddRange(referenceDescriptionsAll);

            // Names are compared case-sensitively on the name part only, ignoring the namespace
            // index, and only the first match at this level is linked.
            var referenceDescriptionSearchResult = referenceDescriptions.Find(d => d.BrowseName.Name.Equals(dataSetName));

            if (referenceDescriptionSearchResult != null)
            {
                NodeManager.AddReference(
                    context,
                    referenceDescriptionSearchResult.NodeId.ToNodeId(NodeManager.Server.NamespaceUris),
                    ReferenceTypeIds.DataSetToWriter,
                    false,
                    new ExpandedNodeId(dataSetWriterNodeId.IdType, dataSetWriterNodeId.Identifier, dataSetWriterNodeId.NamespaceIndex),
                    true);

                // Once the reference exists, the writer's permissions are recomputed; writer nodes
                // not held in memory are skipped.
                var node = NodeManager.FindInMemoryNode(dataSetWriterNodeId);
                if (node != null)
                {
                    userAccessManager.UpdatePermissions(node, false);
                }
            }
            else
            {
                foreach (var refdesc in referenceDescriptions)
                {
                    AddDataSetToWriterReference(context, dataSetName, dataSetWriterNodeId, refdesc.NodeId.ToNodeId(NodeManager.Server.NamespaceUris));
                }
            }
        }

        /// <summary>
        /// Creates a MessageSettings child with a JSON message model. A null settings object
        /// creates nothing, a missing TypeId uses defaults, a JSON type id uses the values sent,
        /// and any other type id creates nothing.
        /// </summary>
        private void CreateAndLinkDataSetWriterMessageSettings(
            ExtensionObject configurationMessageSettings,
            ObjectNode dsWriter)
        {
            if (configurationMessageSettings == null)
                return;

            if (configurationMessageSettings.TypeId == null)
            {
                var messageSettings = NodeManager.CreateObject(dsWriter.NodeId, new QualifiedName("MessageSettings"), ObjectTypeIds.JsonDataSetWriterMessageType, ReferenceTypeIds.HasComponent);

                var json = new JsonDataSetWriterMessageDataType
                {
                    DataSetMessageContentMask = JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Timestamp
                };

                JsonDataSetWriterMessageModel jsonDataSetWriterMessageModel = new()
                {
                    DataSetMessageContentMask = (uint)json.DataSetMessageContentMask,
                };

                NodeManager.LinkModelToNode(messageSettings.NodeId, jsonDataSetWriterMessageModel);
            }
            else if (configurationMessageSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris).Equals(ObjectIds.JsonDataSetWriterMessageDataType_Encoding_DefaultBinary) ||
                configurationMessageSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris).Equals(DataTypeIds.JsonDataSetWriterMessageDataType))
            {
                var messageSettings = NodeManager.CreateObject(dsWriter.NodeId, new QualifiedName("MessageSettings"), ObjectTypeIds.JsonDataSetWriterMessageType, ReferenceTypeIds.HasComponent);

                // The body is cast directly, so a body of another type throws
                // InvalidCastException.
                var content = (JsonDataSetWriterMessageDataType)configurationMessageSettings.Body;

                JsonDataSetWriterMessageModel jsonDataSetWriterMessageModel = new()
                {
                    DataSetMessageContentMask = (uint)content.DataSetMessageContentMask,
                };

                NodeManager.LinkModelToNode(messageSettings.NodeId, jsonDataSetWriterMessageModel);
            }
        }

        /// <summary>
        /// Creates a TransportSettings child with a broker transport model. A missing TypeId yields
        /// a queue named by the prefix alone, a broker transport type id copies the fields sent,
        /// and any other type id creates nothing.
        /// </summary>
        private void CreateAndLinkDataSetWriterTransportSettings(
            ExtensionObject configurationTransportSettings,
            ObjectNode dsWriter,
            bool addQueueNamePrefix)
        {
            if (configurationTransportSettings.TypeId == null)
            {
                var transportSettings = NodeManager.CreateObject(dsWriter.NodeId, new QualifiedName("TransportSettings"), ObjectTypeIds.BrokerDataSetWriterTransportType, ReferenceTypeIds.HasComponent);
                var broker = new BrokerDataSetWriterTransportDataType
                {
                    QueueName = queueNamePrefix
                };

                // The remaining fields come from a freshly constructed data type, so they hold its
                // default values.
                var transportModel = new LandaliaBrokerDataSetWriterTransportModel(NodeManager)
                {
                    AuthenticationProfileUri = broker.AuthenticationProfileUri,
                    MetaDataQueueName = broker.MetaDataQueueName,
                    MetaDataUpdateTime = broker.MetaDataUpdateTime,
                    QueueName = broker.QueueName,
                    RequestedDeliveryGuarantee = BrokerTransportQualityOfService.AtMostOnce,
                    ResourceUri = broker.ResourceUri
                };

                NodeManager.LinkModelToNode(transportSettings.NodeId, transportModel);
            }
            else if (configurationTransportSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris).Equals(ObjectIds.BrokerDataSetWriterTransportDataType_Encoding_DefaultBinary) ||
                     configurationTransportSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris).Equals(DataTypeIds.BrokerDataSetWriterTransportDataType))
            {
                var transportSettings = NodeManager.CreateObject(dsWriter.NodeId, new QualifiedName("TransportSettings"), ObjectTypeIds.BrokerDataSetWriterTransportType, ReferenceTypeIds.HasComponent);
                var content = (BrokerDataSetWriterTransportDataType)configurationTransportSettings.Body;

                // As in the default branch, the delivery guarantee requested in the configuration
                // is ignored and AtMostOnce is set.
                var transportModel = new LandaliaBrokerDataSetWriterTransportModel(NodeManager)
                {
                    AuthenticationProfileUri = content.AuthenticationProfileUri,
                    MetaDataQueueName = content.MetaDataQueueName,
                    MetaDataUpdateTime = content.MetaDataUpdateTime,
                    QueueName = addQueueNamePrefix ? queueNamePrefix + "/" + content.QueueName : content.QueueName,
                    RequestedDeliveryGuarantee = BrokerTransportQualityOfService.AtMostOnce,
                    ResourceUri = content.ResourceUri
                };

                NodeManager.LinkModelToNode(transportSettings.NodeId, transportModel);
            }
        }
    }
}
