/*
 * Models a published historical events data set: it mirrors the events model but adds DaysToPast
 * to its data set source. One constructor serves generic configurations, where EventNotifier is
 * resolved lazily on the first GetValue from GenericDataSet and NodeManager. The other constructor
 * copies EventNotifier, Filter and DaysToPast from a PublishedHistoricalEventsDataType and leaves
 * lazy resolution off. ModifyFieldSelection checks the caller's configuration version and array
 * lengths, then replaces the selected fields, issues a new version, rebuilds the metadata and
 * starts the save timer. Lazy resolution looks up the event source by name among the object
 * components of a LogBook node under the diagnosis object.
 */
namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet
{
    using Framework.Components.PubSubConfiguration.PublisherConfiguration;
    using Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
    using Framework.Implementation;

    using TorteRen.Core.Trace;
    using TorteRen.Framework;
    using Landalia.OpcUaModel;
    using Landalia.UaLandaliaManagement;

    using System;
    using System.Linq;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    public class LandaliaPublishedHistoricalEventsModel : PublishedHistoricalEventsModel, IPublishedEventsMethods, ILandaliaPublishedDataSetModel
    {
        private readonly bool isGenericConfig;
        private readonly IPubSubSaveTimer saveTimer;
        private bool isInitialized;

        public LandaliaPublishedHistoricalEventsModel(
            string name,
            bool isGenericConfig,
            string configFileName,
            IPubSubSaveTimer saveTimer)
        {
            this.Name = name;
            this.ConfigFileName = configFileName;
            this.isInitialized = false;
            this.isGenericConfig = isGenericConfig;
            this.saveTimer = saveTimer;
        }

        /// <summary>
        /// isGenericConfig stays false here, so GetValue never runs Init and EventNotifier keeps
        /// the copied value; SelectedFields is not taken from the data type.
        /// </summary>
        public LandaliaPublishedHistoricalEventsModel(string dataSetName, PublishedHistoricalEventsDataType historicalEventsDataType, string configFileName, IPubSubSaveTimer saveTimer)
        {
            this.saveTimer = saveTimer;
            this.ConfigFileName = configFileName;
            this.Name = dataSetName;
            this.EventNotifier = historicalEventsDataType.EventNotifier;
            Filter = historicalEventsDataType.Filter;
            DaysToPast = historicalEventsDataType.DaysToPast;
        }


        public string ConfigFileName { get; set; }

        public string Name { get; }

        /// <summary>
        /// DaysToPast travels with the other settings, encoded under the management model's binary
        /// encoding id for PublishedHistoricalEventsDataType.
        /// </summary>
        public ExtensionObject GetDataSetSource()
        {
            var eventsDataType = new PublishedHistoricalEventsDataType
            {
                EventNotifier = PubSubEventNotifier,
                Filter = Filter,
                SelectedFields = SelectedFields,
                DaysToPast = DaysToPast
            };
            return new ExtensionObject(
                Landalia.UaLandaliaManagement.ObjectIds.PublishedHistoricalEventsDataType_Encoding_DefaultBinary, eventsDataType);
        }

        public StatusCode ModifyFieldSelection(RequestContext context, PublishedEventsModel model, ConfigurationVersionDataType configurationVersion, string[] fieldNameAliases, bool[] promotedFields, SimpleAttributeOperand[] selectedFields, out ConfigurationVersionDataType newConfigurationVersion)
        {
            // The version check comes first and the length check second; either failure returns
            // with newConfigurationVersion set to null and the model unchanged.
            if (!ConfigurationVersion.IsEqual(configurationVersion))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "ConfigurationVersion does not match current ConfigurationVersion");
                newConfigurationVersion = null;
                return StatusCodes.BadConfigurationError;
            }

            // For example, 3 aliases, 3 promoted flags and 2 selected fields give
            // BadInvalidArgument.
            if (promotedFields.Length != fieldNameAliases.Length || selectedFields.Length != promotedFields.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "Length of FieldNameAliases, promotedFields and selectedFields shall be equal.");
                newConfigurationVersion = null;
                return StatusCodes.BadInvalidArgument;
            }

            // A new version object is issued only once both checks have passed.
            ConfigurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
            var fieldMetaDataCollection = new FieldMetaDataCollection();
            for (var i = 0; i < fieldNameAliases.Length; i++)
            {
                // Each browse path is resolved from the field's type definition to read the
                // variable's data type, array dimensions and value rank for the metadata.
                var variableNode = context.Server.FindChildNode<VariableNode>(
                    selectedFields[i].TypeDefinitionId,
                    ReferenceTypeIds.HierarchicalReferences,
                    false,
                    selectedFields[i].BrowsePath.ToArray());

                // Unresolved fields are left out of the metadata only: with four selected fields
                // and two unresolved, Fields holds two entries while SelectedFields holds four.
                if (variableNode != null)
                {
                    fieldMetaDataCollection.Add(new LandaliaFieldMetaData
                    {
                        Name = fieldNameAliases[i],
                        DataSetFieldId = Guid.NewGuid(),
                        FieldFlags = promotedFields[i]
                            ? DataSetFieldFlags.PromotedField
                            : DataSetFieldFlags.None,
                        DataType = variableNode.DataType,
                        ArrayDimensions = variableNode.ArrayDimensions,
                        ValueRank = variableNode.ValueRank,
                    });
                }
            }

            // ToArray copies the caller's array, so later changes to that array do not reach this
            // model.
            SelectedFields = selectedFields.ToArray();
            // The metadata records the newly issued version.
            DataSetMetaData = new DataSetMetaDataType
            {
                ConfigurationVersion = ConfigurationVersion,
                Name = Name,
                Namespaces = context.Server.NamespaceUris.ToArray(),
                Fields = fieldMetaDataCollection,
            };

            newConfigurationVersion = ConfigurationVersion;
            // Persisting is deferred to the save timer; the new selection and metadata are already
            // in effect.
            this.saveTimer.StartSaveTimer();
            return StatusCodes.Good;
        }

        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/")]
        public NodeId EventNotifier { get; set; }

        public PubSubDataSet GenericDataSet { get; set; }

        public IFrameworkNodeManager NodeManager { get; set; }

        DataSetMetaDataType ILandaliaPublishedDataSetModel.DataSetMetaData => this.DataSetMetaData;

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // isInitialized is set after Init returns, whatever happened inside it, so Init runs
            // at most once, even when NodeManager was still null or no source was found.
            if (!isInitialized && isGenericConfig)
            {
                Init();
                isInitialized = true;
            }

            return base.GetValue(context, mapping);
        }

        private void Init()
        {
            if (NodeManager == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The node manager is not initialized!");
                return;
            }

            // Any other kind of data set leaves EventNotifier unchanged.
            var dataSet = GenericDataSet as PubSubHistoricalEventsDataSet;
            if (dataSet == null)
                return;

            var reference = FindHistoricalEventSource(dataSet, NodeManager);
            // When no LogBook component matches, reference is null and EventNotifier becomes null.
            EventNotifier = reference?.NodeId.ToNodeId(NodeManager.Server.NamespaceUris);
        }

        /// <summary>
        /// Resolves the LogBook node below DeviceSet_MotionDeviceSystem_Diagnosis, browses its
        /// forward HasComponent references limited to Object nodes, and returns the first whose
        /// name matches EventSourceName, or null.
        /// </summary>
        private static ReferenceDescription FindHistoricalEventSource(PubSubHistoricalEventsDataSet dsConfig, IFrameworkNodeManager nodeManager)
        {
            var nid = nodeManager.FindNodeIdByBrowsePath(
                Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Diagnosis.ToNodeId(nodeManager.Server.NamespaceUris), new[] { "LogBook" }, 7u);
            // ResultMask All asks for every field of each reference description, including the
            // NodeId that Init reads.
            var references = nodeManager.Server.InternalClient.Browse(
                nodeManager.Server.DefaultRequestContext,
                null,
                new BrowseDescription
                {
                    NodeId = nid,
                    BrowseDirection = BrowseDirection.Forward,
                    NodeClassMask = (uint)NodeClass.Object,
                    ResultMask = (uint)BrowseResultMask.All,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent
                });
            // Unlike the events model, the name is neither trimmed nor split on '/', so it must be
            // a single qualified name.
            var qn = QualifiedName.Parse(dsConfig.EventSourceName, dsConfig.Namespaces, nodeManager.Server.NamespaceUris);
            // Only the first of several matching references is used.
            return references.FirstOrDefault(d => qn.IsSame(d));
        }
    }
}
