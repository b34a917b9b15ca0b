// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the PubSub configuration models (PublishSubscribe, connections, groups, writers, data sets, status, transport and message settings).
using System.Collections.Generic;
using NormeTra.UaBase;
using KeyValuePair = NormeTra.UaBase.KeyValuePair;

namespace NormeTra.UaServer
{
    /// Base of the PubSub models whose objects have methods: the instance is the method dispatcher of its object.
    public abstract class PubSubMethodModel : BaseObjectModel, IMethodDispatcher
    {
        protected PubSubMethodModel(BaseObjectModel template) : base(template)
        {
        }

        public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
        {
            return DispatchMethod;
        }

        public virtual StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            return StatusCodes.BadMethodInvalid;
        }

        internal static bool Is(MethodHandle methodHandle, uint methodDeclarationId)
        {
            NodeId declarationId = methodHandle?.MethodDeclarationId;
            return declarationId != null && declarationId.NamespaceIndex == 0 && declarationId.IdType == IdType.Numeric && (uint)declarationId.Identifier == methodDeclarationId;
        }

        internal static T Argument<T>(IList<Variant> inputArguments, int index)
        {
            // Missing trailing input arguments become default(T) here, so a handler can receive
            // null or zero without any error; an OPC UA server is expected to answer a Call that
            // has too few input arguments with BadArgumentsMissing.
            return index < inputArguments.Count ? inputArguments[index].GetValue(default(T)) : default(T);
        }

        internal static void SetOutput(List<Variant> outputArguments, int index, object value)
        {
            while (outputArguments.Count <= index)
            {
                outputArguments.Add(Variant.Null);
            }
            outputArguments[index] = new Variant(value);
        }
    }

    [UaTypeDefinition(NodeId = 15906, NamespaceUri = Namespaces.OpcUa)]
    public class PubSubKeyServiceModel : PubSubMethodModel
    {
        public PubSubKeyServiceModel() : this(null)
        {
        }

        public PubSubKeyServiceModel(PubSubKeyServiceModel template) : base(template)
        {
        }

        public IPubSubKeyServiceMethods PubSubKeyServiceMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPubSubKeyServiceMethods methods = PubSubKeyServiceMethods ?? this as IPubSubKeyServiceMethods;
            if (methods == null)
            {
                return StatusCodes.BadNotImplemented;
            }

            if (Is(methodHandle, 15910))
            {
                StatusCode result = methods.GetSecurityGroup(context, this, Argument<string>(inputArguments, 0), out NodeId groupId);
                SetOutput(outputArguments, 0, groupId);
                return result;
            }

            if (Is(methodHandle, 15907))
            {
                StatusCode result = methods.GetSecurityKeys(context, this, Argument<string>(inputArguments, 0), Argument<uint>(inputArguments, 1), Argument<uint>(inputArguments, 2), out string policyUri, out uint firstTokenId, out byte[][] keys, out double timeToNextKey, out double keyLifetime);
                SetOutput(outputArguments, 0, policyUri);
                SetOutput(outputArguments, 1, firstTokenId);
                SetOutput(outputArguments, 2, keys);
                SetOutput(outputArguments, 3, timeToNextKey);
                SetOutput(outputArguments, 4, keyLifetime);
                return result;
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 14416, NamespaceUri = Namespaces.OpcUa)]
    public class PublishSubscribeModel : PubSubKeyServiceModel
    {
        public PublishSubscribeModel() : this(null)
        {
        }

        public PublishSubscribeModel(PublishSubscribeModel template) : base(template)
        {
            if (template != null)
            {
                SupportedTransportProfiles = (string[])template.SupportedTransportProfiles?.Clone();
            }
        }

        public IPublishSubscribeMethods PublishSubscribeMethods { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string[] SupportedTransportProfiles { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPublishSubscribeMethods methods = PublishSubscribeMethods ?? this as IPublishSubscribeMethods;
            if (methods != null)
            {
                if (Is(methodHandle, 16598))
                {
                    StatusCode result = methods.AddConnection(context, this, Argument<PubSubConnectionDataType>(inputArguments, 0), out NodeId connectionId);
                    SetOutput(outputArguments, 0, connectionId);
                    return result;
                }

                if (Is(methodHandle, 14432))
                {
                    return methods.RemoveConnection(context, this, Argument<NodeId>(inputArguments, 0));
                }

                if (Is(methodHandle, 17296))
                {
                    return methods.SetSecurityKeys(context, this, Argument<string>(inputArguments, 0), Argument<string>(inputArguments, 1), Argument<uint>(inputArguments, 2), Argument<byte[]>(inputArguments, 3), Argument<byte[][]>(inputArguments, 4), Argument<double>(inputArguments, 5), Argument<double>(inputArguments, 6));
                }
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 14643, NamespaceUri = Namespaces.OpcUa)]
    public class PubSubStatusModel : PubSubMethodModel
    {
        public PubSubStatusModel() : this(null)
        {
        }

        public PubSubStatusModel(PubSubStatusModel template) : base(template)
        {
            if (template != null)
            {
                State = template.State;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public PubSubState State { get; set; }

        public IPubSubStatusMethods PubSubStatusMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPubSubStatusMethods methods = PubSubStatusMethods ?? this as IPubSubStatusMethods;
            if (methods != null && Is(methodHandle, 14645))
            {
                return methods.Enable(context, this);
            }

            if (methods != null && Is(methodHandle, 14646))
            {
                return methods.Disable(context, this);
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 21145, NamespaceUri = Namespaces.OpcUa)]
    public class NetworkAddressModel : BaseObjectModel
    {
        public NetworkAddressModel() : this(null)
        {
        }

        public NetworkAddressModel(NetworkAddressModel template) : base(template)
        {
            NetworkInterface = new SelectionListModel<string>(template?.NetworkInterface);
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public SelectionListModel<string> NetworkInterface { get; set; }
    }

    [UaTypeDefinition(NodeId = 21147, NamespaceUri = Namespaces.OpcUa)]
    public class NetworkAddressUrlModel : NetworkAddressModel
    {
        public NetworkAddressUrlModel() : this(null)
        {
        }

        public NetworkAddressUrlModel(NetworkAddressUrlModel template) : base(template)
        {
            if (template != null)
            {
                Url = template.Url;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string Url { get; set; }
    }

    [UaTypeDefinition(NodeId = 14209, NamespaceUri = Namespaces.OpcUa)]
    public class PubSubConnectionModel : PubSubMethodModel
    {
        public PubSubConnectionModel() : this(null)
        {
        }

        public PubSubConnectionModel(PubSubConnectionModel template) : base(template)
        {
            TransportProfileUri = new SelectionListModel<string>(template?.TransportProfileUri);
            if (template != null)
            {
                PublisherId = template.PublisherId;
                ConnectionProperties = template.ConnectionProperties;
                Address = template.Address;
                Status = template.Status;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public object PublisherId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public SelectionListModel<string> TransportProfileUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public KeyValuePairCollection ConnectionProperties { get; set; }

        public NetworkAddressUrlModel Address { get; set; }
        public PubSubStatusModel Status { get; set; }
        public IPubSubConnectionMethods PubSubConnectionMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPubSubConnectionMethods methods = PubSubConnectionMethods ?? this as IPubSubConnectionMethods;
            if (methods != null)
            {
                if (Is(methodHandle, 17427))
                {
                    StatusCode result = methods.AddWriterGroup(context, this, Argument<WriterGroupDataType>(inputArguments, 0), out NodeId groupId);
                    SetOutput(outputArguments, 0, groupId);
                    return result;
                }

                if (Is(methodHandle, 17465))
                {
                    StatusCode result = methods.AddReaderGroup(context, this, Argument<ReaderGroupDataType>(inputArguments, 0), out NodeId groupId);
                    SetOutput(outputArguments, 0, groupId);
                    return result;
                }

                if (Is(methodHandle, 14225))
                {
                    return methods.RemoveGroup(context, this, Argument<NodeId>(inputArguments, 0));
                }
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 17725, NamespaceUri = Namespaces.OpcUa)]
    public class WriterGroupModel : PubSubMethodModel
    {
        public WriterGroupModel() : this(null)
        {
        }

        public WriterGroupModel(WriterGroupModel template) : base(template)
        {
            if (template != null)
            {
                SecurityMode = template.SecurityMode;
                SecurityGroupId = template.SecurityGroupId;
                SecurityKeyServices = template.SecurityKeyServices;
                MaxNetworkMessageSize = template.MaxNetworkMessageSize;
                GroupProperties = template.GroupProperties;
                WriterGroupId = template.WriterGroupId;
                PublishingInterval = template.PublishingInterval;
                KeepAliveTime = template.KeepAliveTime;
                Priority = template.Priority;
                LocaleIds = template.LocaleIds;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public MessageSecurityMode SecurityMode { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string SecurityGroupId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public EndpointDescription[] SecurityKeyServices { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint MaxNetworkMessageSize { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public KeyValuePair[] GroupProperties { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ushort WriterGroupId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double PublishingInterval { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double KeepAliveTime { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public byte Priority { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string[] LocaleIds { get; set; }

        public IWriterGroupMethods WriterGroupMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IWriterGroupMethods methods = WriterGroupMethods ?? this as IWriterGroupMethods;
            if (methods != null)
            {
                if (Is(methodHandle, 17969))
                {
                    StatusCode result = methods.AddDataSetWriter(context, this, Argument<DataSetWriterDataType>(inputArguments, 0), out NodeId writerId);
                    SetOutput(outputArguments, 0, writerId);
                    return result;
                }

                if (Is(methodHandle, 17992))
                {
                    return methods.RemoveDataSetWriter(context, this, Argument<NodeId>(inputArguments, 0));
                }
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 15298, NamespaceUri = Namespaces.OpcUa)]
    public class DataSetWriterModel : BaseObjectModel
    {
        public DataSetWriterModel() : this(null)
        {
        }

        public DataSetWriterModel(DataSetWriterModel template) : base(template)
        {
            if (template != null)
            {
                DataSetWriterId = template.DataSetWriterId;
                DataSetFieldContentMask = template.DataSetFieldContentMask;
                KeyFrameCount = template.KeyFrameCount;
                DataSetWriterProperties = template.DataSetWriterProperties;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ushort DataSetWriterId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint DataSetFieldContentMask { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint? KeyFrameCount { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public KeyValuePair[] DataSetWriterProperties { get; set; }
    }

    [UaTypeDefinition(NodeId = 14477, NamespaceUri = Namespaces.OpcUa)]
    public class DataSetFolderModel : PubSubMethodModel
    {
        public DataSetFolderModel() : this(null)
        {
        }

        public DataSetFolderModel(DataSetFolderModel template) : base(template)
        {
        }

        public IDataSetFolderMethods DataSetFolderMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IDataSetFolderMethods methods = DataSetFolderMethods ?? this as IDataSetFolderMethods;
            if (methods == null)
            {
                return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
            }

            StatusCode result;
            if (Is(methodHandle, 14493))
            {
                result = methods.AddPublishedDataItems(context, this, Argument<string>(inputArguments, 0), Argument<string[]>(inputArguments, 1), Argument<ushort[]>(inputArguments, 2), Argument<PublishedVariableDataType[]>(inputArguments, 3), out NodeId dataSetNodeId, out ConfigurationVersionDataType version, out StatusCode[] addResults);
                SetOutput(outputArguments, 0, dataSetNodeId);
                SetOutput(outputArguments, 1, version);
                SetOutput(outputArguments, 2, addResults);
                return result;
            }

            if (Is(methodHandle, 14496))
            {
                result = methods.AddPublishedEvents(context, this, Argument<string>(inputArguments, 0), Argument<NodeId>(inputArguments, 1), Argument<string[]>(inputArguments, 2), Argument<ushort[]>(inputArguments, 3), Argument<SimpleAttributeOperand[]>(inputArguments, 4), Argument<ContentFilter>(inputArguments, 5), out ConfigurationVersionDataType version, out NodeId dataSetNodeId);
                SetOutput(outputArguments, 0, dataSetNodeId);
                SetOutput(outputArguments, 1, version);
                return result;
            }

            if (Is(methodHandle, 16935))
            {
                result = methods.AddPublishedDataItemsTemplate(context, this, Argument<string>(inputArguments, 0), Argument<DataSetMetaDataType>(inputArguments, 1), Argument<PublishedVariableDataType[]>(inputArguments, 2), out NodeId dataSetNodeId, out StatusCode[] addResults);
                SetOutput(outputArguments, 0, dataSetNodeId);
                SetOutput(outputArguments, 1, addResults);
                return result;
            }

            if (Is(methodHandle, 16960))
            {
                result = methods.AddPublishedEventsTemplate(context, this, Argument<string>(inputArguments, 0), Argument<DataSetMetaDataType>(inputArguments, 1), Argument<NodeId>(inputArguments, 2), Argument<SimpleAttributeOperand[]>(inputArguments, 3), Argument<ContentFilter>(inputArguments, 4), out NodeId dataSetNodeId);
                SetOutput(outputArguments, 0, dataSetNodeId);
                return result;
            }

            if (Is(methodHandle, 14499))
            {
                return methods.RemovePublishedDataSet(context, this, Argument<NodeId>(inputArguments, 0));
            }

            if (Is(methodHandle, 16994))
            {
                result = methods.AddDataSetFolder(context, this, Argument<string>(inputArguments, 0), out NodeId folderId);
                SetOutput(outputArguments, 0, folderId);
                return result;
            }

            if (Is(methodHandle, 16997))
            {
                return methods.RemoveDataSetFolder(context, this, Argument<NodeId>(inputArguments, 0));
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 14509, NamespaceUri = Namespaces.OpcUa)]
    public class PublishedDataSetModel : PubSubMethodModel
    {
        public PublishedDataSetModel() : this(null)
        {
        }

        public PublishedDataSetModel(PublishedDataSetModel template) : base(template)
        {
            if (template != null)
            {
                ConfigurationVersion = (ConfigurationVersionDataType)template.ConfigurationVersion?.Clone();
                DataSetMetaData = (DataSetMetaDataType)template.DataSetMetaData?.Clone();
                DataSetClassId = template.DataSetClassId;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ConfigurationVersionDataType ConfigurationVersion { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public DataSetMetaDataType DataSetMetaData { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public System.Guid DataSetClassId { get; set; }
    }

    [UaTypeDefinition(NodeId = 14534, NamespaceUri = Namespaces.OpcUa)]
    public class PublishedDataItemsModel : PublishedDataSetModel
    {
        public PublishedDataItemsModel() : this(null)
        {
        }

        public PublishedDataItemsModel(PublishedDataItemsModel template) : base(template)
        {
            if (template != null)
            {
                PublishedData = (PublishedVariableDataType[])template.PublishedData?.Clone();
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public PublishedVariableDataType[] PublishedData { get; set; }

        public IPublishedDataItemsMethods PublishedDataItemsMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPublishedDataItemsMethods methods = PublishedDataItemsMethods ?? this as IPublishedDataItemsMethods;
            if (methods != null)
            {
                if (Is(methodHandle, 14555))
                {
                    StatusCode result = methods.AddVariables(context, this, Argument<ConfigurationVersionDataType>(inputArguments, 0), Argument<string[]>(inputArguments, 1), Argument<bool[]>(inputArguments, 2), Argument<PublishedVariableDataType[]>(inputArguments, 3), out ConfigurationVersionDataType version, out StatusCode[] addResults);
                    SetOutput(outputArguments, 0, version);
                    SetOutput(outputArguments, 1, addResults);
                    return result;
                }

                if (Is(methodHandle, 14558))
                {
                    StatusCode result = methods.RemoveVariables(context, this, Argument<ConfigurationVersionDataType>(inputArguments, 0), Argument<uint[]>(inputArguments, 1), out ConfigurationVersionDataType version, out StatusCode[] removeResults);
                    SetOutput(outputArguments, 0, version);
                    SetOutput(outputArguments, 1, removeResults);
                    return result;
                }
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 14572, NamespaceUri = Namespaces.OpcUa)]
    public class PublishedEventsModel : PublishedDataSetModel
    {
        public PublishedEventsModel() : this(null)
        {
        }

        public PublishedEventsModel(PublishedEventsModel template) : base(template)
        {
            if (template != null)
            {
                PubSubEventNotifier = template.PubSubEventNotifier;
                SelectedFields = (SimpleAttributeOperand[])template.SelectedFields?.Clone();
                Filter = template.Filter;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public NodeId PubSubEventNotifier { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public SimpleAttributeOperand[] SelectedFields { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ContentFilter Filter { get; set; }

        public IPublishedEventsMethods PublishedEventsMethods { get; set; }

        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            IPublishedEventsMethods methods = PublishedEventsMethods ?? this as IPublishedEventsMethods;
            if (methods != null && Is(methodHandle, 15052))
            {
                StatusCode result = methods.ModifyFieldSelection(context, this, Argument<ConfigurationVersionDataType>(inputArguments, 0), Argument<string[]>(inputArguments, 1), Argument<bool[]>(inputArguments, 2), Argument<SimpleAttributeOperand[]>(inputArguments, 3), out ConfigurationVersionDataType version);
                SetOutput(outputArguments, 0, version);
                return result;
            }

            return base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
        }
    }

    [UaTypeDefinition(NodeId = 15155, NamespaceUri = Namespaces.OpcUa)]
    public class BrokerConnectionTransportModel : BaseObjectModel
    {
        public BrokerConnectionTransportModel() : this(null)
        {
        }

        public BrokerConnectionTransportModel(BrokerConnectionTransportModel template) : base(template)
        {
            if (template != null)
            {
                ResourceUri = template.ResourceUri;
                AuthenticationProfileUri = template.AuthenticationProfileUri;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string ResourceUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string AuthenticationProfileUri { get; set; }
    }

    [UaTypeDefinition(NodeId = 21136, NamespaceUri = Namespaces.OpcUa)]
    public class BrokerWriterGroupTransportModel : BaseObjectModel
    {
        public BrokerWriterGroupTransportModel() : this(null)
        {
        }

        public BrokerWriterGroupTransportModel(BrokerWriterGroupTransportModel template) : base(template)
        {
            if (template != null)
            {
                QueueName = template.QueueName;
                ResourceUri = template.ResourceUri;
                AuthenticationProfileUri = template.AuthenticationProfileUri;
                RequestedDeliveryGuarantee = template.RequestedDeliveryGuarantee;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string QueueName { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string ResourceUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string AuthenticationProfileUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }
    }

    [UaTypeDefinition(NodeId = 21138, NamespaceUri = Namespaces.OpcUa)]
    public class BrokerDataSetWriterTransportModel : BaseObjectModel
    {
        public BrokerDataSetWriterTransportModel() : this(null)
        {
        }

        public BrokerDataSetWriterTransportModel(BrokerDataSetWriterTransportModel template) : base(template)
        {
            if (template != null)
            {
                QueueName = template.QueueName;
                ResourceUri = template.ResourceUri;
                AuthenticationProfileUri = template.AuthenticationProfileUri;
                RequestedDeliveryGuarantee = template.RequestedDeliveryGuarantee;
                MetaDataQueueName = template.MetaDataQueueName;
                MetaDataUpdateTime = template.MetaDataUpdateTime;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string QueueName { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string ResourceUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string AuthenticationProfileUri { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string MetaDataQueueName { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double MetaDataUpdateTime { get; set; }
    }

    [UaTypeDefinition(NodeId = 21126, NamespaceUri = Namespaces.OpcUa)]
    public class JsonWriterGroupMessageModel : BaseObjectModel
    {
        public JsonWriterGroupMessageModel() : this(null)
        {
        }

        public JsonWriterGroupMessageModel(JsonWriterGroupMessageModel template) : base(template)
        {
            if (template != null)
            {
                NetworkMessageContentMask = template.NetworkMessageContentMask;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint NetworkMessageContentMask { get; set; }
    }

    [UaTypeDefinition(NodeId = 21128, NamespaceUri = Namespaces.OpcUa)]
    public class JsonDataSetWriterMessageModel : BaseObjectModel
    {
        public JsonDataSetWriterMessageModel() : this(null)
        {
        }

        public JsonDataSetWriterMessageModel(JsonDataSetWriterMessageModel template) : base(template)
        {
            if (template != null)
            {
                DataSetMessageContentMask = template.DataSetMessageContentMask;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint DataSetMessageContentMask { get; set; }
    }
}
