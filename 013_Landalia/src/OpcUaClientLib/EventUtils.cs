/*
 * Builds an OPC UA event monitored item whose filter selects 22 fixed event fields and lets
 * through notification events and notification-condition events, plus refresh and model-change
 * events when asked, then turns the delivered field lists back into node-state objects.
 * CreateEventMonitoredItem wraps the filter built by CreateEventFilter. The server then delivers
 * each event as an EventFieldList whose field order is the order of the select clauses.
 * GetNotificationConditionState and GetNotificationTypeInstance test field 2, the event type, and
 * return null on a mismatch; otherwise both call GetBaseEventType for fields 0 to 8 before reading
 * their own positions. The readers rely on that clause order, so the clause list and the
 * hard-coded indices must always be changed together.
 */
using Landalia.UaLandaliaRobotics;
using Opc.Ua;
using Opc.Ua.Client;
using System;
using System.Linq;

namespace Landalia.OpcUaClientLib
{
    public static class EventUtils
    {
        /// <summary>
        /// Creates a monitored item for Server-Client events and their conditions
        /// </summary>
        public static MonitoredItem CreateEventMonitoredItem(NodeId eventNotifier, bool withConditionRefreshMessages = false, bool withModelChangedEvents = false )
        {
            // Sampling interval 0 asks for events to be reported as they occur. The queue holds up
            // to 1000 events between publishes, and once it is full the oldest are dropped first.
            // The cast is needed because MonitoredItem.Filter is typed as MonitoringFilter.
            return new MonitoredItem()
            { 
                StartNodeId = eventNotifier,
                AttributeId = Attributes.EventNotifier,
                SamplingInterval = 0,
                QueueSize = 1000,
                DiscardOldest = true,
                Filter = (MonitoringFilter)CreateEventFilter(withConditionRefreshMessages, withModelChangedEvents)
            };
        }

        /// <summary>
        /// Creates Events Filter, which specifies which events (containing which values) the client wants to see
        /// </summary>
        private static EventFilter CreateEventFilter(bool withConditionRefreshMessages = false, bool withModelChangedEvents = false)
        {
            // The select clauses define the values each event carries, and their order defines the
            // positions of those values in EventFieldList.EventFields. The where clause decides
            // which events are sent at all.
            var eventFilter = new EventFilter();

            var selectClauses = new SimpleAttributeOperandCollection();




            // Positions 0 to 8, read by GetBaseEventType in this exact order: Message, EventId,
            // EventType, LocalTime, ReceiveTime, Severity, SourceName, SourceNode, Time. They are
            // resolved against BaseEventType, so every event type can supply them.
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("Message") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("EventId") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("EventType") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("LocalTime") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("ReceiveTime") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("Severity") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("SourceName") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("SourceNode") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("Time") }, TypeDefinitionId = ObjectTypeIds.BaseEventType });


            // Positions 9 to 12 are resolved against the NotificationType node id and are read
            // only by GetNotificationTypeInstance.
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.NotificationCategory }, TypeDefinitionId = LandaliaNodeIds.NotificationTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.NotificationId }, TypeDefinitionId = LandaliaNodeIds.NotificationTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.Parameter }, TypeDefinitionId = LandaliaNodeIds.NotificationTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.TranslationKey }, TypeDefinitionId = LandaliaNodeIds.NotificationTypeNodeId });
            


            // Positions 13 to 18 are resolved against the NotificationConditionType node id and
            // are read only by GetNotificationConditionState. NotificationCategory,
            // NotificationId, Parameter and TranslationKey are selected a second time here because
            // each clause names its own type definition.
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.BlockReaction }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.NotificationCategory }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.NotificationId }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.Parameter }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.StopReaction }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { LandaliaQualifiedNames.TranslationKey }, TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });
            

            
            // Positions 19 and 20 hold ConditionName and Retain from ConditionType, read into the
            // condition state.
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("ConditionName") }, TypeDefinitionId = ObjectTypeIds.ConditionType });
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.Value, BrowsePath = new QualifiedNameCollection { new QualifiedName("Retain") }, TypeDefinitionId = ObjectTypeIds.ConditionType });



            // Position 21 asks for the NodeId attribute with an empty browse path. That returns
            // the node id of the condition object itself rather than one of its properties. It is
            // the 22nd and last field, which is why GetNotificationConditionState checks for a
            // count of 22.
            selectClauses.Add(new SimpleAttributeOperand { AttributeId = Attributes.NodeId, BrowsePath = new QualifiedNameCollection(), TypeDefinitionId = LandaliaNodeIds.NotificationConditionTypeNodeId });

            // Adding, removing or reordering any clause above shifts every later position and
            // breaks the indices used by the readers below.
            eventFilter.SelectClauses = selectClauses;

            // Content filter elements refer to each other by their index in the element collection
            // built further down, not by their variable names. The resulting tree is: index 0 =
            // OR(index 1, index 2); index 1 = OR(condition type, notification type); index 2 =
            // OR(model-change slot, index 6); index 6 = OR(refresh-start slot, refresh-end slot).
            var whereClause = new ContentFilter();

            // Ends up at index 0, the root of the tree, and ORs the results of indices 1 and 2.
            var element1 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.Or,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new ElementOperand { Index = 1 }), new ExtensionObject(new ElementOperand { Index = 2 }) }
            };


            // Ends up at index 1 and ORs indices 3 and 4, which hold element6
            // (NotificationConditionType) and element5 (NotificationType).
            var element2 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.Or,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new ElementOperand { Index = 3 }), new ExtensionObject(new ElementOperand { Index = 4 }) }
            };

            // Ends up at index 2 and ORs index 5 (element9, the model-change slot) with index 6
            // (element4, the refresh pair).
            var element3 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.Or,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new ElementOperand { Index = 5 }), new ExtensionObject(new ElementOperand { Index = 6 }) }
            };
            // Ends up at index 6 and ORs index 7 (element8) with index 8 (element7).
            var element4 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.Or,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new ElementOperand { Index = 7 }), new ExtensionObject(new ElementOperand { Index = 8 }) }
            };
            var element5 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = LandaliaNodeIds.NotificationTypeNodeId }) }
            };
            var element6 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = LandaliaNodeIds.NotificationConditionTypeNodeId }) }
            };
            // Without the refresh option, both refresh slots hold an OfType test on the literal
            // 17725u. Every index the OR elements point to therefore exists, and the tree keeps
            // the same shape whatever the flags are.
            var element7 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = 17725u }) }
            };
            var element8 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = 17725u }) }
            };

            // With the flag set, the two slots test for the standard RefreshEndEventType and
            // RefreshStartEventType. Those events then pass the filter and bracket a condition
            // refresh.
            if (withConditionRefreshMessages)
            {

                element7 = new ContentFilterElement
                {
                    FilterOperator = FilterOperator.OfType,
                    FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = ObjectTypes.RefreshEndEventType }) }

                };

                element8 = new ContentFilterElement
                {
                    FilterOperator = FilterOperator.OfType,
                    FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = ObjectTypes.RefreshStartEventType }) }
                
                };


            }

            // The model-change slot uses the same literal placeholder unless
            // withModelChangedEvents is set.
            var element9 = new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = 17725u }) }
            };

            if (withModelChangedEvents)
            {
                // GeneralModelChangeEventType events then also pass the filter through index 5.
                element9 = new ContentFilterElement
                {
                    FilterOperator = FilterOperator.OfType,
                    FilterOperands = new ExtensionObjectCollection { new ExtensionObject(new LiteralOperand { Value = ObjectTypes.GeneralModelChangeEventType }) }
                };


            }

            // An element's position in this array is its index, so this order must match the
            // ElementOperand indices above. For example, element6 placed fourth becomes index 3,
            // which element2 references.
            var filterElement = new ContentFilterElementCollection(new ContentFilterElement[] {
                element1,
                element2,
                element3,
                element6,
                element5,
                element9,
                element4,
                element8,
                element7
            });



            whereClause.Elements = filterElement;
            eventFilter.WhereClause = whereClause;

            return eventFilter;
        }




        /// <summary>
        /// Checks if the Event is of type NotificationConditionState, and if so convert the EventFieldList data to NotificationConditionState
        /// </summary>
        public static NotificationConditionState GetNotificationConditionState(EventFieldList eventFields)
        {
            /* First we check whether values[2] holds the NotificationConditionType node id and whether the EventFieldList
             * holds all 22 values. If not, this is not a NotificationConditionState and null is returned.
             */

            var eventType = eventFields.EventFields[2];
            // Field 2 holds EventType because of the select clause order. A count other than 22
            // means the field list does not follow the layout built by CreateEventFilter.
            if (!eventType.Value.Equals(LandaliaNodeIds.NotificationConditionTypeNodeId) || eventFields.EventFields.Count != 22)
            {
                return null;

            }

            // Fields 0 to 8 are decoded once and copied into the derived state below.
            BaseEventState baseEventState = GetBaseEventType(eventFields);

            var outputArgument = new NotificationConditionState(null)
            {
                Message = baseEventState.Message,
                EventId = baseEventState.EventId,
                EventType = baseEventState.EventType,
                LocalTime = baseEventState.LocalTime,
                ReceiveTime = baseEventState.ReceiveTime,
                Severity = baseEventState.Severity,
                SourceName = baseEventState.SourceName,
                SourceNode = baseEventState.SourceNode,
                Time = baseEventState.Time
            };


            var values = eventFields.EventFields;

            // Each value is wrapped in a new PropertyState with no parent. A missing value becomes
            // an empty string, so callers never get a null Value for these text properties.
            outputArgument.BlockReaction = values[13].Value != null ? new PropertyState<string>(null) { Value = (string)values[13].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.NotificationCategory = values[14].Value != null ? new PropertyState<string>(null) { Value = (string)values[14].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.NotificationId = values[15].Value != null ? new PropertyState<string>(null) { Value = (string)values[15].Value } : new PropertyState<string>(null) { Value = "" };
            // Parameter is expected as a string array. When it is null, an empty array is used, so
            // callers can enumerate it without checking.
            outputArgument.Parameter = values[16].Value != null ? new PropertyState<string[]>(null) { Value = (string[])values[16].Value } : new PropertyState<string[]>(null) { Value = Array.Empty<string>() };
            outputArgument.StopReaction = values[17].Value != null ? new PropertyState<string>(null) { Value = (string)values[17].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.TranslationKey = values[18].Value != null ? new PropertyState<string>(null) { Value = (string)values[18].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.ConditionName = values[19].Value != null ? new PropertyState<string>(null) { Value = (string)values[19].Value } : new PropertyState<string>(null) { Value = "" };
            // A missing Retain value is treated as false.
            outputArgument.Retain = values[20].Value != null ? new PropertyState<bool>(null) { Value = (bool)values[20].Value } : new PropertyState<bool>(null) { Value = false };
            // Unlike the other fields there is no fallback here: a null value leaves NodeId null.
            outputArgument.NodeId = (NodeId)values[21].Value;

            // Writes the raw node id and whether it was null to the SDK trace log.
            Utils.Trace("values[21] = " + values[21].Value?.ToString() + " == null: " + string.Format("{0}", values[21].Value == null));

            return outputArgument;

        }



        /// <summary>
        /// Checks if the Event is of type NotificationState, and if so convert the EventFieldList data to NotificationState
        /// </summary>
        public static NotificationState GetNotificationTypeInstance(EventFieldList eventFields)
        {
            /* First we check whether values[2] holds the NotificationType node id. If not, this is not a NotificationState
             * and null is returned.
             */

            var eventType = eventFields.EventFields[2];
            // Only the event type is checked here, not the field count. Fields 9 to 12 are read
            // from the same 22-field layout.
            if (!(eventType.Value).Equals(LandaliaNodeIds.NotificationTypeNodeId))
            {
                return null;

            }

            BaseEventState baseEventState = GetBaseEventType(eventFields);


            var outputArgument = new NotificationState(null)
            {
                Message = baseEventState.Message,
                EventId = baseEventState.EventId,
                EventType = baseEventState.EventType,
                LocalTime = baseEventState.LocalTime,
                ReceiveTime = baseEventState.ReceiveTime,
                Severity = baseEventState.Severity,
                SourceName = baseEventState.SourceName,
                SourceNode = baseEventState.SourceNode,
                Time = baseEventState.Time
            };


            var values = eventFields.EventFields;
            // The fields read here (9 to 12) are the ones selected against NotificationType, not
            // the condition-type copies at 13 to 18. Null values fall back to empty strings and an
            // empty array, as in the condition reader.
            outputArgument.NotificationCategory = values[9].Value != null ? new PropertyState<string>(null) { Value = (string)values[9].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.NotificationId = values[10].Value != null ? new PropertyState<string>(null) { Value = (string)values[10].Value } : new PropertyState<string>(null) { Value = "" };
            outputArgument.Parameter = values[11].Value != null ? new PropertyState<string[]>(null) { Value = (string[])values[11].Value } : new PropertyState<string[]>(null) { Value = Array.Empty<string>() };
            outputArgument.TranslationKey = values[12].Value != null ? new PropertyState<string>(null) { Value = (string)values[12].Value } : new PropertyState<string>(null) { Value = "" };


            return outputArgument;

        }


         /// <summary>
         /// Decodes fields 0 to 8 into a parentless BaseEventState that both public readers copy
         /// from. The casts assume the server sends each field with its standard OPC UA data type.
         /// </summary>
         private static BaseEventState GetBaseEventType(EventFieldList eventFields)
        {
            var values = eventFields.EventFields;

            var outputArgument = new BaseEventState(null);

            // A missing message becomes LocalizedText.Null rather than a null reference.
            outputArgument.Message = values[0].Value != null ? new PropertyState<LocalizedText>(null) { Value = (LocalizedText)values[0].Value } : new PropertyState<LocalizedText>(null) { Value = LocalizedText.Null };
            // A missing EventId leaves the property with its default, unset value.
            outputArgument.EventId = values[1].Value != null ? new PropertyState<byte[]>(null) { Value = (byte[])values[1].Value } : new PropertyState<byte[]>(null);
            outputArgument.EventType = values[2].Value != null ? new PropertyState<NodeId>(null) { Value = (NodeId)values[2].Value } : new PropertyState<NodeId>(null) { Value = NodeId.Null };
            // LocalTime arrives wrapped in an ExtensionObject. The body is used only when it is a
            // TimeZoneDataType; otherwise the property is left unset.
            outputArgument.LocalTime = (values[3].Value as ExtensionObject)?.Body as TimeZoneDataType != null ? new PropertyState<TimeZoneDataType>(null) { Value = (TimeZoneDataType)(values[3].Value as ExtensionObject)?.Body } : new PropertyState<TimeZoneDataType>(null);
            // Missing timestamps become DateTime.MinValue, here and for Time below.
            outputArgument.ReceiveTime = values[4].Value != null ? new PropertyState<DateTime>(null) { Value = (DateTime)values[4].Value } : new PropertyState<DateTime>(null) { Value = DateTime.MinValue };
            // The cast to ushort unboxes the value, so it succeeds only when the field holds a
            // boxed ushort. A missing Severity leaves the default.
            outputArgument.Severity = values[5].Value != null ? new PropertyState<ushort>(null) { Value = (ushort)values[5].Value } : new PropertyState<ushort>(null);
            outputArgument.SourceName = values[6].Value != null ? new PropertyState<string>(null) { Value = (string)values[6].Value } : new PropertyState<string>(null) { Value = "" };
            // A missing SourceNode becomes NodeId.Null, and a missing SourceName becomes an empty
            // string on the line above.
            outputArgument.SourceNode = values[7].Value != null ? new PropertyState<NodeId>(null) { Value = (NodeId)values[7].Value } : new PropertyState<NodeId>(null) { Value = NodeId.Null };
            outputArgument.Time = values[8].Value != null ? new PropertyState<DateTime>(null) { Value = (DateTime)values[8].Value } : new PropertyState<DateTime>(null) { Value = DateTime.MinValue };
            return outputArgument;
        }
    }
}
