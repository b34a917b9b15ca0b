/*
 * Builds the OPC UA PubSub PublishedDataSetDataType list for a publisher from its parsed data-set
 * configuration. GetPublishedDataSets walks the configured sets, hands each one to a builder
 * chosen by its runtime type, and gives every result a configuration version. The event builders
 * fill a PublishedEventsDataType's select clauses and the data set's metadata fields side by side,
 * through AddSelectedField, CreateSelectedField and AddNotificationSelectedFields, so that clause
 * i and field i describe the same value. The file builders attach a fixed eight-field layout.
 * Robotics namespace indexes are looked up in the caller's NamespaceTable on every call, so each
 * result depends on the table that is passed in.
 */
using System;
using System.Linq;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using Landalia.OpcUaModel;
using Landalia.UaLandaliaManagement;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using DataTypeIds = NormeTra.UaBase.DataTypeIds;
using ObjectTypeIds = NormeTra.UaBase.ObjectTypeIds;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;
using RoboticsObjectTypeIds = Landalia.UaLandaliaRobotics.ObjectTypeIds;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    /// <summary>
    /// Stateless static factory. Every builder creates fresh objects per call, so concurrent calls
    /// share nothing except the constant URI.
    /// </summary>
    public static class PublishedDataSetFactory
    {
        /// <summary>
        /// The robotics model is identified by its namespace URI rather than by a fixed index. Each
        /// qualified name and node id below resolves the index from the given NamespaceTable, so it
        /// matches that table's ordering.
        /// </summary>
        private const string RoboticsNamespaceUri = "http://landalia.com/UA/Robotics/";

        /// <summary>
        /// Returns one entry per recognised data set, in configuration order. An empty DataSets
        /// list gives an empty collection. A set whose type matches no case is skipped without any
        /// error, so the result can be shorter than the input.
        /// </summary>
        public static PublishedDataSetDataTypeCollection GetPublishedDataSets(PubSubGenericDataSetConfiguration dsConfig, NamespaceTable namespaceUris)
        {
            var publishedDataSetDataTypeCollection = new PublishedDataSetDataTypeCollection();
            foreach (var pubSubDataSet in dsConfig.DataSets)
            {
                PublishedDataSetDataType publishedDataSetDataType;
                // The historical case comes before the events case, and the triggered case before
                // the files case. If a set matches both cases of a pair, it goes to the builder
                // listed first.
                switch (pubSubDataSet)
                {
                    // Data-items sets get only a name and a PublishedDataItemsType source wrapped
                    // with its type id. No fields are added here, so their metadata stays as the
                    // new PublishedDataSetDataType created it.
                    case PubSubDataItemsDataSet dataItemsDataSet:
                        publishedDataSetDataType = new PublishedDataSetDataType
                        {
                            Name = dataItemsDataSet.Name,
                            DataSetSource = new ExtensionObject((ExpandedNodeId)ObjectTypeIds.PublishedDataItemsType, new PublishedDataItemsDataType())
                        };
                        break;
                    case PubSubHistoricalEventsDataSet historicalEventsDataSet:
                        publishedDataSetDataType = GetPublishedHistoricalEventsDataType(historicalEventsDataSet, namespaceUris);
                        break;
                    case PubSubEventsDataSet eventsDataSet:
                        publishedDataSetDataType = GetPublishedEventsDataType(eventsDataSet, namespaceUris);
                        break;
                    case PubSubTriggeredFilesDataSet fileDataSet:
                        publishedDataSetDataType = GetPublishedTriggeredFilesDataType(fileDataSet);
                        break;
                    case PubSubFilesDataSet fileDataSet:
                        publishedDataSetDataType = GetPublishedFilesDataType(fileDataSet);
                        break;
                    // Continue, not break: an unknown set never reaches the metadata step below
                    // and is never added.
                    default:
                        continue;
                }
                // This reads the metadata of whichever builder ran. For the data-items case it is
                // the metadata the constructor provides, because that case assigns none.
                var dsMetaData = publishedDataSetDataType.DataSetMetaData;
                // The event and file builders already stamp their version. This fills one in only
                // where ConfigurationVersion is still null, so a version set by a builder is never
                // overwritten.
                if (dsMetaData.ConfigurationVersion == null)
                {
                    dsMetaData.ConfigurationVersion = new ConfigurationVersionDataType().SetConfigurationVersion();
                }
                
                publishedDataSetDataTypeCollection.Add(publishedDataSetDataType);
            }
            return publishedDataSetDataTypeCollection;
        }

        /// <summary>
        /// Appends the notification select clauses to dsSource and the matching metadata fields to
        /// dsMetaData in strict pairs. A clause and its field therefore share an index in the two
        /// lists, and reordering only one side would mislabel published values. Four pairs always
        /// come from NotificationType. With withConditionType true, eight more pairs follow from
        /// NotificationConditionType and ConditionType, giving twelve in all.
        /// </summary>
        private static void AddNotificationSelectedFields(PublishedEventsDataType dsSource, DataSetMetaDataType dsMetaData, bool withConditionType, NamespaceTable namespaceTable)
        {
            // Both lists are appended to, never cleared, so anything the caller added earlier
            // keeps its lower positions.
            var selectedFields = dsSource.SelectedFields;

            // The Value of the robotics-namespace NotificationId child is selected, but the paired
            // field is published as MessageId. The metadata name does not have to match the browse
            // name.
            selectedFields.Add(new SimpleAttributeOperand
            {
                AttributeId = Attributes.Value,
                BrowsePath = new QualifiedNameCollection { new QualifiedName("NotificationId", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                TypeDefinitionId = RoboticsObjectTypeIds.NotificationType.ToNodeId(namespaceTable)
            });
        
            var landaliaFields = dsMetaData.Fields;
            landaliaFields.Add(new LandaliaFieldMetaData { Name = "MessageId", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });

            // The NotificationCategory browse name is published under the shorter field name
            // Category.
            selectedFields.Add(new SimpleAttributeOperand
            {
                AttributeId = Attributes.Value,
                BrowsePath = new QualifiedNameCollection { new QualifiedName("NotificationCategory", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                TypeDefinitionId = RoboticsObjectTypeIds.NotificationType.ToNodeId(namespaceTable)
            });

            landaliaFields.Add(new LandaliaFieldMetaData { Name = "Category", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            selectedFields.Add(new SimpleAttributeOperand
            {
                AttributeId = Attributes.Value,
                BrowsePath = new QualifiedNameCollection { new QualifiedName("Parameter", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                TypeDefinitionId = RoboticsObjectTypeIds.NotificationType.ToNodeId(namespaceTable)
            });

            // Parameter and TranslationKey are declared as one-dimensional string arrays, not
            // scalar strings like the first two fields.
            landaliaFields.Add(new LandaliaFieldMetaData { Name = "Parameter", DataType = DataTypeIds.String, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });
            selectedFields.Add(new SimpleAttributeOperand
            {
                AttributeId = Attributes.Value,
                BrowsePath = new QualifiedNameCollection { new QualifiedName("TranslationKey", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                TypeDefinitionId = RoboticsObjectTypeIds.NotificationType.ToNodeId(namespaceTable)
            });

            landaliaFields.Add(new LandaliaFieldMetaData { Name = "TranslationKey", DataType = DataTypeIds.String, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });

            // The condition block repeats the TranslationKey, Parameter, Category and MessageId
            // field names with NotificationConditionType as the type definition. Entries with the
            // same name are told apart only by position.
            if (withConditionType)
            {
                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("TranslationKey", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });
                landaliaFields.Add(new LandaliaFieldMetaData { Name = "TranslationKey", DataType = DataTypeIds.String, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });

                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("Parameter", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });
                landaliaFields.Add(new LandaliaFieldMetaData { Name = "Parameter", DataType = DataTypeIds.String, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });

                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("NotificationCategory", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "Category", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });

                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("StopReaction", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "StopReaction", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });

                // The NodeId attribute with an empty browse path selects the condition node itself
                // rather than a child property. It is published as Handle with the NodeId data
                // type.
                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.NodeId,
                    BrowsePath = new QualifiedNameCollection(),
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "Handle", DataType = DataTypeIds.NodeId, FieldFlags = DataSetFieldFlags.None });

                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("NotificationId", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "MessageId", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });

                // This path uses namespace-0 names EnabledState then Id on the base ConditionType,
                // so it reads the Id of that state child. Its Boolean value is published under the
                // field name AddMessage.
                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("EnabledState"), new QualifiedName("Id") },
                    TypeDefinitionId = ObjectTypeIds.ConditionType
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "AddMessage", DataType = DataTypeIds.Boolean, FieldFlags = DataSetFieldFlags.None });

                selectedFields.Add(new SimpleAttributeOperand
                {
                    AttributeId = Attributes.Value,
                    BrowsePath = new QualifiedNameCollection { new QualifiedName("BlockReaction", (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) },
                    TypeDefinitionId = RoboticsObjectTypeIds.NotificationConditionType.ToNodeId(namespaceTable)
                });

                landaliaFields.Add(new LandaliaFieldMetaData { Name = "BlockReaction", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            }
        }
        
        /// <summary>
        /// Adds one clause and field pair per tuple. A null type definition falls back to
        /// BaseEventType, so a caller can give a type only where it differs. For example,
        /// ("FromState", LocalizedText, TransitionEventType) yields a clause on TransitionEventType
        /// and a field named FromState.
        /// </summary>
        private static void AddSelectedField(PublishedEventsDataType dsSource, DataSetMetaDataType dsMetaData, params (QualifiedName browseName, NodeId dataTypeId, NodeId typeDefinitionId)[] fieldData)
        {
            foreach (var (browseName, dataTypeId, typeDefinitionId) in fieldData)
            {
                dsSource.SelectedFields.Add(CreateSelectedField(browseName, dataTypeId, out var fieldMetaData, typeDefinitionId ?? ObjectTypeIds.BaseEventType));
                dsMetaData.Fields.Add(fieldMetaData);
            }
        }

        /// <summary>
        /// Two-element overload for fields that always live on BaseEventType. The string literals
        /// passed by the callers become QualifiedName through its implicit conversion.
        /// </summary>
        private static void AddSelectedField(PublishedEventsDataType dsSource, DataSetMetaDataType dsMetaData, params (QualifiedName browseName, NodeId dataTypeId)[] fieldData)
        {
            foreach (var (browseName, dataTypeId) in fieldData)
            {
                dsSource.SelectedFields.Add(CreateSelectedField(browseName, dataTypeId, out var fieldMetaData, ObjectTypeIds.BaseEventType));
                dsMetaData.Fields.Add(fieldMetaData);
            }
        }

        /// <summary>
        /// Returns a three-element filter whose root is element 0. The ElementOperand indexes 1 and
        /// 2 point at positions inside this same collection, so the array order below must be kept.
        /// An event passes when it is of either of the two robotics-namespace types tested by
        /// elements 1 and 2.
        /// </summary>
        private static ContentFilterElementCollection CreateNotificationTypeFilter(NamespaceTable namespaceTable)
        {
            // The root element ORs the results of elements 1 and 2.
            ContentFilterElement criterion1 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.Or,
                FilterOperands = new ExtensionObjectCollection(new[] {
                new ExtensionObject(new ElementOperand() { Index = 1 }),
                new ExtensionObject(new ElementOperand() { Index = 2 }) })
            };

            ContentFilterElement criterion2 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection(new[] {
                new ExtensionObject(new LiteralOperand() { Value = new NodeId(1001u, (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) }) })
            };

            ContentFilterElement criterion3 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection(new[] {
                new ExtensionObject(new LiteralOperand() { Value = new NodeId(1000u, (ushort)namespaceTable.IndexOf(RoboticsNamespaceUri)) }) })
            };

            // The order criterion1, criterion2, criterion3 sets the indexes 0, 1 and 2 that
            // criterion1 refers to.
            return new ContentFilterElementCollection(new[] { criterion1, criterion2, criterion3 });
        }


        /// <summary>
        /// Produces the select clause and, through the out parameter, its metadata field, so the
        /// two can be added to their lists together. The field name is browseName.Name only, with
        /// no namespace index. A robotics-namespace ResultId therefore becomes a field named
        /// ResultId.
        /// </summary>
        private static SimpleAttributeOperand CreateSelectedField(QualifiedName browseName, NodeId dataTypeId, out FieldMetaData fieldMetaData, NodeId typeDefinitionId)
        {
            fieldMetaData = new LandaliaFieldMetaData
            {
                Name = browseName.Name,
                DataType = dataTypeId,
                FieldFlags = DataSetFieldFlags.None
            };

            return new SimpleAttributeOperand
            {
                AttributeId = Attributes.Value,
                BrowsePath = new QualifiedNameCollection { browseName },
                TypeDefinitionId = typeDefinitionId
            };
        }


        /// <summary>
        /// Builds a live-events data set. The five common BaseEventType fields always come first.
        /// What follows depends on whether EventSourceName is blank: if it is not blank, five more
        /// generic fields give ten in total; if it is blank, the twelve notification and condition
        /// fields give seventeen.
        /// </summary>
        private static PublishedDataSetDataType GetPublishedEventsDataType(PubSubEventsDataSet dsConfig, NamespaceTable namespaceUris)
        {
            var dsMetaData = new DataSetMetaDataType { Name = dsConfig.Name };
            // The version is stamped on the new metadata before any fields are added. The null
            // check in GetPublishedDataSets then leaves it as it is.
            dsMetaData.ConfigurationVersion.SetConfigurationVersion();

            var publishedEventType = new PublishedEventsDataType();

            AddSelectedField(publishedEventType, dsMetaData,
                ("Message", DataTypeIds.LocalizedText),
                ("Time", DataTypeIds.UtcTime),
                ("SourceName", DataTypeIds.String),
                ("ReceiveTime", DataTypeIds.UtcTime),
                ("Severity", DataTypeIds.UInt16));

            // Only the blankness of EventSourceName is read here. Its text goes nowhere in the
            // built objects.
            if (!String.IsNullOrWhiteSpace(dsConfig.EventSourceName))
            {
                // This branch appends an OfType BaseEventType clause to the Filter that the new
                // PublishedEventsDataType already carries, and leaves EventNotifier at its
                // default.
                publishedEventType.Filter.Elements.Add(new ContentFilterElement
                {
                    FilterOperator = FilterOperator.OfType,
                    FilterOperands = new ExtensionObjectCollection(new[] {
                    new ExtensionObject(new LiteralOperand() { Value = ObjectTypeIds.BaseEventType }) })
                });

                AddSelectedField(publishedEventType, dsMetaData,
                    ("EventType", DataTypeIds.NodeId, ObjectTypeIds.BaseEventType),
                    ("SourceNode", DataTypeIds.NodeId, ObjectTypeIds.BaseEventType),
                    ("FromState", DataTypeIds.LocalizedText, ObjectTypeIds.TransitionEventType),
                    ("ToState", DataTypeIds.LocalizedText, ObjectTypeIds.TransitionEventType),
                    (new QualifiedName("ResultId", (ushort)namespaceUris.IndexOf(RoboticsNamespaceUri)), DataTypeIds.NodeId, new NodeId(1010u, (ushort)namespaceUris.IndexOf(RoboticsNamespaceUri))));
            }
            else
            {
                // Without an event source name, events are taken from the controller object in the
                // robotics model, resolved against the given table.
                publishedEventType.EventNotifier = ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(namespaceUris);
                // Here the Filter is replaced rather than appended to, so the notification filter
                // is the only filter on this source.
                publishedEventType.Filter = new ContentFilter
                {
                    Elements = CreateNotificationTypeFilter(namespaceUris)
                };

                // The value true adds the condition fields too, so a blank source name yields 5 +
                // 12 = 17 fields.
                AddNotificationSelectedFields(publishedEventType, dsMetaData, true, namespaceUris);
            }

            var publishedDataSetDataType = new PublishedDataSetDataType
            {
                Name = dsConfig.Name,
                DataSetMetaData = dsMetaData,
                DataSetSource = new ExtensionObject(publishedEventType)
            };
            return publishedDataSetDataType;
        }


        /// <summary>
        /// Builds a file-transfer data set. The publisher settings come from the configuration, but
        /// the metadata is always the same eight fields whatever the configuration says.
        /// </summary>
        private static PublishedDataSetDataType GetPublishedFilesDataType(PubSubFilesDataSet dsConfig)
        {
            var publishedFileType = new PublishedFilesDataType
            {
                ChunkSize = dsConfig.ChunkSize == 0 ? 4 * 1024 : dsConfig.ChunkSize,
                CompressStrategy = dsConfig.CompressStrategy,
                FileName = dsConfig.FileName,
                HashAlgorithm = dsConfig.HashAlgorithm,
                TransmissionInterval = dsConfig.TransmissionInterval.TotalMilliseconds,
                TransmitAtLeastOnce = dsConfig.TransmitAtLeastOnce,
                TransmitOnlyChanges = dsConfig.TransmitOnlyChanges
            };

            var dsMetaData = new DataSetMetaDataType { Name = dsConfig.Name };

            // Id, Sequence and Compressed describe each chunk, and Buffer carries the chunk's
            // bytes as a one-dimensional Byte array.
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Id", DataType = DataTypeIds.Guid, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Sequence", DataType = DataTypeIds.Int32, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Compressed", DataType = DataTypeIds.Boolean, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Buffer", DataType = DataTypeIds.Byte, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });
            // FileName, HashAlgorithm, FileSize and Hash describe the whole file. Hash is a Byte
            // array like Buffer.
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "FileName", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "HashAlgorithm", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "FileSize", DataType = DataTypeIds.Int64, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Hash", DataType = DataTypeIds.Byte, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });

            dsMetaData.ConfigurationVersion.SetConfigurationVersion();

            return new PublishedDataSetDataType
            {
                Name = dsConfig.Name,
                DataSetMetaData = dsMetaData,
                DataSetSource = new ExtensionObject(publishedFileType)
            };
        }

        /// <summary>
        /// Builds a historical-events data set. It uses the five common fields plus the four
        /// NotificationType fields, nine in all, with no condition fields. DaysToPast is copied
        /// straight from the configuration.
        /// </summary>
        private static PublishedDataSetDataType GetPublishedHistoricalEventsDataType(PubSubHistoricalEventsDataSet dsConfig, NamespaceTable namespaceUris)
        {
            PublishedHistoricalEventsDataType publishedEventType = new PublishedHistoricalEventsDataType();
            // As for live events, the controller object stands as the notifier until the data
            // set's model resolves the log book named by EventSourceName.
            publishedEventType.EventNotifier = ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(namespaceUris);

            // The filter is a single OfType clause on one robotics-namespace type id, appended to
            // the Filter the new object already carries. Unlike the live notification filter, it
            // has no OR with a second type.
            publishedEventType.Filter.Elements.Add(new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection(new[] {
                new ExtensionObject(new LiteralOperand() { Value = new NodeId(1000u, (ushort)namespaceUris.IndexOf(RoboticsNamespaceUri)) }) })
            });

            var dsMetaData = new DataSetMetaDataType { Name = dsConfig.Name };
            AddSelectedField(publishedEventType, dsMetaData,
                    ("Message", DataTypeIds.LocalizedText),
                    ("Time", DataTypeIds.UtcTime),
                    ("SourceName", DataTypeIds.String),
                    ("ReceiveTime", DataTypeIds.UtcTime),
                    ("Severity", DataTypeIds.UInt16));

            dsMetaData.ConfigurationVersion.SetConfigurationVersion();
            // The value false stops after the four NotificationType pairs, which are added after
            // the five common fields. The notification fields therefore sit at indexes 5 to 8.
            AddNotificationSelectedFields(publishedEventType, dsMetaData, false, namespaceUris);

            publishedEventType.DaysToPast = dsConfig.DaysToPast;

            var publishedDataSetDataType = new PublishedDataSetDataType
            {
                Name = dsConfig.Name,
                DataSetMetaData = dsMetaData,
                DataSetSource = new ExtensionObject(publishedEventType)
            };
            return publishedDataSetDataType;
        }

        /// <summary>
        /// Builds a triggered file-transfer data set. It uses the same eight metadata fields,
        /// chunk-size default and millisecond conversion as GetPublishedFilesDataType, but carries
        /// trigger and retry settings instead of a file name and transmission flags.
        /// </summary>
        private static PublishedDataSetDataType GetPublishedTriggeredFilesDataType(PubSubTriggeredFilesDataSet dsConfig)
        {
            var publishedFileType = new PublishedTriggeredFilesDataType
            {
                ChunkSize = dsConfig.ChunkSize == 0 ? 4 * 1024 : dsConfig.ChunkSize,
                CompressStrategy = dsConfig.CompressStrategy,
                HashAlgorithm = dsConfig.HashAlgorithm,
                TriggerInterval = dsConfig.TriggerInterval.TotalMilliseconds,
                RetryCount = dsConfig.RetryCount,
                RetryDelay = dsConfig.RetryDelay.TotalMilliseconds,
                DeleteAfterTransfer = dsConfig.DeleteAfterTransfer,
                InputArguments = new VariantCollection(dsConfig.InputArguments.Select(s => new Variant(s)))
            };

            var dsMetaData = new DataSetMetaDataType { Name = dsConfig.Name };

            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Id", DataType = DataTypeIds.Guid, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Sequence", DataType = DataTypeIds.Int32, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Compressed", DataType = DataTypeIds.Boolean, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Buffer", DataType = DataTypeIds.Byte, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "FileName", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "HashAlgorithm", DataType = DataTypeIds.String, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "FileSize", DataType = DataTypeIds.Int64, FieldFlags = DataSetFieldFlags.None });
            dsMetaData.Fields.Add(new LandaliaFieldMetaData { Name = "Hash", DataType = DataTypeIds.Byte, ValueRank = ValueRanks.OneDimension, FieldFlags = DataSetFieldFlags.None });

            // The version is stamped after the fields are added. Here only the per-builder stamp
            // applies, since the version is no longer null when GetPublishedDataSets checks it.
            dsMetaData.ConfigurationVersion.SetConfigurationVersion();

            return new PublishedDataSetDataType
            {
                Name = dsConfig.Name,
                DataSetMetaData = dsMetaData,
                DataSetSource = new ExtensionObject(publishedFileType)
            };
        }
        
    }
}
