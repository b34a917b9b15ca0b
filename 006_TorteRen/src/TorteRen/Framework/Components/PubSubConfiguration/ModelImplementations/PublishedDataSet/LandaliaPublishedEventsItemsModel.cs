/*
 * Models a published events data set for the PubSub configuration, on top of PublishedEventsModel.
 * GetDataSetSource packs the current notifier, filter and selected fields into a
 * PublishedEventsDataType extension object. ModifyFieldSelection replaces the field selection,
 * issues a new configuration version, rebuilds the data set metadata and starts the save timer.
 * For a generic configuration, EventNotifier is resolved lazily on the first GetValue call from
 * the GenericDataSet and NodeManager properties, so both must be set before values are read.
 */
namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet
{
    using Framework.Components.PubSubConfiguration.PublisherConfiguration;
    using Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
    using Framework.Implementation;
    using TorteRen.Core.Trace;
    using TorteRen.Framework;
    using Landalia.OpcUaModel;
    using System;
    using System.Linq;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    public class LandaliaPublishedEventsItemsModel : PublishedEventsModel, IPublishedEventsMethods, ILandaliaPublishedDataSetModel
    {
        /// <summary>
        /// When true, GetValue resolves EventNotifier from GenericDataSet before the first read;
        /// when false, Init is never run.
        /// </summary>
        private readonly bool isGenericConfig;
        private readonly IPubSubSaveTimer saveTimer;
        /// <summary>
        /// Set by Init only once NodeManager is available, after which Init is not repeated.
        /// </summary>
        private bool isInitialized;

        public LandaliaPublishedEventsItemsModel(string name, bool isGenericConfig, string configFileName, IPubSubSaveTimer saveTimer)
        {
            this.Name = name;
            this.isInitialized = false;
            this.isGenericConfig = isGenericConfig;
            this.saveTimer = saveTimer;
            this.ConfigFileName = configFileName;
        }

        public string Name { get; }
        public ExtensionObject GetDataSetSource()
        {
            var eventsDataType = new PublishedEventsDataType
            {
                EventNotifier = this.PubSubEventNotifier,
                Filter = this.Filter,
                SelectedFields = this.SelectedFields,
            };

            // The binary encoding id tells a decoder that the body is a PublishedEventsDataType.
            return new ExtensionObject(
                NormeTra.UaBase.ObjectIds.PublishedEventsDataType_Encoding_DefaultBinary, eventsDataType);
        }
        
        public StatusCode ModifyFieldSelection(RequestContext context, PublishedEventsModel model, ConfigurationVersionDataType configurationVersion, string[] fieldNameAliases, bool[] promotedFields, SimpleAttributeOperand[] selectedFields, out ConfigurationVersionDataType newConfigurationVersion)
        {
            // Callers must pass the version they last saw; a mismatch is rejected before the
            // arguments are checked, and neither failure changes any state.
            if (!this.ConfigurationVersion.IsEqual(configurationVersion))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "ConfigurationVersion does not match current ConfigurationVersion");
                newConfigurationVersion = null;
                return StatusCodes.BadConfigurationError;
            }

            // All three arrays must share one length; for example, 2 aliases, 2 promoted flags and
            // 3 selected fields give BadInvalidArgument.
            if (promotedFields.Length != fieldNameAliases.Length || selectedFields.Length != promotedFields.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "Length of FieldNameAliases, promotedFields and selectedFields shall be equal.");
                newConfigurationVersion = null;
                return StatusCodes.BadInvalidArgument;
            }

            // A new version object replaces the old one, which was only needed for the comparison
            // above.
            this.ConfigurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
            var fieldMetaDataCollection = new FieldMetaDataCollection();
            for (var i = 0; i < fieldNameAliases.Length; i++)
            {
                // Each selected field's browse path is resolved from its type definition over
                // hierarchical references, to read the variable's data type, array dimensions and
                // value rank.
                var variableNode = context.Server.FindChildNode<VariableNode>(
                    selectedFields[i].TypeDefinitionId,
                    ReferenceTypeIds.HierarchicalReferences,
                    false,
                    selectedFields[i].BrowsePath.ToArray());

                // A field whose path does not resolve gets no metadata entry but stays in
                // SelectedFields: with three selected fields and one unresolved, Fields holds two
                // entries and SelectedFields three.
                if (variableNode != null)
                {
                    // Every call gives each field a new random DataSetFieldId.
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

            this.SelectedFields = selectedFields.ToArray();
            // The metadata records the new version just issued.
            this.DataSetMetaData = new DataSetMetaDataType
            {
                ConfigurationVersion = this.ConfigurationVersion,
                Name = this.Name,
                Namespaces = context.Server.NamespaceUris.ToArray(),
                Fields = fieldMetaDataCollection,
            };

            newConfigurationVersion = this.ConfigurationVersion;
            // Saving is left to the timer, while the in-memory state is already updated when Good
            // is returned.
            this.saveTimer.StartSaveTimer();

            return StatusCodes.Good;
        }

        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/")]
        public NodeId EventNotifier { get; set; }

        public string ConfigFileName { get; set; }

        public PubSubDataSet GenericDataSet { get; set; }

        public IFrameworkNodeManager NodeManager { get; set; }

        DataSetMetaDataType ILandaliaPublishedDataSetModel.DataSetMetaData => this.DataSetMetaData;

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // The one-time resolution of EventNotifier for generic configurations happens before
            // the base model produces the value.
            if (!isInitialized && isGenericConfig) Init();
            return base.GetValue(context, mapping);
        }

        private void Init()
        {
            // Without a node manager nothing is marked as initialized, so the next GetValue tries
            // again.
            if (NodeManager == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The node manager is not initialized!");
                return;
            }

            // From here on Init is not repeated, even when GenericDataSet turns out not to be an
            // events data set.
            this.isInitialized = true;
            var dataSet = GenericDataSet as PubSubEventsDataSet;
            if (dataSet == null)
                return;
            if (!string.IsNullOrWhiteSpace(dataSet.EventSourceName))
            {
                // EventSourceName is a slash-separated browse path: 'A/B' yields two qualified
                // names, each parsed against the data set's namespaces mapped onto the server's
                // namespace table, then translated starting at DeviceSet_MotionDeviceSystem.
                var bp = new QualifiedNameCollection(dataSet.EventSourceName.Trim().Split('/')
                    .Select(s => QualifiedName.Parse(s, dataSet.Namespaces, NodeManager.Server.NamespaceUris)));
                EventNotifier = NodeManager.Server.TranslateBrowsePathToNodeId(
                    Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem.ToNodeId(NodeManager.Server.NamespaceUris),
                    bp, NodeExtensions.IsSamePredicate());
            }
            else
            {
                // An empty or whitespace source name falls back to the
                // DeviceSet_MotionDeviceSystem_Controllers_KRC object.
                EventNotifier = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(NodeManager.Server.NamespaceUris);
            }
        }
    }
}
