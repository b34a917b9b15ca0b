/*
 * Builds and removes PubSub connections in the server's address space and routes method calls on
 * the PublishSubscribe object to their handlers. AddConnection creates the connection object with
 * Address, Status and optional TransportSettings children, builds a Landalia model for each of
 * them, adds the configured writer groups, links each model to its node and finally starts the
 * shared save timer. RemoveConnection checks the node's type before deleting it and also starts
 * the save timer. DispatchMethod matches the called method's declaration id against fixed OPC UA
 * ids. It forwards the call to an assigned PubSubKeyServiceMethods object or to this instance, and
 * otherwise falls back to the base class. The error listener, save timer, queue prefix and user
 * access manager given to the constructor are passed on to the models created here.
 */
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using TorteRen.Framework.Components.UserAccess;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    /// <summary>
    /// Implements both the connection methods and the key service methods, so DispatchMethod can
    /// fall back to this instance when no other handler is assigned.
    /// </summary>
    public class LandaliaPublishSubscribeModel : PublishSubscribeModel, IPublishSubscribeMethods, IPubSubKeyServiceMethods
    {
        private readonly IErrorStateListener errorStateListener;
        /// <summary>
        /// Passed unchanged to every LandaliaPubSubConnectionModel that AddConnection creates.
        /// </summary>
        private readonly string queueNamePrefix;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        /// <summary>
        /// Shared with the connection, status and address models; StartSaveTimer is called after a
        /// successful add and after every delete attempt.
        /// </summary>
        private readonly IPubSubSaveTimer saveTimer;

        /// <summary>
        /// NodeManager has only a getter, so it must be assigned here; every other member of this
        /// class reads it.
        /// </summary>
        public LandaliaPublishSubscribeModel(IErrorStateListener errorStateListener, IPubSubSaveTimer saveTimer,
            string queueNamePrefix,
            IFrameworkNodeManager nodeManager, ITelbeliaUserAccessManager userAccessManager)
        {
            NodeManager = nodeManager;
            this.errorStateListener = errorStateListener;
            this.saveTimer = saveTimer;
            this.queueNamePrefix = queueNamePrefix;
            this.userAccessManager = userAccessManager;
        }

        /// <summary>
        /// These two profiles are the selections offered for a new connection's
        /// TransportProfileUri; the configured URI is stored as the value even if it is neither of
        /// them.
        /// </summary>
        public const string TpMqttsUajson = "http://opcfoundation.org/UAProfile/Transport/mqtts-uajson";
        public const string TpMqttUajson = "http://opcfoundation.org/UAProfile/Transport/mqtt-uajson";
        private const string UaProfileTransport = "http://opcfoundation.org/UAProfile/Transport/";

        #region method implementations

        /// <summary>
        /// Returns the StatusCode of a failed node creation with connectionId set to NodeId.Null,
        /// Bad if the connection has no Status child, and Good otherwise. connectionId is assigned
        /// as soon as the connection node exists, so on the Bad path it still names that node.
        /// </summary>
        public StatusCode AddConnection(RequestContext context, PublishSubscribeModel model, PubSubConnectionDataType configuration, out NodeId connectionId)
        {
            ObjectNode connectionNode;
            ObjectNode addressNode;

            try
            {
                // creating the pubsub connection node 
                connectionNode = NodeManager.CreateObject(new ExpandedNodeId(ObjectIds.PublishSubscribe),
                    new QualifiedName(configuration.Name),
                    new ExpandedNodeId(ObjectTypeIds.PubSubConnectionType), ReferenceTypeIds.HasComponent,
                    new LocalizedText(), null
                );
              
                connectionId = connectionNode.NodeId;

                // creating the address node 
                var qNameAddress = new QualifiedName("Address");
                // If creating the connection already produced a child browsed as Address, that
                // child is deleted, so the NetworkAddressUrlType object created next is the only
                // Address child.
                var addressDummyId = NodeManager.Server.FindChildNode<ObjectNode>(connectionNode.NodeId , ReferenceTypeIds.HierarchicalReferences,false, qNameAddress )?.NodeId;
                if (addressDummyId != null)
                {
                    NodeManager.Server.RootNodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, addressDummyId, true);
                }

                // Created under the connection with HasComponent, so the connection node must
                // exist first; this node is later linked to the LandaliaAddressModel.
                addressNode = NodeManager.CreateObject(new ExpandedNodeId(connectionNode.NodeId), qNameAddress,
                    new ExpandedNodeId(ObjectTypeIds.NetworkAddressUrlType),
                    ReferenceTypeIds.HasComponent, null, null);
            }
            catch (StatusException e)
            {
                // Only StatusException is caught, and only around the node creation above; an
                // exception in the model building below reaches the caller.
                LandaliaLogger.Error("Creating object failed with statusCode: " + e.StatusCode);
                connectionId = NodeId.Null;
                return e.StatusCode;
            }

            // create the connection model with Variables, Items, PublishSubscribeMethods
            var connectionModel = new LandaliaPubSubConnectionModel(configuration.Name, connectionNode.NodeId,
                PubSubConfigProvider.PublisherConfigJson, queueNamePrefix,
                NodeManager, saveTimer, errorStateListener, userAccessManager)
            {
                ConnectionProperties = configuration.ConnectionProperties,
                TransportProfileUri = new SelectionListModel<string>
                {
                    Selections = new Variant[] {
                        new Variant(TpMqttUajson),
                        new Variant(TpMqttsUajson) },
                    Value = configuration.TransportProfileUri
                },
                PublisherId = configuration.PublisherId.Value,
            };

            // Link models creation
            NodeExtensions.CreateMethodNodeFromTemplate((BaseNodeManager)NodeManager, connectionNode.NodeId,
                MethodIds.PubSubConnectionType_AddWriterGroup, NodeManager.NodeIdAutoGenerationEnabled);
            // Copies the RemoveGroup method node from the connection type's template onto this
            // connection, beside the AddWriterGroup copy made just above.
            NodeExtensions.CreateMethodNodeFromTemplate((BaseNodeManager)NodeManager, connectionNode.NodeId,
                MethodIds.PubSubConnectionType_RemoveGroup, NodeManager.NodeIdAutoGenerationEnabled);
            
            // Each configured writer group is added through the connection model with the default
            // request context and a null model. The returned group node id is discarded. This
            // happens before the model is linked to the connection node.
            foreach (var writerGroup in configuration.WriterGroups)
            {
                connectionModel.AddWriterGroup(NodeManager.Server.DefaultRequestContext, null, writerGroup,  out NodeId grpNodeId );
            }

            NodeManager.LinkModelToNode(connectionNode.NodeId, connectionModel);
            
            // Runs after the connection model is linked. It creates nothing unless the settings
            // are broker transport settings in default binary encoding.
            CreateAndLinkConnectionTransportSettings(configuration.TransportSettings, connectionNode);
            
            // The Status child is resolved by browse path from the connection node; Enable,
            // Disable, SetError, ResetError and the status model are all attached to it.
            var pubSubStatusNodeId =
                NodeManager.Server.TranslateBrowsePathToNodeId(connectionNode.NodeId, new QualifiedNameCollection() {
                    new QualifiedName("Status")
                });
            if (pubSubStatusNodeId == null)
            {
                // By this point the connection node, its Address child, the writer groups and the
                // transport settings already exist, and the save timer has not been started.
                return StatusCodes.Bad;
            }
            NodeExtensions.CreateMethodNodeFromTemplate((BaseNodeManager)NodeManager, pubSubStatusNodeId,
                MethodIds.PubSubStatusType_Enable, NodeManager.NodeIdAutoGenerationEnabled);
            NodeExtensions.CreateMethodNodeFromTemplate((BaseNodeManager)NodeManager, pubSubStatusNodeId,
                MethodIds.PubSubStatusType_Disable, NodeManager.NodeIdAutoGenerationEnabled);

            // Creates SetError, ResetError and ErrorMessage under Status before the status model
            // is linked to that node.
            CreateSetAndResetErrorMethods(pubSubStatusNodeId);

            // An enabled configuration starts in Paused and any other starts in Disabled;
            // ErrorMessage starts empty, as does the ErrorMessage variable created in
            // CreateSetAndResetErrorMethods.
            var statusModel = new LandaliaPubSubStatusModel(errorStateListener, saveTimer, NodeManager)
            {
                State = configuration.Enabled ? PubSubState.Paused : PubSubState.Disabled,
                OwnNodeId = pubSubStatusNodeId,
                ErrorMessage = ""
            };

            // Only the Landalia-specific configuration type carries the enable variable and file
            // name needed to save on property change; a plain PubSubConnectionDataType skips this.
            if (configuration is LandaliaPubSubConnectionDataType landaliaPubSubConnectionDataType)
            {
                // used to save the confgi on property set
                statusModel.InitializeEnableVar(connectionModel.Name, landaliaPubSubConnectionDataType.EnabledVar, landaliaPubSubConnectionDataType.FileName);
            }

            // The status model is stored on the connection model before it is linked to its node.
            connectionModel.Status = statusModel;
            NodeManager.LinkModelToNode(pubSubStatusNodeId, statusModel);

            // Address is decoded twice as NetworkAddressUrlDataType. If it holds another type or
            // nothing, both the NetworkInterface value and Url stay null. The NetworkInterface
            // list gets no Selections here.
            var addressModel = new LandaliaAddressModel(NodeManager, errorStateListener, saveTimer)
            {
                NetworkInterface = new SelectionListModel<string>
                {
                    Value = ExtensionObject.GetObject<NetworkAddressUrlDataType>(configuration.Address)?.NetworkInterface
                },
                Url = ExtensionObject.GetObject<NetworkAddressUrlDataType>(configuration.Address)?.Url
            };

            connectionModel.Address = addressModel;

            // The address URL persistence and the status-to-address link exist only for the
            // Landalia-specific configuration type.
            if (configuration is LandaliaPubSubConnectionDataType landaliaPubSubConnectionDataType2)
            {
                // InitializeUrlVar receives the whole connection model, while InitializeEnableVar
                // above received only its name.
                addressModel.InitializeUrlVar(connectionModel, landaliaPubSubConnectionDataType2.FileName);
                statusModel.SetAddressModel(addressModel);
            }

            // The address model is linked last, after it has been attached to the connection model
            // and, for Landalia configurations, wired to the status model.
            NodeManager.LinkModelToNode(addressNode.NodeId, addressModel);  
            
            // Reached only when every step above succeeded; an early return skips the save.
            saveTimer.StartSaveTimer();

            return StatusCodes.Good;
        }


        /// <summary>
        /// Checks run in order: a null id gives BadNodeIdUnknown, an id with no ObjectNode gives
        /// BadNodeIdInvalid, and a node whose type definition is not PubSubConnectionType also
        /// gives BadNodeIdInvalid. Only after these checks is the node deleted.
        /// </summary>
        public StatusCode RemoveConnection(RequestContext context, PublishSubscribeModel model, NodeId connectionId)
        {
            if (connectionId == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            var connectionNode = NodeManager.Server.FindNode<ObjectNode>(connectionId);

            if (connectionNode == null)
            {
                return StatusCodes.BadNodeIdInvalid;
            }

            if (!ObjectTypeIds.PubSubConnectionType.Equals(connectionNode.TypeDefinitionId))
            {
                return StatusCodes.BadNodeIdInvalid;
            }

            // Deletes through the root node manager with the server's default request context
            // rather than the caller's context, and returns the result unchanged.
            var result = NodeManager.Server.RootNodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext,
                connectionNode.NodeId, true);
            // Started whatever DeleteNode returned, so a failed delete still schedules a save.
            saveTimer.StartSaveTimer();

            return result;
        }

        public StatusCode SetSecurityKeys(RequestContext context, PublishSubscribeModel model,
            string securityGroupId, string securityPolicyUri, uint currentTokenId, byte[] currentKey,
            byte[][] futureKeys, double timeToNextKey, double keyLifetime)
        {
            saveTimer.StartSaveTimer();
            throw new NotImplementedException();
        }

        public StatusCode GetSecurityGroup(RequestContext context, PubSubKeyServiceModel model, string securityGroupId,
            out NodeId securityGroupNodeId)
        {
            saveTimer.StartSaveTimer();
            throw new NotImplementedException();
        }

        public StatusCode GetSecurityKeys(RequestContext context, PubSubKeyServiceModel model, string securityGroupId,
            uint startingTokenId, uint requestedKeyCount, out string securityPolicyUri, out uint firstTokenId,
            out byte[][] keys,
            out double timeToNextKey, out double keyLifetime)
        {
            saveTimer.StartSaveTimer();
            throw new NotImplementedException();
        }

        #endregion


        /// <summary> Gets the node manager.</summary>
        /// <value> The node manager.</value>
        private IFrameworkNodeManager NodeManager { get; }

        /// <summary>
        /// Each branch compares MethodDeclarationId with an id in the OPC UA namespace converted
        /// through the request's namespace table, so the match holds whatever index that namespace
        /// has. The first matching branch returns; ids that match none go to the base
        /// implementation.
        /// </summary>
        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle,
            IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            // crucial! because IPubSubKeyServiceMethods and UaServer.PublishSubscribeModel
            // are assigned to PubSubKeyServiceMethods!
            IPublishSubscribeMethods publishSubscribeMethods = PubSubKeyServiceMethods as IPublishSubscribeMethods
                                                               ?? this;

            // AddConnection branch: the first input is read as PubSubConnectionDataType, and the
            // new connection id is written to the first output only on a good status.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(16598, Namespaces.OpcUa)
                .ToNodeId(context.NamespaceUris)))
            {
                StatusCode statusCode = publishSubscribeMethods.AddConnection(context, this,
                    inputArguments[0].GetValue(new PubSubConnectionDataType()), out NodeId connectionId);
                if (statusCode.IsGood())
                {
                    outputArguments[0] = new Variant(connectionId);
                }

                return statusCode;
            }

            // RemoveConnection branch: the first input is converted to a NodeId, and no output
            // argument is filled.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(14432, Namespaces.OpcUa)
                .ToNodeId(context.NamespaceUris)))
            {
                StatusCode statusCode = publishSubscribeMethods.RemoveConnection(context, this,
                    inputArguments[0].ToNodeId());
                statusCode.IsGood();
                return statusCode;
            }

            // Read once and shared by the three key service branches below; a null variant yields
            // a null id rather than a string. It is evaluated before those id checks, so every
            // call that reaches this point reads the first input.
            var securityGroupId = inputArguments[0].IsNull ? null : inputArguments[0].ToString();

            // SetSecurityKeys branch: the seven inputs map in order to group id, policy URI (null
            // if its variant is null), token id, current key, future keys, time to next key and
            // key lifetime.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(17296, Namespaces.OpcUa).ToNodeId(
                context.NamespaceUris)))
            {
                StatusCode statusCode = publishSubscribeMethods.SetSecurityKeys(context, this, securityGroupId,
                    inputArguments[1].IsNull ? null : inputArguments[1].ToString(), inputArguments[2].ToUInt32(),
                    inputArguments[3].ToByteString(), inputArguments[4].ToByteStringArray(),
                    inputArguments[5].ToDouble(), inputArguments[6].ToDouble());
                statusCode.IsGood();
                return statusCode;
            }

            // Unlike the connection handler above, an assigned PubSubKeyServiceMethods object is
            // used here without a type check; this instance is used only when none is assigned.
            IPubSubKeyServiceMethods keyServiceMethods = PubSubKeyServiceMethods ?? this;

            // GetSecurityGroup branch: the group node id goes to the first output only on a good
            // status.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15910, Namespaces.OpcUa)
                .ToNodeId(context.NamespaceUris)))
            {
                StatusCode statusCode =
                    keyServiceMethods.GetSecurityGroup(context, this, securityGroupId, out NodeId securityGroupNodeId);
                if (statusCode.IsGood())
                {
                    outputArguments[0] = new Variant(securityGroupNodeId);
                }

                return statusCode;
            }

            // GetSecurityKeys branch: the inputs after the group id are the starting token id and
            // the requested key count.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15907, Namespaces.OpcUa)
                .ToNodeId(context.NamespaceUris)))
            {
                StatusCode statusCode = keyServiceMethods.GetSecurityKeys(context, this, securityGroupId,
                    inputArguments[1].ToUInt32(), inputArguments[2].ToUInt32(), out string securityPolicyUri,
                    out uint firstTokenId, out byte[][] keys, out double timeToNextKey, out double keyLifetime);
                // On a bad status the five outputs are left as they were.
                if (!statusCode.IsGood())
                {
                    return statusCode;
                }

                // Outputs in order: policy URI, first token id, keys, time to next key and key
                // lifetime.
                outputArguments[0] = new Variant(securityPolicyUri);
                outputArguments[1] = new Variant(firstTokenId);
                outputArguments[2] = new Variant(keys);
                outputArguments[3] = new Variant(timeToNextKey);
                outputArguments[4] = new Variant(keyLifetime);
                return statusCode;
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }

        /// <summary>
        /// Leaves the connection without a TransportSettings child when the settings are null, have
        /// no TypeId, or use an encoding other than BrokerConnectionTransportDataType default
        /// binary. Otherwise it creates a BrokerConnectionTransportType child named
        /// TransportSettings and links to it a model holding the authentication profile URI and the
        /// resource URI.
        /// </summary>
        private void CreateAndLinkConnectionTransportSettings(ExtensionObject transportSettings,
            ObjectNode connectionNode)
        {
            if (transportSettings == null || transportSettings.TypeId == null)
            {
                return;
            }

            // TypeId is an expanded id, so it is resolved through the server's namespace table
            // before it is compared with the encoding id.
            if (!transportSettings.TypeId.ToNodeId(NodeManager.Server.NamespaceUris)
                .Equals(ObjectIds.BrokerConnectionTransportDataType_Encoding_DefaultBinary))
            {
                return;
            }

            ObjectNode connectionTransportNode = NodeManager.CreateObject(new ExpandedNodeId(connectionNode.NodeId),
                new QualifiedName("TransportSettings"),
                new ExpandedNodeId(ObjectTypeIds.BrokerConnectionTransportType), ReferenceTypeIds.HasComponent,
                new LocalizedText(), null);
            var transportSettingsObject = (BrokerConnectionTransportDataType)transportSettings.Body;
            var connectionTransportModel = new BrokerConnectionTransportModel
            {
                AuthenticationProfileUri = transportSettingsObject.AuthenticationProfileUri,
                ResourceUri = transportSettingsObject.ResourceUri
            };

            NodeManager.LinkModelToNode(connectionTransportNode.NodeId, connectionTransportModel);
        }


        /// <summary>
        /// Adds SetError (one scalar String input named ErrorDescription), ResetError (no
        /// arguments) and a read-only String variable named ErrorMessage under the status node. If
        /// the status node is not found in memory, it returns before creating any of them.
        /// </summary>
        private void CreateSetAndResetErrorMethods(NodeId pubSubStatusNodeId)
        {
            // create the Set Error method 

            var pubSubStatusNode = NodeManager.FindInMemoryNode(pubSubStatusNodeId);

            if (pubSubStatusNode == null)
            {
                return;
            }

            // Browse names for all three children are in the node manager's default namespace
            // index.
            var qName =
                new QualifiedName((string)"SetError",
                    NodeManager.DefaultNamespaceIndex);

            // With auto generation enabled, the node manager picks the id. Otherwise the id is the
            // status identifier plus a dot plus the browse name; for example, a status identifier
            // "Conn1.Status" gives "Conn1.Status.SetError" in the default namespace.
            var createSettings = new CreateMethodSettings()
            {
                BrowseName =
                    qName,
                DisplayName =
                    new LocalizedText("", "SetError"),
                ParentAsOwner = true,
                ParentNodeId = pubSubStatusNodeId,
                // NodeId of PubSubStatus
                // Definition of method output and input arguments
                InputArguments = new List<Argument>
                {
                    new Argument()
                    {
                        Name = "ErrorDescription", DataType = DataTypeIds.String,
                        ValueRank = ValueRanks.Scalar
                    },
                },
                OutputArguments = new List<Argument>(),
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                RequestedNodeId =
                    NodeManager.NodeIdAutoGenerationEnabled
                        ? null
                        : new NodeId(pubSubStatusNodeId.Identifier + "." + qName.Name,
                            NodeManager.DefaultNamespaceIndex),
                Executable = true // the method is executable
            };


            // ParentAsOwner and ParentNodeId tie the method to the status node, and the
            // HasComponent reference from status to method is still added explicitly below.
            var setErrorMethodNode = NodeManager.CreateMethod(NodeManager.Server.DefaultRequestContext, createSettings);

            // make method visible but not executable for the anonymous user
            pubSubStatusNode.Permissions = new TelbeliaNodeAccessInfo();


            // ResetError receives the same NodeAccessInfo arguments below, while the status node
            // itself is given a TelbeliaNodeAccessInfo.
            setErrorMethodNode.Permissions = new NodeAccessInfo(PermissionType.Write |
                                                                PermissionType.Read |
                                                                PermissionType.Call |
                                                                PermissionType.SetAttribute,
                PermissionType.Read | PermissionType.SetAttribute | PermissionType.Call,
                PermissionType.None,
                100,
                101);

            // manually add the reference from status to "set-error" method
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, pubSubStatusNodeId,
                ReferenceTypeIds.HasComponent, false,
                new ExpandedNodeId(setErrorMethodNode.NodeId.IdType, setErrorMethodNode.NodeId.Identifier,
                    setErrorMethodNode.NodeId.NamespaceIndex), true);

            // create resetErrorMethod 

            qName =
                new QualifiedName((string)"ResetError",
                    NodeManager.DefaultNamespaceIndex);

            // Reuses createSettings and qName for ResetError; only the names and the empty input
            // list differ from SetError, so the derived id ends in ".ResetError".
            createSettings = new CreateMethodSettings()
            {
                BrowseName =
                    qName,
                DisplayName =
                    new LocalizedText("", "ResetError"),
                ParentAsOwner = true,
                ParentNodeId = pubSubStatusNodeId,
                // NodeId of PubSubStatus
                // Definition of method output and input arguments
                InputArguments = new List<Argument>(),
                OutputArguments = new List<Argument>(),
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                RequestedNodeId =
                    NodeManager.NodeIdAutoGenerationEnabled
                        ? null
                        : new NodeId(pubSubStatusNodeId.Identifier + "." + qName.Name,
                            NodeManager.DefaultNamespaceIndex),
                Executable = true // the method is executable
            };

            var resetErrorMethodNode =
                NodeManager.CreateMethod(NodeManager.Server.DefaultRequestContext, createSettings);

            // make method visible but not executable for the anonymous user
            resetErrorMethodNode.Permissions = new NodeAccessInfo(PermissionType.Write |
                                                                  PermissionType.Read |
                                                                  PermissionType.Call |
                                                                  PermissionType.SetAttribute,
                PermissionType.Read | PermissionType.SetAttribute | PermissionType.Call,
                PermissionType.None,
                100,
                101);

            // manually add the reference from status to "reset-error" method
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, pubSubStatusNodeId,
                ReferenceTypeIds.HasComponent, false,
                new ExpandedNodeId(resetErrorMethodNode.NodeId.IdType, resetErrorMethodNode.NodeId.Identifier,
                    resetErrorMethodNode.NodeId.NamespaceIndex), true);

            // create ErrorMessage Variable 

            qName = new QualifiedName("ErrorMessage", NodeManager.DefaultNamespaceIndex);
            // ErrorMessage is a scalar String with an empty initial value. AccessLevel is
            // CurrentRead only, so clients cannot write its value. Its id follows the same
            // identifier, dot and name rule as the methods.
            var variableSettings = new CreateVariableSettings();
            variableSettings.ParentNodeId = pubSubStatusNodeId;
            variableSettings.RequestedNodeId = NodeManager.NodeIdAutoGenerationEnabled
                ? null
                : new NodeId(pubSubStatusNodeId.Identifier + "." + qName.Name, NodeManager.DefaultNamespaceIndex);
            variableSettings.ParentAsOwner = true;
            variableSettings.BrowseName = qName;
            variableSettings.DisplayName = new LocalizedText("", qName.Name);
            variableSettings.Description = new LocalizedText("", "");
            variableSettings.TypeDefinitionId = VariableTypeIds.BaseDataVariableType;
            variableSettings.DataType = DataTypeIds.String;
            variableSettings.ValueRank = ValueRanks.Scalar;
            variableSettings.Value = new Variant("");
            variableSettings.MinimumSamplingInterval = 0;
            variableSettings.ReferenceTypeId = ReferenceTypeIds.HasComponent;
            variableSettings.AccessLevel = AccessLevels.CurrentRead;

            var errorVariable = NodeManager.CreateVariable(NodeManager.Server.DefaultRequestContext, variableSettings);
        }
    }
}
