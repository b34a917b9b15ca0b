/*
 * Models a PubSub connection node in the server address space and builds and removes writer groups
 * beneath it. AddWriterGroup creates the group object, its MessageSettings and TransportSettings
 * children, the group model, the group's method nodes and a status model, then hands each
 * configured dataset writer to the new group model. RemoveGroup deletes a group only if it can be
 * reached by browse name from this connection's node. The group and status models receive the same
 * error listener, save timer, node manager and queue prefix that this connection holds. GetValue
 * resolves placeholders in PublisherId once, on the first read.
 */
#nullable enable
using System;
using System.Linq;
using TorteRen.Framework;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.PubSubConfiguration;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;


namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    public class LandaliaPubSubConnectionModel : PubSubConnectionModel, IPubSubConnectionMethods
    {
        #region Ctor

        /// <summary>
        /// The base receives a fresh PubSubConnectionModel, and the collaborators stored here are
        /// passed on to every writer group and status model created below.
        /// </summary>
        public LandaliaPubSubConnectionModel(string name, NodeId ownNodeId, string configFileName, string queueNamePrefix,
                                     IFrameworkNodeManager nodeManager, IPubSubSaveTimer saveTimer, IErrorStateListener errorStateListener,
                                     ITelbeliaUserAccessManager userAccessManager) : base(new PubSubConnectionModel())
        {
            this.errorStateListener = errorStateListener;
            this.userAccessManager = userAccessManager;
            this.saveTimer = saveTimer;
            this.queueNamePrefix = queueNamePrefix;
            // NodeManager is the only route this class uses to create nodes, link models and reach
            // the server.
            NodeManager = nodeManager;
            OwnNodeId = ownNodeId;
            Name = name;
            ConfigFileName = configFileName;
        }

        #endregion

        #region Methods

        public StatusCode AddReaderGroup(RequestContext context, PubSubConnectionModel model, ReaderGroupDataType configuration, out NodeId groupId)
        {
            saveTimer.StartSaveTimer();
            throw new NotImplementedException();
        }


        /// <summary>
        /// On the first read only, placeholders in PublisherId are resolved through the config
        /// provider and the flag is set, so later reads skip resolution. The cast needs PublisherId
        /// to hold a string or null; any other value throws InvalidCastException.
        /// </summary>
        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            if (!isInitialized)
            {
                PublisherId = PubSubConfigProvider.ResolvePlaceHolders(NodeManager, (string) PublisherId);
                isInitialized = true;
            }
            return base.GetValue(context, mapping);
        }


        /// <summary>
        /// Steps run in a fixed order: group node, settings children, group model, method nodes,
        /// link, status, then dataset writers. Only the first step reports failure through the
        /// return value; later failures surface as exceptions.
        /// </summary>
        public StatusCode AddWriterGroup(RequestContext context, PubSubConnectionModel model, WriterGroupDataType configuration, out NodeId groupId)
        {
            ObjectNode writerGroupNode;
            try
            {
                // If node creation throws StatusException, its code is returned with groupId null
                // and nothing else is created.
                writerGroupNode = NodeManager.CreateObject(OwnNodeId,
                                                                     new QualifiedName(configuration.Name),
                                                                     ObjectTypeIds.WriterGroupType, ReferenceTypeIds.HasComponent, new LocalizedText(), null);
                
            }
            catch (StatusException e)
            {
                groupId = null;
                return e.StatusCode;
            }

            CreateAndLinkWriterGroupMessageSettings(configuration.MessageSettings, writerGroupNode);
            // The queue prefix is prepended only for calls outside the default server context. For
            // example, prefix "plant" and queue "line1" give "plant/line1" for such a call, while
            // a default-context call keeps "line1".
            CreateAndLinkWriterGroupTransportSettings(configuration.TransportSettings, writerGroupNode, !context.IsDefaultServerContext);
            
            // GroupProperties and LocaleIds are copied into arrays through LINQ ToArray, which
            // throws ArgumentNullException if either collection is null.
            var model2 = new LandaliaWriterGroupModel(configuration.Name, writerGroupNode.NodeId, errorStateListener, saveTimer, queueNamePrefix, NodeManager, userAccessManager)
                        {
                            GroupProperties = configuration.GroupProperties.ToArray(),
                            WriterGroupId = configuration.WriterGroupId,
                            SecurityMode = configuration.SecurityMode,
                            PublishingInterval = configuration.PublishingInterval,
                            Priority = configuration.Priority,
                            MaxNetworkMessageSize = configuration.MaxNetworkMessageSize,
                            LocaleIds = configuration.LocaleIds.ToArray(),
                            KeepAliveTime = configuration.KeepAliveTime,
                            SecurityGroupId = configuration.SecurityGroupId
                        };


            // Create methods nodes for dataset - writers
            NodeManager.CreateMethodNodeFromTemplate(writerGroupNode.NodeId, MethodIds.WriterGroupType_AddDataSetWriter, NodeManager.NodeIdAutoGenerationEnabled);
            NodeManager.CreateMethodNodeFromTemplate(writerGroupNode.NodeId, MethodIds.WriterGroupType_RemoveDataSetWriter, NodeManager.NodeIdAutoGenerationEnabled);

            // Create model mapping
            NodeManager.LinkModelToNode(writerGroupNode.NodeId, model2);

            // The out value is the new group node, so callers can later pass it to RemoveGroup.
            groupId = writerGroupNode.NodeId;

            // The Status child is resolved by its browse path from the group node, so the Enable
            // and Disable methods and the status model attach to it.
            var statusNodeId = NodeManager.Server.TranslateBrowsePathToNodeId(writerGroupNode.NodeId, new QualifiedNameCollection { new QualifiedName("Status", 0) });

            // make status methods callable
            NodeManager.CreateMethodNodeFromTemplate(statusNodeId, MethodIds.PubSubStatusType_Enable, NodeManager.NodeIdAutoGenerationEnabled);
            NodeManager.CreateMethodNodeFromTemplate(statusNodeId, MethodIds.PubSubStatusType_Disable, NodeManager.NodeIdAutoGenerationEnabled);
            // An enabled group starts as Paused and a disabled one as Disabled, with an empty
            // error message.
            var statusModel = new LandaliaPubSubStatusModel(errorStateListener, saveTimer, NodeManager)
                        {
                            State = configuration.Enabled ? PubSubState.Paused : PubSubState.Disabled,
                            OwnNodeId = statusNodeId,
                            ErrorMessage = ""
                        };
            NodeManager.LinkModelToNode(statusNodeId, statusModel);

            // The State variable under Status is given read and write access; if it cannot be
            // found, its access level is left unchanged.
            var stateNodeId =
                NodeManager.Server.FindNode<VariableNode>(NodeManager.Server.TranslateBrowsePathToNodeId(statusNodeId, new QualifiedNameCollection { new QualifiedName("State") }));
                
            if (stateNodeId != null)
            {
                stateNodeId.AccessLevel = AccessLevels.CurrentRead | AccessLevels.CurrentWrite;
            }

            // Each writer goes through the new group model, which is passed as its own model
            // argument. The writers' status codes are discarded, so a failing writer does not stop
            // this method from returning Good.
            foreach (var dataSetWriter in configuration.DataSetWriters)
            {
                model2.AddDataSetWriter(context, model2, dataSetWriter, out _);
            }

            saveTimer.StartSaveTimer();

            return StatusCodes.Good;
        }


        /// <summary>
        /// A null id returns BadAttributeIdInvalid. An unknown node or a group owned by another
        /// connection returns BadNodeIdUnknown. Otherwise the node is deleted through the root node
        /// manager using the default request context.
        /// </summary>
        public StatusCode RemoveGroup(RequestContext context, PubSubConnectionModel model, NodeId groupId)
        {
            if (groupId == null)
            {
                return StatusCodes.BadAttributeIdInvalid;
            }

            var node = NodeManager.Server.FindNode<ObjectNode>(groupId);

            if (node == null || !IsOwnGroup(node))
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            var result = NodeManager.Server.RootNodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, node.NodeId, true);
            // The save timer starts whatever the deletion result is, and that result is returned
            // unchanged.
            saveTimer.StartSaveTimer();
            return result;
        }

        /// <summary>
        /// A node counts as this connection's group when browsing from OwnNodeId by the node's
        /// browse name leads back to the same node id. For example, a group "WG1" under another
        /// connection resolves to a different id or fails, giving false.
        /// </summary>
        private bool IsOwnGroup(ObjectNode node)
        {
            try
            {
                var childId = NodeManager.Server.TranslateBrowsePathToNodeId(OwnNodeId, new QualifiedNameCollection { node.BrowseName });
                return childId != null && childId.Equals(node.NodeId);
            }
            catch (StatusException)
            {
                // A browse path that cannot be resolved is treated as "not own" rather than as an
                // error.
                return false;
            }
        }

        /// <summary>
        /// With no TypeId, default JSON settings are built with the network message header and
        /// dataset message header flags. With a TypeId, only the JSON writer-group data type or its
        /// binary encoding is accepted. Any other type creates no MessageSettings node.
        /// </summary>
        private void CreateAndLinkWriterGroupMessageSettings(ExtensionObject configurationMessageSettings, ObjectNode writerGroupNode)
        {
            if (configurationMessageSettings.TypeId == null)
            {
                var messageSettingsNode = NodeManager.CreateObject(writerGroupNode.NodeId, new QualifiedName("MessageSettings"), ObjectTypeIds.JsonWriterGroupMessageType, ReferenceTypeIds.HasComponent, new LocalizedText(),null);

                var messageSettingsBody = new JsonWriterGroupMessageDataType()
                                          {
                                              NetworkMessageContentMask = JsonNetworkMessageContentMask.NetworkMessageHeader |
                                                                          JsonNetworkMessageContentMask.DataSetMessageHeader
                                          };

                var messageBodyModel = new JsonWriterGroupMessageModel()
                {
                    NetworkMessageContentMask = (uint)messageSettingsBody.NetworkMessageContentMask
                };

                NodeManager.LinkModelToNode(messageSettingsNode.NodeId, messageBodyModel);
            }
            else
            {
                // TypeId is converted against the server's namespace table, so the comparison uses
                // absolute node ids.
                if (configurationMessageSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris)
                        .Equals(ObjectIds.JsonWriterGroupMessageDataType_Encoding_DefaultBinary) ||
                    configurationMessageSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris)
                        .Equals(DataTypeIds.JsonWriterGroupMessageDataType))
                {
                    var messageSettingsNode = NodeManager.CreateObject(writerGroupNode.NodeId, new QualifiedName("MessageSettings"), ObjectTypeIds.JsonWriterGroupMessageType, ReferenceTypeIds.HasComponent, new LocalizedText(),null);

                    // The body is cast directly, so a body of another type throws
                    // InvalidCastException after the node has already been created.
                    var messageSettingsBody = (JsonWriterGroupMessageDataType)configurationMessageSettings.Body;

                    var messageBodyModel = new JsonWriterGroupMessageModel()
                                           {
                                               NetworkMessageContentMask = (uint) messageSettingsBody
                                                                                      .NetworkMessageContentMask
                                           };

                    NodeManager.LinkModelToNode(messageSettingsNode.NodeId, messageBodyModel);
                }
            }
        }

        /// <summary>
        /// Mirrors the message settings logic for broker transport. The default case uses the bare
        /// queue prefix as queue name and AtMostOnce delivery, and takes the other fields from a
        /// new data type instance. Unrecognized TypeIds create no TransportSettings node.
        /// </summary>
        private void CreateAndLinkWriterGroupTransportSettings(ExtensionObject configurationTransportSettings, ObjectNode writerGroupNode, bool addQueueNamePrefix)
        {
            if (configurationTransportSettings.TypeId == null)
            {
                var transportSettingsNode = NodeManager.CreateObject(writerGroupNode.NodeId, new QualifiedName("TransportSettings"), ObjectTypeIds.BrokerWriterGroupTransportType, ReferenceTypeIds.HasComponent, new LocalizedText(),null);

                var transportSettingsBody = new BrokerWriterGroupTransportDataType()
                                            {
                                                QueueName = queueNamePrefix,
                                                RequestedDeliveryGuarantee = BrokerTransportQualityOfService.AtMostOnce
                                            };

                var transportBodyModel = new LandaliaBrokerWriterGroupTransportModel(NodeManager)
                                     {
                                        AuthenticationProfileUri     = transportSettingsBody.AuthenticationProfileUri,
                                        QueueName                   = transportSettingsBody.QueueName,
                                        RequestedDeliveryGuarantee   = transportSettingsBody.RequestedDeliveryGuarantee,
                                        ResourceUri                  = transportSettingsBody.ResourceUri
                                     };

                NodeManager.LinkModelToNode(transportSettingsNode.NodeId, transportBodyModel);
            }
            else
            {
                if (configurationTransportSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris)
                        .Equals(ObjectIds.BrokerWriterGroupTransportDataType_Encoding_DefaultBinary) ||
                    configurationTransportSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris)
                        .Equals(DataTypeIds.BrokerWriterGroupTransportDataType))
                {
                    var transportSettingsNode = NodeManager.CreateObject(writerGroupNode.NodeId, new QualifiedName("TransportSettings"), ObjectTypeIds.BrokerWriterGroupTransportType, ReferenceTypeIds.HasComponent, new LocalizedText(),null);

                    // As with message settings, a mismatched body throws after the
                    // TransportSettings node already exists.
                    var transportSettingsBody = (BrokerWriterGroupTransportDataType)configurationTransportSettings.Body;

                    var transportBodyModel = new LandaliaBrokerWriterGroupTransportModel(NodeManager)
                                             {
                                                AuthenticationProfileUri     = transportSettingsBody.AuthenticationProfileUri,
                                                QueueName                   = addQueueNamePrefix ? $"{queueNamePrefix}/{transportSettingsBody.QueueName}" : transportSettingsBody.QueueName,
                                                RequestedDeliveryGuarantee   = transportSettingsBody.RequestedDeliveryGuarantee,
                                                ResourceUri                  = transportSettingsBody.ResourceUri
                                             };

                    NodeManager.LinkModelToNode(transportSettingsNode.NodeId, transportBodyModel);
                }
            }
        }
        #endregion

        #region Properties

        public string ConfigFileName { get; set; }

        /// <summary>
        /// Name is set once in the constructor and cannot change.
        /// </summary>
        public string Name { get; }

        private IFrameworkNodeManager NodeManager { get; }

        /// <summary>
        /// OwnNodeId is the connection's node: the parent of new groups and the starting point for
        /// the ownership check in IsOwnGroup.
        /// </summary>
        public NodeId OwnNodeId { get; set; }

        #endregion
        #region Private

        private readonly IErrorStateListener errorStateListener;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        private readonly IPubSubSaveTimer saveTimer;
        /// <summary>
        /// queueNamePrefix is the queue name for default transport settings and the prefix for
        /// client-supplied queue names, and is passed on to every writer group model.
        /// </summary>
        private readonly string queueNamePrefix;
        /// <summary>
        /// isInitialized starts false and is set by the first GetValue call, so placeholder
        /// resolution runs only once per instance.
        /// </summary>
        private bool isInitialized;

        #endregion
    }
}
