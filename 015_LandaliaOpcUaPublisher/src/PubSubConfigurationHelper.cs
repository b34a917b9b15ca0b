/*
 * Reads a PubSub configuration from an OPC UA server's address space and turns it into published
 * data set definitions for the publisher. GetDataSetDefinitions walks the PublishedDataSets folder
 * once per supported data set type, and GetDataSets recurses through its sub-folders.
 * FilterDataSets resolves each data set's writers into connections through InitializeConnections,
 * which calls GetConnection, GetWriterGroupParameter and GetWriterParameter, and then hands the
 * data set to a builder for data items, events, historical events, files or triggered files. Every
 * read goes through the passed IOpcSession. Most missing or unreadable nodes are logged and skip
 * only the affected data set, writer or connection; an exception outside GetConnection ends the
 * walk, and GetDataSetDefinitions then returns an empty result.
 */
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.UaLandaliaManagement;
using Landalia.UaLandaliaRobotics;
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;
using ObjectIds = NormeTra.UaBase.ObjectIds;
using ObjectTypeIds = NormeTra.UaBase.ObjectTypeIds;
using ReferenceTypeIds = NormeTra.UaBase.ReferenceTypeIds;
using KeyValuePair = NormeTra.UaBase.KeyValuePair;
using Trace = TorteRen.Core.Trace.LandaliaLoggerTemplate<Landalia.OpcUaPublisher.TraceModule.ModuleInfo>;

namespace Landalia.OpcUaPublisher
{
    /// <summary>
    /// Keeps no state besides the constant below; GetDataSetDefinitions and the two GetDataSets
    /// overloads are instance members, and every reading helper they use is static.
    /// </summary>
    public class PubSubConfigurationHelper
    {
        /// <summary>
        /// Transport profile that GetConnection uses when the value read from a connection's
        /// TransportProfileUri has a bad status; the scheme parsed from it must still match the
        /// connection's address URL.
        /// </summary>
        private const string DefaultConnectionTransportProfile = "http://opcfoundation.org/UAProfile/Transport/mqtt-uajson";

        /// <summary>
        /// Collects data sets of all five supported types from the standard PublishedDataSets
        /// folder and its sub-folders. Returns the list when at least one was found, and an empty
        /// array both when none were found and when any step threw. Callers never get null and can
        /// only tell the two empty cases apart from the log.
        /// </summary>
        public IEnumerable<PublishedDataSetDefinition> GetDataSetDefinitions(IOpcSession session)
        {
            try
            {
                List<PublishedDataSetDefinition> dataSets = new List<PublishedDataSetDefinition>();
                // Each call walks the whole folder tree again, filtered to one type definition, so
                // the result is grouped by type in this order: data items, events, historical
                // events, files, triggered files.
                dataSets.AddRange(GetDataSets(session, ObjectIds.PublishSubscribe_PublishedDataSets, ObjectTypeIds.PublishedDataItemsType));
                dataSets.AddRange(GetDataSets(session, ObjectIds.PublishSubscribe_PublishedDataSets, ObjectTypeIds.PublishedEventsType));
                dataSets.AddRange(GetDataSets(session, ObjectIds.PublishSubscribe_PublishedDataSets, Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedHistoricalEventsType));
                dataSets.AddRange(GetDataSets(session, ObjectIds.PublishSubscribe_PublishedDataSets, Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedFilesType));
                dataSets.AddRange(GetDataSets(session, ObjectIds.PublishSubscribe_PublishedDataSets, Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedTriggeredFilesType));
                // An empty result is logged as an error and falls through to the empty-array
                // return below instead of returning the empty list.
                if (dataSets.Count == 0)
                {
                    Trace.Error("PublishedDataSets are not available");
                }
                else
                {
                    Trace.Info(string.Format("GetDataSetDefinitions() data sets count {0}", dataSets.Count));
                    dataSets.ForEach(delegate (PublishedDataSetDefinition ds)
                    {
                        Trace.Info("DataSet: " + ds.Name);
                    });
                    // Only the non-empty case returns the collected list itself.
                    return dataSets;
                }
            }
            catch (Exception ex)
            {
                Trace.Error(string.Format("PubSubConfigurationHelper GetDataSetDefinitions() failed: {0}", ex));
            }
            // Reached both for an empty result and after an exception.
            return Array.Empty<PublishedDataSetDefinition>();
        }

        /// <summary>
        /// Reads the CurrentUiLanguage variable below the controller's ParameterSet and returns its
        /// value as text, or null when the path cannot be resolved or the read returns no value.
        /// </summary>
        public static string GetCurrentLanguage(IOpcSession session)
        {
            // The browse name is qualified with the session's default namespace index; a single
            // path is translated, so FirstOrDefault picks its only result.
            BrowsePathResult browsePathResult = session.TranslateBrowsePath(new List<BrowsePath>
            {
                new BrowsePath
                {
                    StartingNode = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet.ToNodeId(session.NamespaceUris),
                    RelativePath = new RelativePath(ReferenceTypeIds.HasComponent, new QualifiedName("CurrentUiLanguage", session.DefaultNamespaceIndex))
                }
            }).FirstOrDefault();
            // Failing to translate is only a warning; the status, when there is a result, is
            // appended to the message.
            if (browsePathResult == null || browsePathResult.StatusCode.IsBad())
            {
                Trace.Warning(string.Format("Failed to get CurrentUiLanguage from SmartHMI. {0}", browsePathResult?.StatusCode));
                return null;
            }
            // The first target of the translated path is the node read.
            DataValue dataValue = session.ReadSingleValue(browsePathResult.Targets.FirstOrDefault()?.TargetId.ToNodeId(session.NamespaceUris));
            if (dataValue == null)
            {
                return null;
            }
            // The wrapped value is turned into text with ToString rather than cast, so a
            // non-string value still yields a string.
            return dataValue.WrappedValue.ToString();
        }

        /// <summary>
        /// Builds an event data set definition from five child properties of the data set node.
        /// EventNotifier, Filter, SelectedFields and DataSetMetaData are required; DaysToPast is
        /// optional and, when readable, becomes the number of samples to publish, otherwise 0.
        /// Returns null with an error log when a required part is missing or the metadata has no
        /// fields.
        /// </summary>
        internal static PublishedEventsDefinition GetPublishedEvent(IOpcSession session, NodeId eventDataSet, string name, IEnumerable<PubSubConnectionDefinition> connections)
        {
            // Each list is one relative browse path, and the code below indexes the results in
            // this order; only DaysToPast carries the management namespace index.
            List<BrowsePathResult> browsePathResults = (from result in session.Translate(eventDataSet, new List<QualifiedName>
            {
                "EventNotifier"
            }, new List<QualifiedName>
            {
                "Filter"
            }, new List<QualifiedName>
            {
                "SelectedFields"
            }, new List<QualifiedName>
            {
                "DataSetMetaData"
            }, new List<QualifiedName>
            {
                new QualifiedName("DaysToPast", session.LandaliaManagementNamespaceIndex)
            })
                                          select result).ToList();

            // Take(4) leaves the DaysToPast result out of the check, so a data set without it is
            // still accepted.
            if (browsePathResults.Take(4).Any(delegate (BrowsePathResult result)
            {
                return result.StatusCode.IsBad();
            }))
            {
                Trace.Error(string.Format("PublishedEventDataSet {0} does not contain all parameters (PubSubEventNotifier, Filter, SelectedFields, DataSetMetaData)", eventDataSet));
                return null;
            }
            // Only good paths are read, so the values array has four entries when DaysToPast is
            // missing and five when it resolves. Because the first four are known to be good,
            // indices 0 to 3 always line up with EventNotifier, Filter, SelectedFields and
            // DataSetMetaData.
            DataValue[] propertyValues = session.ReadValue((from result in browsePathResults
                                                   where result.StatusCode.IsGood()
                                                   select result.Targets[0].TargetId.ToNodeId(session.NamespaceUris)).ToArray());
            // A missing or bad EventNotifier value rejects the data set, since that value becomes
            // the NodeId passed to the definition.
            if (propertyValues[0] == null || propertyValues[0].StatusCode.IsBad())
            {
                Trace.Error(string.Format("PublishedEventDataSet {0} does not contain EventNotifier", eventDataSet));
                return null;
            }
            // The metadata value is checked here and again in GetMetaData, which also requires an
            // ExtensionObject body with at least one field.
            if (propertyValues[3] == null || propertyValues[3].StatusCode.IsBad())
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", eventDataSet));
                return null;
            }
            DataSetMetaDataType metaData = GetMetaData(propertyValues[3], eventDataSet);
            if (metaData == null)
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", eventDataSet));
                return null;
            }
            // Index 4 exists only when DaysToPast resolved; its value is cast straight to int, and
            // the count stays 0 when it was not readable.
            int numSamplesToPublish = 0;
            if (propertyValues.Length >= 5 && propertyValues[4] != null && propertyValues[4].StatusCode.IsGood())
            {
                numSamplesToPublish = (int)propertyValues[4].WrappedValue.Value;
            }
            NodeId nodeId = (NodeId)propertyValues[0].Value;
            // A Filter body that is not a ContentFilter is replaced by a new, empty ContentFilter.
            ContentFilter filter = ((ExtensionObject)propertyValues[1].Value).Body as ContentFilter ?? new ContentFilter();
            // A null SelectedFields array gives an empty array, and any entry whose body is not a
            // SimpleAttributeOperand is dropped, so the count can be smaller than the metadata
            // field count.
            SimpleAttributeOperand[] selectedFields = ((ExtensionObject[])propertyValues[2].Value)?.Select((ExtensionObject v) => v.Body as SimpleAttributeOperand).Where((SimpleAttributeOperand v) => v != null).ToArray() ?? Array.Empty<SimpleAttributeOperand>();
            // The field names from the metadata are passed alongside the selected fields, and the
            // session's endpoint URL is parsed into a Uri for the definition.
            return new PublishedEventsDefinition(new Uri(session.EndpointDescription.EndpointUrl), eventDataSet, name, connections, nodeId, filter, selectedFields, metaData.Fields.Select((FieldMetaData f) => f.Name), numSamplesToPublish);
        }

        /// <summary>
        /// Same construction as GetPublishedEvent, except that DaysToPast is mandatory: any
        /// unresolved path rejects the data set, and the selected fields are collected into a list
        /// instead of an array.
        /// </summary>
        internal static PublishedEventsDefinition GetPublishedHistoricalEvent(IOpcSession session, NodeId eventDataSet, string name, IEnumerable<PubSubConnectionDefinition> connections)
        {
            List<BrowsePathResult> browsePathResults = (from result in session.Translate(eventDataSet, new List<QualifiedName>
            {
                "EventNotifier"
            }, new List<QualifiedName>
            {
                "Filter"
            }, new List<QualifiedName>
            {
                "SelectedFields"
            }, new List<QualifiedName>
            {
                "DataSetMetaData"
            }, new List<QualifiedName>
            {
                new QualifiedName("DaysToPast", session.LandaliaManagementNamespaceIndex)
            })
                                          select result).ToList();

            // Unlike the event variant, all five results are checked, DaysToPast included.
            if (browsePathResults.Any(delegate (BrowsePathResult result)
            {
                return result.StatusCode.IsBad();
            }))
            {
                Trace.Error(string.Format("PublishedHistoricalEventDataSet {0} does not contain all parameters (PubSubEventNotifier, Filter, SelectedFields, DataSetMetaData, DaysToPast)", eventDataSet));
                return null;
            }
            // All five paths are known to be good here, so the values array always has five
            // entries and index 4 needs no length check.
            DataValue[] propertyValues = session.ReadValue((from result in browsePathResults
                                                   select result.Targets[0].TargetId.ToNodeId(session.NamespaceUris)).ToArray());
            if (propertyValues[0] == null || propertyValues[0].StatusCode.IsBad())
            {
                Trace.Error(string.Format("PublishedEventDataSet {0} does not contain EventNotifier", eventDataSet));
                return null;
            }
            if (propertyValues[3] == null || propertyValues[3].StatusCode.IsBad())
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", eventDataSet));
                return null;
            }
            DataSetMetaDataType metaData = GetMetaData(propertyValues[3], eventDataSet);
            if (metaData == null)
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", eventDataSet));
                return null;
            }
            int numSamplesToPublish = 0;
            // DaysToPast value, cast to int; an unreadable value leaves 0.
            if (propertyValues[4] != null && propertyValues[4].StatusCode.IsGood())
            {
                numSamplesToPublish = (int)propertyValues[4].WrappedValue.Value;
            }
            NodeId nodeId = (NodeId)propertyValues[0].Value;
            ContentFilter filter = ((ExtensionObject)propertyValues[1].Value).Body as ContentFilter ?? new ContentFilter();
            // Entries that are not SimpleAttributeOperand are dropped, and a null array becomes an
            // empty list.
            List<SimpleAttributeOperand> selectedFields = (((ExtensionObject[])propertyValues[2].Value)?.Select((ExtensionObject v) => v.Body as SimpleAttributeOperand).Where((SimpleAttributeOperand v) => v != null).ToList()) ?? new List<SimpleAttributeOperand>();
            return new PublishedEventsDefinition(new Uri(session.EndpointDescription.EndpointUrl), eventDataSet, name, connections, nodeId, filter, selectedFields, from f in metaData.Fields
                                                                                                                                                                       select f.Name, numSamplesToPublish);
        }

        /// <summary>
        /// Resolves both expanded ids against the session's namespace URIs and delegates to the
        /// NodeId overload.
        /// </summary>
        internal IEnumerable<PublishedDataSetDefinition> GetDataSets(IOpcSession session, ExpandedNodeId folder, ExpandedNodeId itemsTypeId)
        {
            return GetDataSets(session, folder.ToNodeId(session.NamespaceUris), itemsTypeId.ToNodeId(session.NamespaceUris));
        }

        /// <summary>
        /// Returns data sets of the given type found directly under the folder plus, recursively,
        /// those in every DataSetFolderType sub-folder reached by an Organizes reference.
        /// Sub-folder results come first and the folder's own data sets last: a folder holding A
        /// with a sub-folder holding B yields B, then A.
        /// </summary>
        internal IList<PublishedDataSetDefinition> GetDataSets(IOpcSession session, NodeId folder, NodeId itemsTypeId)
        {
            // Direct data sets are HasComponent children whose type matches itemsTypeId;
            // FilterDataSets drops any that lack a writer or a usable connection.
            IList<ReferenceDescription> dataSetRefs = session.FindMatchingForward(folder, ReferenceTypeIds.HasComponent, new NodeId[1] { itemsTypeId });
            IEnumerable<PublishedDataSetDefinition> directDataSets = FilterDataSets(session, dataSetRefs);
            // Each sub-folder is walked with the same type filter, and its results are
            // concatenated ahead of directDataSets.
            return (from fd in session.FindMatchingForward(folder, ReferenceTypeIds.Organizes, new NodeId[1] { ObjectTypeIds.DataSetFolderType })
                    from set in GetDataSets(session, fd.NodeId, itemsTypeId)
                    select set).Concat(directDataSets).ToList();
        }

        /// <summary>
        /// Builds a definition for each referenced data set that has at least one writer and at
        /// least one usable connection, choosing the builder by the reference's type definition.
        /// References of any other type, and builders that return null, produce no entry.
        /// </summary>
        private static IEnumerable<PublishedDataSetDefinition> FilterDataSets(IOpcSession session, IEnumerable<ReferenceDescription> dataSets)
        {
            List<PublishedDataSetDefinition> definitions = new List<PublishedDataSetDefinition>();
            foreach (ReferenceDescription dataSetRef in dataSets)
            {
                NodeId nodeId = dataSetRef.NodeId.ToNodeId(session.NamespaceUris);
                ExpandedNodeId typeDefinition = dataSetRef.TypeDefinition;
                // Writers are found by following DataSetToWriter references to DataSetWriterType
                // nodes.
                ReferenceDescription[] writerRefs = session.FindMatchingForward(nodeId, ReferenceTypeIds.DataSetToWriter, new NodeId[1] { ObjectTypeIds.DataSetWriterType }).ToArray();
                if (writerRefs.Length == 0)
                {
                    Trace.Error(string.Format("No writer configured for dataSet {0}", nodeId));
                    continue;
                }
                // A data set whose writers all fail to resolve is skipped without another log line
                // here; InitializeConnections and the methods it calls log each rejected writer.
                IList<PubSubConnectionDefinition> connections = InitializeConnections(session, writerRefs);
                if (!connections.Any())
                {
                    continue;
                }
                PublishedDataSetDefinition definition = null;
                // Parsed per data set for the data items case; the other builders parse the
                // endpoint URL themselves.
                Uri url = new Uri(session.EndpointDescription.EndpointUrl);
                // The standard PublishedDataItemsType and PublishedEventsType ids are compared as
                // they are, while the management-namespace types are first resolved against the
                // session's namespace URIs.
                if (typeDefinition == ObjectTypeIds.PublishedDataItemsType)
                {
                    // Variables are deduplicated by NodeId before ToDictionary, which would
                    // otherwise throw on a repeated key; when two entries share a node, Distinct
                    // keeps the first.
                    Dictionary<NodeId, PublishedVariableDefinition> variables = GetPublishedVariables(session, nodeId).Distinct(new PubSubOperators.PublishedVariableByNodeIdComparer()).ToDictionary((PublishedVariableDefinition variable) => variable.NodeId);
                    // A data items set with no usable variables yields no definition.
                    if (variables.Any())
                    {
                        definition = new PublishedDataItemsDefinition(url, nodeId, dataSetRef.DisplayName.Text, connections, variables);
                    }
                }
                else if (typeDefinition == ObjectTypeIds.PublishedEventsType)
                {
                    definition = GetPublishedEvent(session, nodeId, dataSetRef.DisplayName.Text, connections);
                }
                else if (typeDefinition == Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedHistoricalEventsType.ToNodeId(session.NamespaceUris))
                {
                    definition = GetPublishedHistoricalEvent(session, nodeId, dataSetRef.DisplayName.Text, connections);
                }
                else if (typeDefinition == Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedTriggeredFilesType.ToNodeId(session.NamespaceUris))
                {
                    definition = GetPublishedTriggeredFiles(session, nodeId, dataSetRef.DisplayName.Text, connections);
                }
                else if (typeDefinition == Landalia.UaLandaliaManagement.ObjectTypeIds.PublishedFilesType.ToNodeId(session.NamespaceUris))
                {
                    definition = GetPublishedFiles(session, nodeId, dataSetRef.DisplayName.Text, connections);
                }
                // A null definition, from a builder or from an unmatched type, leaves the data set
                // out.
                if (definition != null)
                {
                    definitions.Add(definition);
                }
            }
            return definitions;
        }

        /// <summary>
        /// Resolves the PubSubConnection that owns a writer group and reads its address, transport
        /// profile, publisher id, state and properties into a ConnectionParameter. Returns null on
        /// any missing or invalid part, and for most of those failures also writes the reason to
        /// the connection through SetConnectionStatus. Exceptions are caught, logged and turned
        /// into null.
        /// </summary>
        private static ConnectionParameter GetConnection(IOpcSession session, ReferenceDescription writerGroupRef)
        {
            try
            {
                // The connection is the parent reached over an inverse HasComponent reference of
                // PubSubConnectionType; when there are several, only the first is used.
                IList<ReferenceDescription> connectionRefs = session.FindMatchingInverse(writerGroupRef, ReferenceTypeIds.HasComponent, new NodeId[1] { ObjectTypeIds.PubSubConnectionType });
                ReferenceDescription referenceDescription = connectionRefs.FirstOrDefault();
                if (referenceDescription == null)
                {
                    Trace.Error(string.Format("No connection configured for writerGroup {0}!", writerGroupRef.DisplayName));
                    return null;
                }
                if (connectionRefs.Count() > 1)
                {
                    Trace.Warning(string.Format("Multiple connections configured for writerGroup {0}!", writerGroupRef.DisplayName));
                }
                NodeId connectionId = referenceDescription.NodeId.ToNodeId(session.NamespaceUris);
                string connectionName = referenceDescription.DisplayName.Text;
                // Result indices: 0 Address/Url, 1 TransportProfileUri, 2 PublisherId, 3
                // Status/State, 4 ConnectionProperties.
                List<BrowsePathResult> browsePathResults = session.Translate(connectionId, new List<QualifiedName>
                {
                    "Address",
                    "Url"
                }, new List<QualifiedName>
                {
                    "TransportProfileUri"
                }, new List<QualifiedName>
                {
                    "PublisherId"
                }, new List<QualifiedName>
                {
                    "Status",
                    "State"
                }, new List<QualifiedName>
                {
                    "ConnectionProperties"
                }).ToList();
                // The state path is checked first and, unlike the checks below, reports nothing on
                // the connection.
                if (browsePathResults[3].StatusCode.IsBad())
                {
                    Trace.Error(string.Format("Status is not available for connection {0}", connectionId));
                    return null;
                }
                // Each remaining unresolved path is reported on the connection through
                // SetConnectionStatus before returning null.
                if (browsePathResults[0].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "Url is not available");
                    Trace.Error(string.Format("Url is not available for connection {0}", connectionId));
                    return null;
                }
                if (browsePathResults[1].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "TransportProfileUri not readable");
                    Trace.Error(string.Format("TransportProfileUri not readable for connection {0}", connectionId));
                    return null;
                }
                if (browsePathResults[2].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "PublisherId is not available");
                    Trace.Error(string.Format("PublisherId is not available for connection {0}", connectionId));
                    return null;
                }
                if (browsePathResults[4].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "ConnectionProperties is not available");
                    Trace.Error(string.Format("ConnectionProperties is not available for connection {0}", connectionId));
                    return null;
                }
                // All five paths resolved at this point, so the values array lines up with the
                // path indices above.
                DataValue[] connectionValues = session.ReadValue((from result in browsePathResults
                                                       select result.Targets[0]?.TargetId.ToNodeId(session.NamespaceUris)).ToArray());
                // The URL value must be non-null and readable; a path that resolves is not enough.
                if (connectionValues[0].WrappedValue.IsNull || connectionValues[0].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "Url not readable for connection.");
                    Trace.Error(string.Format("Url not readable for connection {0}", connectionId));
                    return null;
                }
                string addressUrlString = connectionValues[0].Value.ToString().Trim();
                Uri addressUrl;
                try
                {
                    addressUrl = new Uri(addressUrlString);
                }
                catch (UriFormatException ex)
                {
                    Trace.Error(ex, "Uri format is invalid. " + addressUrlString);
                    session.SetConnectionStatus(connectionId, true, "Uri format is invalid.");
                    return null;
                }
                // An unreadable profile value falls back to DefaultConnectionTransportProfile
                // instead of failing.
                string transportProfileUriString = ((connectionValues[1] != null && !connectionValues[1].StatusCode.IsBad()) ? connectionValues[1].Value.ToString() : DefaultConnectionTransportProfile);
                if (connectionValues[2].WrappedValue.IsNull || connectionValues[2].StatusCode.IsBad())
                {
                    session.SetConnectionStatus(connectionId, true, "Url not readable for connection.");
                    Trace.Error(string.Format("PublisherId not readable for connection {0}", connectionId));
                    return null;
                }
                // The publisher id is turned into text, so a numeric id such as 7 becomes "7".
                string publisherId = connectionValues[2].Value.ToString();
                // The state value is cast without a status check; it only sets IsDisabled below,
                // so a disabled connection is still returned.
                PubSubState pubSubState = (PubSubState)connectionValues[3].Value;
                KeyValuePair[] connectionProperties = Array.Empty<KeyValuePair>();
                // ConnectionProperties stay empty when the value is null or not good; otherwise
                // each ExtensionObject body is cast to KeyValuePair, and a body of another type
                // makes the cast throw, which the catch below turns into null.
                if (!connectionValues[4].WrappedValue.IsNull && connectionValues[4].StatusCode.IsGood())
                {
                    connectionProperties = (from extensionObject in connectionValues[4].WrappedValue.ToExtensionObjectArray()
                              select (KeyValuePair)extensionObject.Body).ToArray();
                }
                // The profile URI yields the scheme and encoding; a profile the parser does not
                // recognize is reported on the connection.
                if (!ConnectionParameter.TryParseTransportProfileUri(transportProfileUriString, out var scheme, out var encoding))
                {
                    session.SetConnectionStatus(connectionId, true, "Invalid TransportProfileUri \"" + transportProfileUriString + "\"!");
                    Trace.Error(string.Format("PublisherId not readable for connection {0}", connectionId));
                    return null;
                }
                // The address URL scheme must equal the scheme parsed from the profile, ignoring
                // case, so an address whose scheme differs is rejected even when both values are
                // otherwise valid.
                if (!addressUrl.Scheme.Equals(scheme, StringComparison.OrdinalIgnoreCase))
                {
                    session.SetConnectionStatus(connectionId, true, "Network protocol '" + addressUrl.AbsoluteUri + "' doesn't match Transport Profile '" + transportProfileUriString + "'!");
                    Trace.Error("Network protocol '" + addressUrl.AbsoluteUri + "' doesn't match Transport Profile '" + transportProfileUriString + "'!");
                    return null;
                }
                ConnectionParameter connectionParameter = new ConnectionParameter(connectionId, connectionName, addressUrl, scheme, encoding, publisherId, connectionProperties);
                // A Disabled state is kept as a flag on the parameter rather than rejecting the
                // connection.
                connectionParameter.IsDisabled = pubSubState == PubSubState.Disabled;
                return connectionParameter;
            }
            catch (Exception ex)
            {
                // Any exception during lookup or reading, including failed casts of read values,
                // ends here and yields null, which InitializeConnections treats like a missing
                // connection.
                Trace.Error(string.Format("PubSubConfigurationHelper error: {0}.", ex));
                return null;
            }
        }

        /// <summary>
        /// Reads a writer's key frame count and its message and field content masks, each only when
        /// its path resolved and the value is good and non-null; otherwise the default set at the
        /// top is kept. Never returns null.
        /// </summary>
        private static MessageParameter GetMessageParameter(IOpcSession session, ReferenceDescription writerRef, BrowsePathResult keyFrameCountResult, BrowsePathResult fieldsMaskResult, BrowsePathResult messageContentMaskResult)
        {
            // Default message mask used when the writer has no readable DataSetMessageContentMask.
            JsonDataSetMessageContentMask messageContentMask = JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.MetaDataVersion | JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Status;
            // Default field mask: status code and source timestamp.
            DataSetFieldContentMask fieldsMask = DataSetFieldContentMask.StatusCode | DataSetFieldContentMask.SourceTimestamp;
            // Stays 0 when KeyFrameCount is unreadable.
            uint keyFrameCount = 0u;
            if (keyFrameCountResult.StatusCode.IsBad())
            {
                Trace.Error(string.Format("DataSetMessageContentMask is not readable for writer {0}", writerRef.DisplayName));
            }
            else
            {
                NodeId keyFrameCountId = keyFrameCountResult.Targets[0].TargetId.ToNodeId(session.NamespaceUris);
                DataValue keyFrameCountValue = session.ReadSingleValue(keyFrameCountId);
                // A bad or uncertain read keeps the default, since IsGood is required.
                if (!keyFrameCountValue.WrappedValue.IsNull && keyFrameCountValue.StatusCode.IsGood())
                {
                    keyFrameCount = (uint)keyFrameCountValue.Value;
                }
            }
            if (messageContentMaskResult.StatusCode.IsBad())
            {
                Trace.Error(string.Format("DataSetMessageContentMask is not readable for writer {0}", writerRef.DisplayName));
            }
            else
            {
                NodeId messageContentMaskId = messageContentMaskResult.Targets[0].TargetId.ToNodeId(session.NamespaceUris);
                DataValue messageContentMaskValue = session.ReadSingleValue(messageContentMaskId);
                if (!messageContentMaskValue.WrappedValue.IsNull && messageContentMaskValue.StatusCode.IsGood())
                {
                    // The mask is read as uint and cast to the enum, so bits the enum does not
                    // name are kept as they are.
                    messageContentMask = (JsonDataSetMessageContentMask)(uint)messageContentMaskValue.Value;
                }
            }
            if (fieldsMaskResult.StatusCode.IsBad())
            {
                Trace.Error(string.Format("DataSetFieldsContentMask is not readable for writer {0}", writerRef.DisplayName));
            }
            else
            {
                NodeId fieldsMaskId = fieldsMaskResult.Targets[0].TargetId.ToNodeId(session.NamespaceUris);
                DataValue fieldsMaskValue = session.ReadSingleValue(fieldsMaskId);
                if (!fieldsMaskValue.WrappedValue.IsNull && fieldsMaskValue.StatusCode.IsGood())
                {
                    fieldsMask = (DataSetFieldContentMask)(uint)fieldsMaskValue.Value;
                }
            }
            return new MessageParameter(messageContentMask, fieldsMask, keyFrameCount);
        }

        /// <summary>
        /// Reads the metadata node and applies the same checks as the DataValue overload.
        /// </summary>
        private static DataSetMetaDataType GetMetaData(IOpcSession session, NodeId dataSetMetaData, NodeId owner)
        {
            return GetMetaData(session.ReadSingleValue(dataSetMetaData), owner);
        }

        /// <summary>
        /// Returns the metadata only when the value is non-null, not bad, and an ExtensionObject
        /// whose body is a DataSetMetaDataType with at least one field; a metadata value with an
        /// empty field list is logged and treated as absent.
        /// </summary>
        private static DataSetMetaDataType GetMetaData(DataValue metaDataValue, NodeId owner)
        {
            if (metaDataValue.WrappedValue.IsNull || metaDataValue.StatusCode.IsBad())
            {
                Trace.Error(string.Format("DataSetMetaData {0} value could not be read", owner));
                return null;
            }
            if (metaDataValue.Value is ExtensionObject extensionObject && extensionObject.Body is DataSetMetaDataType dataSetMetaDataType && dataSetMetaDataType.Fields.Any())
            {
                return dataSetMetaDataType;
            }
            Trace.Error(string.Format("DataSet {0} meta data of variables could not be read", owner));
            return null;
        }

        /// <summary>
        /// Builds a file data set definition from eight settings in the management namespace plus
        /// DataSetMetaData. The metadata must resolve and hold at least one field, and every
        /// setting path must resolve too; each setting value is then read with GetValue and a
        /// fallback value.
        /// </summary>
        private static PublishedFileDefinition GetPublishedFiles(IOpcSession session, NodeId ds, string name, IEnumerable<PubSubConnectionDefinition> connections)
        {
            ushort landaliaManagementNamespaceIndex = session.LandaliaManagementNamespaceIndex;
            // Result indices: 0 ChunkSize, 1 CompressStrategy, 2 DirectoryId, 3 FileName, 4
            // HashAlgorithm, 5 TransmissionInterval, 6 TransmitAtLeastOnce, 7 TransmitOnlyChanges,
            // 8 DataSetMetaData, whose name carries no namespace index.
            NodeId[] fileSettingIds = session.TranslateToNodeId(ds, new QualifiedName[][]
            {
                new QualifiedName[1]
                {
                    new QualifiedName("ChunkSize", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("CompressStrategy", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("DirectoryId", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("FileName", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("HashAlgorithm", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("TransmissionInterval", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("TransmitAtLeastOnce", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("TransmitOnlyChanges", landaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("DataSetMetaData")
                }
            });
            // The metadata is checked before the null check of all paths, so a missing metadata
            // node gets its own log message.
            NodeId nodeId = fileSettingIds[8];
            if (nodeId == null)
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", ds));
                return null;
            }
            // The metadata is only validated here; its content is not used for file data sets.
            if (GetMetaData(session, nodeId, ds) == null)
            {
                return null;
            }
            // Any other unresolved setting path rejects the data set.
            if (fileSettingIds.Any(delegate (NodeId id)
            {
                return id == null;
            }))
            {
                Trace.Error(string.Format("PublishedEventDataSet {0} does not contain chunkSize, compressStrategy, directory, fileName or hashAlgorithm", ds));
                return null;
            }
            // Take(8) leaves out the metadata node, so fileSettingValues has eight entries,
            // indexed like fileSettingIds.
            DataValue[] fileSettingValues = session.Read((from id in fileSettingIds.Take(8)
                                               select new ReadValueId
                                               {
                                                   NodeId = id,
                                                   AttributeId = Attributes.Value
                                               }).ToArray());
            // Fallbacks: 4096 chunk size, compression 0, the Objects folder as directory and an
            // empty file name.
            int chunkSize = fileSettingValues[0].GetValue(4096);
            CompressionStrategy compression = (CompressionStrategy)fileSettingValues[1].GetValue(0u);
            NodeId directoryId = fileSettingValues[2].GetValue(ObjectIds.ObjectsFolder);
            string path = fileSettingValues[3].GetValue("");
            // Parsing ignores case, so "md5" and "MD5" both match. An unknown name falls back to
            // MD5.
            if (!Enum.TryParse<Core.PublishedDataSet.HashAlgorithm>(fileSettingValues[4].GetValue("MD5"), ignoreCase: true, out var result))
            {
                result = Core.PublishedDataSet.HashAlgorithm.MD5;
            }
            // TransmissionInterval is in milliseconds: 2500.0 becomes a 2.5 second interval, and
            // the fallback 0.0 gives TimeSpan.Zero.
            TimeSpan fileNotificationInterval = TimeSpan.FromMilliseconds(fileSettingValues[5].GetValue(0.0));
            bool transmitAtLeastOnce = fileSettingValues[6].GetValue(defaultValue: false);
            bool transmitOnlyChanges = fileSettingValues[7].GetValue(defaultValue: false);
            return new PublishedFileDefinition(new Uri(session.EndpointDescription.EndpointUrl), ds, name, connections, directoryId, path, fileNotificationInterval, compression, result, chunkSize, transmitAtLeastOnce, transmitOnlyChanges);
        }

        /// <summary>
        /// Builds a triggered-file data set definition from twelve child properties. As in
        /// GetPublishedFiles, DataSetMetaData must resolve and carry fields and every path must
        /// resolve; ConfigurationVersion is required this way although its value is not used below.
        /// </summary>
        private static PublishedTriggeredFileDefinition GetPublishedTriggeredFiles(IOpcSession session, NodeId dataSetNodeId, string name, IEnumerable<PubSubConnectionDefinition> connections)
        {
            // Result indices: 0 ChunkSize, 1 CompressStrategy, 2 HashAlgorithm, 3 InputArguments,
            // 4 DeleteAfterTransfer, 5 RetryCount, 6 RetryDelay, 7 StateMachineId, 8
            // TriggerInterval, 9 TriggerMethodId, 10 DataSetMetaData, 11 ConfigurationVersion.
            NodeId[] fileSettingIds = session.TranslateToNodeId(dataSetNodeId, new QualifiedName[][]
            {
                new QualifiedName[1]
                {
                    new QualifiedName("ChunkSize", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("CompressStrategy", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("HashAlgorithm", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("InputArguments", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("DeleteAfterTransfer", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("RetryCount", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("RetryDelay", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("StateMachineId", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("TriggerInterval", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("TriggerMethodId", session.LandaliaManagementNamespaceIndex)
                },
                new QualifiedName[1]
                {
                    new QualifiedName("DataSetMetaData")
                },
                new QualifiedName[1]
                {
                    new QualifiedName("ConfigurationVersion")
                }
            });
            NodeId nodeId = fileSettingIds[10];
            if (nodeId == null)
            {
                Trace.Error(string.Format("PublishedTriggeredFiles {0} does not contain any DataSetMetaData", dataSetNodeId));
                return null;
            }
            if (GetMetaData(session, nodeId, dataSetNodeId) == null)
            {
                return null;
            }
            if (fileSettingIds.Any(delegate (NodeId id)
            {
                return id == null;
            }))
            {
                Trace.Error(string.Format("PublishedTriggeredFiles {0} does not contain all parameters", dataSetNodeId));
                return null;
            }
            // Unlike GetPublishedFiles, all twelve nodes are read here, so fileSettingValues has one
            // entry per path.
            DataValue[] fileSettingValues = session.Read((from id in fileSettingIds
                                               select new ReadValueId
                                               {
                                                   NodeId = id,
                                                   AttributeId = Attributes.Value
                                               }).ToArray());
            int chunkSize = fileSettingValues[0].GetValue(4096);
            CompressionStrategy compression = (CompressionStrategy)fileSettingValues[1].GetValue(0u);
            // Same case-insensitive parse with MD5 fallback as for plain file data sets.
            if (!Enum.TryParse<Core.PublishedDataSet.HashAlgorithm>(fileSettingValues[2].GetValue("MD5"), ignoreCase: true, out var result))
            {
                result = Core.PublishedDataSet.HashAlgorithm.MD5;
            }
            // InputArguments is converted straight from the wrapped value, without a fallback.
            string[] arguments = fileSettingValues[3].WrappedValue.ToStringArray();
            bool deleteAfterTransfer = fileSettingValues[4].GetValue(defaultValue: false);
            int retryCount = fileSettingValues[5].GetValue(0);
            // RetryDelay and TriggerInterval are in milliseconds, so 500.0 becomes half a second.
            TimeSpan retryDelay = TimeSpan.FromMilliseconds(fileSettingValues[6].GetValue(0.0));
            // StateMachineId and TriggerMethodId fall back to NodeId.Null.
            NodeId stateMachineId = fileSettingValues[7].GetValue(NodeId.Null);
            TimeSpan minInterval = TimeSpan.FromMilliseconds(fileSettingValues[8].GetValue(0.0));
            NodeId triggerMethodId = fileSettingValues[9].GetValue(NodeId.Null);
            return new PublishedTriggeredFileDefinition(new Uri(session.EndpointDescription.EndpointUrl), dataSetNodeId, name, connections, stateMachineId, triggerMethodId, arguments, deleteAfterTransfer, result, compression, chunkSize, minInterval, retryCount, retryDelay);
        }

        /// <summary>
        /// Pairs each PublishedVariableDataType in the data set's PublishedData with the metadata
        /// field at the same position, taking the variable's name from that field. Any missing or
        /// unreadable part gives an empty list instead of null, and the caller then builds no
        /// definition.
        /// </summary>
        private static IEnumerable<PublishedVariableDefinition> GetPublishedVariables(IOpcSession session, NodeId dataSet)
        {
            List<PublishedVariableDefinition> emptyResult = new List<PublishedVariableDefinition>();
            // Index 0 is PublishedData and index 1 DataSetMetaData; each is checked for null
            // below.
            NodeId[] propertyIds = session.TranslateToNodeId(dataSet, new List<QualifiedName>
            {
                "PublishedData"
            }, new List<QualifiedName>
            {
                "DataSetMetaData"
            });
            NodeId publishedDataId = propertyIds[0];
            NodeId metaDataId = propertyIds[1];
            if (publishedDataId == null)
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any PublishedData", dataSet));
                return emptyResult;
            }
            if (metaDataId == null)
            {
                Trace.Error(string.Format("PublishedDataSet {0} does not contain any DataSetMetaData", dataSet));
                return emptyResult;
            }
            // GetValue accepts any status that is not bad and logs failures itself.
            DataValue publishedDataValue = GetValue(session, publishedDataId, dataSet);
            if (publishedDataValue == null)
            {
                return emptyResult;
            }
            // Entries whose body is not a PublishedVariableDataType are dropped first, so the
            // pairing below is by position among the remaining entries.
            List<PublishedVariableDataType> publishedVariables = ((ExtensionObject[])publishedDataValue.Value)?.Select((ExtensionObject v) => v.Body).OfType<PublishedVariableDataType>().ToList();
            if (publishedVariables == null || !publishedVariables.Any())
            {
                Trace.Error(string.Format("DataSet {0} published variables could not be read", dataSet));
                return emptyResult;
            }
            DataSetMetaDataType metaDataType = GetMetaData(session, metaDataId, dataSet);
            if (metaDataType == null)
            {
                return emptyResult;
            }
            // Zip stops at the shorter sequence: three variables and two fields give two
            // definitions. The sequence is lazy and is enumerated by the caller's Distinct and
            // ToDictionary.
            return publishedVariables.Zip(metaDataType.Fields, delegate (PublishedVariableDataType d, FieldMetaData metaData)
            {
                return new PublishedVariableDefinition(d.PublishedVariable, d.AttributeId, metaData.Name, d.SamplingIntervalHint);
            });
        }

        /// <summary>
        /// Resolves the queue name and delivery guarantee for a writer. The writer's own
        /// TransportSettings are used when its QueueName path resolved; otherwise both settings
        /// come from the writer group. Returns null when no queue name is found or it cannot be
        /// read; the guarantee defaults to AtLeastOnce.
        /// </summary>
        private static TransportParameter GetTransportParameter(IOpcSession session, BrowsePathResult queueNameResult, BrowsePathResult guaranteeResult, ReferenceDescription writerRef, ReferenceDescription groupRef)
        {
            BrowsePathResult queueNamePath = queueNameResult;
            BrowsePathResult guaranteePath = guaranteeResult;
            // When the writer has no queue name, the group's guarantee path replaces the writer's,
            // even if the writer defines one.
            if (queueNamePath == null || queueNamePath.StatusCode.IsBad())
            {
                // GetRange(0, 2) keeps the two results, in the order the paths are listed.
                List<BrowsePathResult> groupResults = session.Translate(groupRef.NodeId.ToNodeId(session.NamespaceUris), new List<QualifiedName>
                {
                    "TransportSettings",
                    "QueueName"
                }, new List<QualifiedName>
                {
                    "TransportSettings",
                    "RequestedDeliveryGuarantee"
                }).ToList().GetRange(0, 2);
                queueNamePath = groupResults.ElementAt(0);
                guaranteePath = groupResults.ElementAt(1);
                if (queueNamePath == null || queueNamePath.StatusCode.IsBad())
                {
                    Trace.Error(string.Format("QueueName is not configured for Writer {0} and WriterGroup {1}", writerRef.DisplayName, groupRef.DisplayName));
                    return null;
                }
            }
            NodeId queueNameId = queueNamePath?.Targets?.ElementAt(0)?.TargetId.ToNodeId(session.NamespaceUris);
            // The first target of whichever path was chosen is read.
            DataValue queueNameValue = session.ReadSingleValue(queueNameId);
            if (queueNameValue == null || queueNameValue.StatusCode.IsBad())
            {
                Trace.Error(string.Format("QueueName is not readable for Writer {0}", writerRef.DisplayName));
                return null;
            }
            BrokerTransportQualityOfService requestedDeliveryGuarantee;
            // A missing or unreadable guarantee is not an error and becomes AtLeastOnce.
            if (guaranteePath == null || guaranteePath.StatusCode.IsBad())
            {
                requestedDeliveryGuarantee = BrokerTransportQualityOfService.AtLeastOnce;
            }
            else
            {
                NodeId guaranteeId = guaranteePath.Targets?.ElementAt(0)?.TargetId.ToNodeId(session.NamespaceUris);
                DataValue guaranteeValue = session.ReadSingleValue(guaranteeId);
                if (!guaranteeValue.WrappedValue.IsNull && !guaranteeValue.StatusCode.IsBad())
                {
                    requestedDeliveryGuarantee = (BrokerTransportQualityOfService)guaranteeValue.Value;
                }
                else
                {
                    requestedDeliveryGuarantee = BrokerTransportQualityOfService.AtLeastOnce;
                }
            }
            // The queue name value is cast straight to string.
            return new TransportParameter((string)queueNameValue.Value, requestedDeliveryGuarantee, null);
        }

        /// <summary>
        /// Reads one value and returns it when it is non-null and not bad, which lets Uncertain
        /// values through, unlike the inline checks that require IsGood; otherwise logs with the
        /// owner's id and returns null.
        /// </summary>
        private static DataValue GetValue(IOpcSession session, NodeId variableId, NodeId owner)
        {
            DataValue dataValue = session.ReadSingleValue(variableId);
            if (!dataValue.WrappedValue.IsNull && !dataValue.StatusCode.IsBad())
            {
                return dataValue;
            }
            Trace.Error(string.Format("DataSet {0} value could not be read", owner));
            return null;
        }

        /// <summary>
        /// Reads a writer group's publishing interval, keep-alive time and network message mask.
        /// Each setting keeps its default when the path or the value is unavailable, with at most a
        /// warning, so the method never returns null.
        /// </summary>
        private static WriterGroupParameter GetWriterGroupParameter(IOpcSession session, ReferenceDescription groupRef)
        {
            List<BrowsePathResult> browsePathResults = session.Translate(groupRef.NodeId.ToNodeId(session.NamespaceUris), new List<QualifiedName>
            {
                "PublishingInterval"
            }, new List<QualifiedName>
            {
                "KeepAliveTime"
            }, new List<QualifiedName>
            {
                "MessageSettings",
                "NetworkMessageContentMask"
            }).ToList();
            // Defaults: 1000 ms publishing interval and 5000 ms keep-alive; the server values are
            // read as doubles in milliseconds.
            TimeSpan publishingInterval = TimeSpan.FromMilliseconds(1000.0);
            TimeSpan keepAliveTime = TimeSpan.FromMilliseconds(5000.0);
            // Default network message mask used when the group's NetworkMessageContentMask is
            // missing or unreadable.
            JsonNetworkMessageContentMask networkMessageContentMask = JsonNetworkMessageContentMask.NetworkMessageHeader | JsonNetworkMessageContentMask.DataSetMessageHeader | JsonNetworkMessageContentMask.PublisherId | JsonNetworkMessageContentMask.DataSetClassId;
            // An unresolved path only logs a warning with the group reference and keeps the
            // default.
            if (browsePathResults[0].StatusCode.IsBad())
            {
                Trace.Warning(string.Format("PublishingInterval is not available for group {0}", groupRef));
            }
            else
            {
                NodeId publishingIntervalId = browsePathResults[0].Targets[0]?.TargetId.ToNodeId(session.NamespaceUris);
                DataValue publishingIntervalValue = session.ReadSingleValue(publishingIntervalId);
                if (!publishingIntervalValue.WrappedValue.IsNull && publishingIntervalValue.StatusCode.IsGood())
                {
                    // The value is unboxed as double, so 250.0 gives a 250 ms interval.
                    publishingInterval = TimeSpan.FromMilliseconds((double)publishingIntervalValue.Value);
                }
            }
            if (browsePathResults[1].StatusCode.IsBad())
            {
                Trace.Warning(string.Format("KeepAliveTime not available for group {0}", groupRef));
            }
            else
            {
                NodeId keepAliveTimeId = browsePathResults[1].Targets[0]?.TargetId.ToNodeId(session.NamespaceUris);
                DataValue keepAliveTimeValue = session.ReadSingleValue(keepAliveTimeId);
                if (!keepAliveTimeValue.WrappedValue.IsNull && keepAliveTimeValue.StatusCode.IsGood())
                {
                    keepAliveTime = TimeSpan.FromMilliseconds((double)keepAliveTimeValue.Value);
                }
            }
            if (browsePathResults[2].StatusCode.IsBad())
            {
                Trace.Warning(string.Format("NetworkMessageMask is not available for group {0}", groupRef));
            }
            else
            {
                NodeId networkMessageContentMaskId = browsePathResults[2].Targets[0]?.TargetId.ToNodeId(session.NamespaceUris);
                DataValue networkMessageContentMaskValue = session.ReadSingleValue(networkMessageContentMaskId);
                if (!networkMessageContentMaskValue.WrappedValue.IsNull && networkMessageContentMaskValue.StatusCode.IsGood())
                {
                    networkMessageContentMask = (JsonNetworkMessageContentMask)(uint)networkMessageContentMaskValue.Value;
                }
            }
            // A new parameter is built on each call; InitializeConnections merges the ones that
            // compare equal.
            return new WriterGroupParameter(networkMessageContentMask, publishingInterval, keepAliveTime);
        }

        /// <summary>
        /// Returns null when the writer state or id is unreadable, when the writer is disabled, or
        /// when neither the writer nor its group has a queue name.
        /// </summary>
        private static WriterParameter GetWriterParameter(IOpcSession session, ReferenceDescription writerRef, ReferenceDescription writerGroupRef)
        {
            // Writer node id, used as the start of the browse paths and as the owner in GetValue
            // log messages.
            NodeId writerId = writerRef.NodeId.ToNodeId(session.NamespaceUris);
            // Seven paths, taken below by position: queue name, delivery guarantee, writer id,
            // message mask, field mask, key frame count, state.
            List<BrowsePathResult> browsePathResults = session.Translate(writerId, new List<QualifiedName>
            {
                "TransportSettings",
                "QueueName"
            }, new List<QualifiedName>
            {
                "TransportSettings",
                "RequestedDeliveryGuarantee"
            }, new List<QualifiedName>
            {
                "DataSetWriterId"
            }, new List<QualifiedName>
            {
                "MessageSettings",
                "DataSetMessageContentMask"
            }, new List<QualifiedName>
            {
                "DataSetFieldContentMask"
            }, new List<QualifiedName>
            {
                "KeyFrameCount"
            }, new List<QualifiedName>
            {
                "Status",
                "State"
            }).ToList();
            BrowsePathResult queueNameResult = browsePathResults.ElementAt(0);
            BrowsePathResult guaranteeResult = browsePathResults.ElementAt(1);
            BrowsePathResult dataSetWriterIdResult = browsePathResults.ElementAt(2);
            BrowsePathResult messageContentMaskResult = browsePathResults.ElementAt(3);
            BrowsePathResult fieldsMaskResult = browsePathResults.ElementAt(4);
            BrowsePathResult keyFrameCountResult = browsePathResults.ElementAt(5);
            BrowsePathResult stateResult = browsePathResults.ElementAt(6);
            // Only the writer state is required here. Transport settings fall back to the writer
            // group and the masks fall back to their defaults.
            if (stateResult == null || stateResult.StatusCode.IsBad())
            {
                Trace.Error("Failed to get WriterParameter. A BrowsePathResult is null " + writerRef.BrowseName.Name);
                return null;
            }
            if (dataSetWriterIdResult == null || dataSetWriterIdResult.StatusCode.IsBad())
            {
                Trace.Error(string.Format("Mandatory property WriterId is not available for writer {0}", writerRef));
                return null;
            }
            // The writer id must be readable; it is converted to UInt16 when the parameter is
            // built.
            DataValue dataSetWriterIdValue = GetValue(session, dataSetWriterIdResult.Targets[0].TargetId.ToNodeId(session.NamespaceUris), writerId);
            if (dataSetWriterIdValue == null)
            {
                return null;
            }
            DataValue stateValue = GetValue(session, stateResult.Targets[0].TargetId.ToNodeId(session.NamespaceUris), writerId);
            // A missing state value or a Disabled state drops the writer with a warning.
            if (stateValue == null || stateValue.GetValue(PubSubState.Disabled) == PubSubState.Disabled)
            {
                Trace.Warning(string.Format("The writer {0} is disabled!", writerRef));
                return null;
            }
            // Message settings are read only for writers that passed the checks above and always
            // produce a parameter; the transport settings can still reject the writer.
            MessageParameter messageParameter = GetMessageParameter(session, writerRef, keyFrameCountResult, fieldsMaskResult, messageContentMaskResult);
            TransportParameter transportParameter = GetTransportParameter(session, queueNameResult, guaranteeResult, writerRef, writerGroupRef);
            if (transportParameter == null)
            {
                return null;
            }
            // The WriterParameter is given the writer group's node id, not the writer's own.
            return new WriterParameter(writerGroupRef.NodeId.ToNodeId(session.NamespaceUris), dataSetWriterIdValue.WrappedValue.ToUInt16(), messageParameter, transportParameter);
        }

        /// <summary>
        /// Groups the writers of one data set by connection and writer group. For each writer it
        /// resolves the writer group, the group's connection, the group settings and the writer
        /// settings, skipping the writer when a required one fails. Connections and groups that
        /// compare equal are merged, and each connection's KeepAlive is then set to the longest
        /// keep-alive time among its groups.
        /// </summary>
        private static IList<PubSubConnectionDefinition> InitializeConnections(IOpcSession session, IEnumerable<ReferenceDescription> writerList)
        {
            List<PubSubConnectionDefinition> connections = new List<PubSubConnectionDefinition>();
            foreach (ReferenceDescription writer in writerList)
            {
                // Only the first WriterGroupType parent found over an inverse HasDataSetWriter
                // reference is used.
                ReferenceDescription referenceDescription = session.FindMatchingInverse(writer, ReferenceTypeIds.HasDataSetWriter, new NodeId[1] { ObjectTypeIds.WriterGroupType }).FirstOrDefault();
                if (referenceDescription == null)
                {
                    Trace.Error(string.Format("No writerGroup configured for writer {0}", writer));
                    continue;
                }
                // The connection is read, and may have a status written to it, before the writer
                // itself is checked, so a disabled writer still causes these reads.
                ConnectionParameter connectionParameter = GetConnection(session, referenceDescription);
                if (connectionParameter == null)
                {
                    Trace.Error(string.Format("No valid connection configured for writer {0}", writer));
                    continue;
                }
                // A new WriterGroupParameter is built for every writer, even when several writers
                // share a group; the merge below folds them together.
                WriterGroupParameter writerGroupParameter = GetWriterGroupParameter(session, referenceDescription);
                WriterParameter writerParameter = GetWriterParameter(session, writer, referenceDescription);
                if (writerParameter == null)
                {
                    continue;
                }
                // The writer goes into the freshly built group first, which is kept only when no
                // equal group exists yet.
                writerGroupParameter.Writers.Add(writerParameter);
                // Connections are matched with ConnectionParameter.Equals, so writers whose groups
                // sit under one connection share a PubSubConnectionDefinition when Equals reports
                // the separately read parameters as equal.
                PubSubConnectionDefinition existingConnection = connections.FirstOrDefault((PubSubConnectionDefinition connectionDefinition) => connectionDefinition.ConnectionParameter.Equals(connectionParameter));
                if (existingConnection == null)
                {
                    PubSubConnectionDefinition connection = new PubSubConnectionDefinition(new Uri(session.EndpointDescription.EndpointUrl), connectionParameter);
                    connection.WriterGroups.Add(writerGroupParameter);
                    connections.Add(connection);
                    continue;
                }
                WriterGroupParameter existingGroup = existingConnection.WriterGroups.FirstOrDefault((WriterGroupParameter g) => g.Equals(writerGroupParameter));
                if (existingGroup == null)
                {
                    existingConnection.WriterGroups.Add(writerGroupParameter);
                }
                else
                {
                    // An equal group already exists, so the writer joins it and the fresh group is
                    // discarded; two writers of one group end up as one group holding both.
                    existingGroup.Writers.Add(writerParameter);
                }
            }
            // Every connection got a group when it was added, so Max always has a value; groups
            // with 5 s and 10 s keep-alive times give the connection a KeepAlive of 10 s.
            connections.ForEach(delegate (PubSubConnectionDefinition c)
            {
                c.ConnectionParameter.KeepAlive = c.WriterGroups.Select((WriterGroupParameter np) => np.KeepAliveTime).Max();
            });
            return connections;
        }
    }
}
