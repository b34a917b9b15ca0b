// Stand-in for the OPC UA server SDK (NormeTra.UaServer): an event instance as a set of fields addressed by browse path.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class GenericEvent
    {
        private readonly Dictionary<string, Variant> m_fields = new Dictionary<string, Variant>();

        public GenericEvent(FilterManager manager)
        {
            Manager = manager;
        }

        public FilterManager Manager { get; private set; }
        public INodeAccessInfo NodeAccessInfo { get; set; }
        public byte[] EventId => Get<byte[]>("EventId");
        public NodeId EventType => Get<NodeId>("EventType");
        public NodeId SourceNode => Get<NodeId>("SourceNode");
        public string SourceName => Get<string>("SourceName");
        public LocalizedText Message => Get<LocalizedText>("Message");
        public ushort Severity => Get<ushort>("Severity");

        public DateTime Time
        {
            get { return Get<DateTime>("Time"); }
            set { m_fields["Time"] = new Variant(value); }
        }

        /// Sets the fields of BaseEventType; a new EventId is made when none is given.
        public void Initialize(byte[] eventId, NodeId eventType, NodeId sourceNode, string sourceName, EventSeverity severity, LocalizedText message)
        {
            DateTime now = DateTime.UtcNow;
            m_fields["EventId"] = new Variant(eventId ?? Guid.NewGuid().ToByteArray());
            m_fields["EventType"] = new Variant(eventType);
            m_fields["SourceNode"] = new Variant(sourceNode);
            m_fields["SourceName"] = new Variant(sourceName);
            m_fields["Time"] = new Variant(now);
            m_fields["ReceiveTime"] = new Variant(now);
            m_fields["Message"] = new Variant((object)message);
            m_fields["Severity"] = new Variant((ushort)severity);
        }

        /// The path of a field directly below the event (browse names joined by '/').
        public string ToPath(QualifiedName browseName)
        {
            return AbsoluteName.ToString(new[] { browseName });
        }

        public void Set(string browsePath, object value)
        {
            if (browsePath == null)
            {
                throw new ArgumentNullException(nameof(browsePath));
            }

            lock (m_fields)
            {
                m_fields[browsePath] = value is Variant variant ? variant : new Variant(value);
            }
        }

        /// Sets a field by the handle the FilterManager gave for its path.
        public void Set(int fieldHandle, object value)
        {
            string path = Manager?.GetFieldPath(fieldHandle);
            if (path != null)
            {
                Set(path, value);
            }
        }

        /// The value of the field the select clause names (Variant.Null when the event has no such field).
        public Variant Get(SimpleAttributeOperand clause)
        {
            if (clause == null || clause.BrowsePath == null || clause.BrowsePath.Count == 0)
            {
                return clause != null && clause.AttributeId == Attributes.NodeId ? Get("ConditionId") : Variant.Null;
            }

            return Get(AbsoluteName.ToString(clause.BrowsePath));
        }

        internal Variant Get(string browsePath)
        {
            lock (m_fields)
            {
                Variant value;
                if (m_fields.TryGetValue(browsePath, out value))
                {
                    return value;
                }

                // fields of other namespaces are also found by their plain name.
                foreach (KeyValuePair<string, Variant> field in m_fields)
                {
                    int colon = field.Key.IndexOf(':');
                    if (colon > 0 && field.Key.Substring(colon + 1) == browsePath)
                    {
                        return field.Value;
                    }
                }
            }

            return Variant.Null;
        }

        /// True for the server itself, or when the event's access info lets the session read its source (the project's
        /// access rules grant no separate event right).
        internal bool IsVisibleTo(RequestContext context)
        {
            if (context == null || context.IsDefaultServerContext || NodeAccessInfo == null)
            {
                return true;
            }

            return NodeAccessInfo.HasAccess(PermissionType.Read, context.ScopeIds, context.SecurityMode);
        }

        private T Get<T>(string name)
        {
            object value = Get(name).Value;
            return value is T typed ? typed : default(T);
        }
    }
}
