// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the notifications a subscription delivers, the event arguments and the handler delegates of sessions and subscriptions.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public class DataChange
    {
        public DataMonitoredItem MonitoredItem { get; set; }
        public DataValue Value { get; set; }
        public bool Republish { get; set; }
    }

    public class NewEvent
    {
        public EventMonitoredItem MonitoredItem { get; set; }
        public EventFieldList Event { get; set; }
        public bool Republish { get; set; }

        // The event fields come in the order of the item's select clauses; the field is the one whose
        // browse path ends with the given name. A missing field or a value of another type gives default(T).
        public T Get<T>(QualifiedName browseName)
        {
            SimpleAttributeOperandCollection selectClauses = MonitoredItem.Filter.SelectClauses;

            for (int ii = 0; ii < selectClauses.Count && ii < Event.EventFields.Count; ii++)
            {
                QualifiedNameCollection browsePath = selectClauses[ii].BrowsePath;

                if (browsePath.Count > 0 && browsePath[browsePath.Count - 1] == browseName)
                {
                    return Event.EventFields[ii].Value is T value ? value : default(T);
                }
            }

            return default(T);
        }
    }

    public class DataChangedEventArgs : EventArgs
    {
        public DataChangedEventArgs(List<DataChange> dataChanges)
        {
            DataChanges = dataChanges;
        }

        public List<DataChange> DataChanges { get; private set; }
    }

    public class NewEventsEventArgs : EventArgs
    {
        public NewEventsEventArgs(List<NewEvent> events)
        {
            Events = events;
        }

        public List<NewEvent> Events { get; private set; }
    }

    public class NotificationMessageReceivedEventArgs : EventArgs
    {
        public NotificationMessageReceivedEventArgs(NotificationMessage message, bool republish)
        {
            Message = message;
            Republish = republish;
            Confirmed = true;
        }

        public NotificationMessage Message { get; private set; }
        public bool Republish { get; private set; }

        // A handler clears it to keep the message from being acknowledged.
        public bool Confirmed { get; set; }
    }

    public class MissingSequenceNumberEventArgs : EventArgs
    {
        public MissingSequenceNumberEventArgs(uint sequenceNumber, uint lastNumberInSequence, uint largestSequenceNumber, List<uint> availableSequenceNumbers)
        {
            SequenceNumber = sequenceNumber;
            LastNumberInSequence = lastNumberInSequence;
            LargestSequenceNumber = largestSequenceNumber;
            AvailableSequenceNumbers = availableSequenceNumbers;
        }

        public uint SequenceNumber { get; private set; }
        public uint LastNumberInSequence { get; private set; }
        public uint LargestSequenceNumber { get; private set; }
        public List<uint> AvailableSequenceNumbers { get; private set; }

        // A handler sets it to give up the missing messages and continue after the largest number.
        public bool Reset { get; set; }
    }

    public class SubscriptionStatusChangedEventArgs : EventArgs
    {
        public SubscriptionStatusChangedEventArgs(SubscriptionConnectionStatus currentStatus, SubscriptionConnectionStatus oldStatus, StatusCode error)
        {
            CurrentStatus = currentStatus;
            OldStatus = oldStatus;
            Error = error;
        }

        public SubscriptionConnectionStatus CurrentStatus { get; private set; }
        public SubscriptionConnectionStatus OldStatus { get; private set; }
        public StatusCode Error { get; private set; }
    }

    public class SubscriptionRecreatedEventArgs : EventArgs
    {
        public SubscriptionRecreatedEventArgs()
        {
            NotMappedMonitoredItems = new List<MonitoredItem>();
            RemovedMonitoredItems = new List<MonitoredItem>();
            StatusCodes = new List<StatusCode>();
        }

        public Exception Exception { get; set; }
        public NamespaceTable OldNamespaceUris { get; set; }
        public List<MonitoredItem> NotMappedMonitoredItems { get; private set; }
        public List<MonitoredItem> RemovedMonitoredItems { get; private set; }
        public List<StatusCode> StatusCodes { get; private set; }
        public Dictionary<MonitoredItem, List<MonitoredItem>> RemovedLinks { get; set; }
    }

    public delegate void ServerConnectionStatusUpdateEventHandler(Session sender, ServerConnectionStatusUpdateEventArgs e);
    public delegate void SessionValidationEventHandler(Session sender, SessionValidationEventArgs e);
    public delegate void UpdateEndpointEventHandler(Session sender, UpdateEndpointEventArgs e);
    public delegate void InsecureCredentialsEventHandler(Session sender, InsecureCredentialsEventArgs e);

    public delegate void DataChangedEventHandler(Subscription subscription, DataChangedEventArgs e);
    public delegate void NewEventsEventHandler(Subscription subscription, NewEventsEventArgs e);
    public delegate void SubscriptionStatusChangedEventHandler(Subscription subscription, SubscriptionStatusChangedEventArgs e);
    public delegate void NotificationMessageReceivedEventHandler(Subscription subscription, NotificationMessageReceivedEventArgs e);
    public delegate void MissingSequenceNumberEventHandler(Subscription subscription, MissingSequenceNumberEventArgs e);
    public delegate void SubscriptionRecreatedEventHandler(Subscription subscription, SubscriptionRecreatedEventArgs e);
}
