// Stand-in for the OPC UA client SDK (NormeTra.UaClient): monitored items of a subscription (data and event items) and the event filter of an event item.
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public abstract class MonitoredItem
    {
        protected MonitoredItem(NodeId nodeId, uint attributeId)
        {
            NodeId = nodeId;
            AttributeId = attributeId;
            SamplingInterval = -1;
            QueueSize = 1;
            DiscardOldest = true;
            MonitoringMode = MonitoringMode.Reporting;
            TimestampsToReturn = TimestampsToReturn.Both;
        }

        public NodeId NodeId { get; set; }
        public uint AttributeId { get; set; }
        public double SamplingInterval { get; set; }
        public uint QueueSize { get; set; }
        public bool DiscardOldest { get; set; }
        public MonitoringMode MonitoringMode { get; set; }
        public object UserData { get; set; }

        public uint ClientHandle { get; set; }
        public uint ServerHandle { get; set; }
        public Subscription Subscription { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        public StatusCode LastError { get; set; }
        public MonitoringFilterResult LastFilterError { get; set; }
        public double CurrentSamplingInterval { get; set; }
        public uint CurrentQueueSize { get; set; }
        public bool CurrentDiscardOldest { get; set; }
        public MonitoringMode CurrentMonitoringMode { get; set; }

        // Writes the settings and the state the server revised, in the order LoadAll reads them.
        public virtual void SaveAll(BinaryEncoder encoder)
        {
            encoder.PushNamespace("http://opcfoundation.org/UA/");
            encoder.WriteNodeId("NodeId", NodeId);
            encoder.WriteUInt32("AttributeId", AttributeId);
            encoder.WriteDouble("SamplingInterval", SamplingInterval);
            encoder.WriteUInt32("QueueSize", QueueSize);
            encoder.WriteBoolean("DiscardOldest", DiscardOldest);
            encoder.WriteInt32("MonitoringMode", (int)MonitoringMode);
            encoder.WriteInt32("TimestampsToReturn", (int)TimestampsToReturn);
            encoder.WriteUInt32("ClientHandle", ClientHandle);
            encoder.WriteUInt32("ServerHandle", ServerHandle);
            encoder.WriteDouble("CurrentSamplingInterval", CurrentSamplingInterval);
            encoder.WriteUInt32("CurrentQueueSize", CurrentQueueSize);
            encoder.WriteBoolean("CurrentDiscardOldest", CurrentDiscardOldest);
            encoder.WriteInt32("CurrentMonitoringMode", (int)CurrentMonitoringMode);
            encoder.PopNamespace();
        }

        public virtual void LoadAll(BinaryDecoder decoder)
        {
            decoder.PushNamespace("http://opcfoundation.org/UA/");
            NodeId = decoder.ReadNodeId("NodeId");
            AttributeId = decoder.ReadUInt32("AttributeId");
            SamplingInterval = decoder.ReadDouble("SamplingInterval");
            QueueSize = decoder.ReadUInt32("QueueSize");
            DiscardOldest = decoder.ReadBoolean("DiscardOldest");
            MonitoringMode = (MonitoringMode)decoder.ReadInt32("MonitoringMode");
            TimestampsToReturn = (TimestampsToReturn)decoder.ReadInt32("TimestampsToReturn");
            ClientHandle = decoder.ReadUInt32("ClientHandle");
            ServerHandle = decoder.ReadUInt32("ServerHandle");
            CurrentSamplingInterval = decoder.ReadDouble("CurrentSamplingInterval");
            CurrentQueueSize = decoder.ReadUInt32("CurrentQueueSize");
            CurrentDiscardOldest = decoder.ReadBoolean("CurrentDiscardOldest");
            CurrentMonitoringMode = (MonitoringMode)decoder.ReadInt32("CurrentMonitoringMode");
            decoder.PopNamespace();
        }
    }

    public class DataMonitoredItem : MonitoredItem
    {
        public DataMonitoredItem(NodeId nodeId) : this(nodeId, Attributes.Value)
        {
        }

        public DataMonitoredItem(NodeId nodeId, uint attributeId) : base(nodeId, attributeId)
        {
            DataChangeTrigger = DataChangeTrigger.StatusValue;
            DeadbandType = DeadbandType.None;
        }

        public string IndexRange { get; set; }
        public QualifiedName DataEncoding { get; set; }
        public DataChangeTrigger DataChangeTrigger { get; set; }
        public DeadbandType DeadbandType { get; set; }
        public double Deadband { get; set; }
        public DataValue LastValue { get; set; }
        public DataChangeTrigger CurrentDataChangeTrigger { get; set; }
        public DeadbandType CurrentDeadbandType { get; set; }
        public double CurrentDeadband { get; set; }

        public override void SaveAll(BinaryEncoder encoder)
        {
            base.SaveAll(encoder);
            encoder.PushNamespace("http://opcfoundation.org/UA/");
            encoder.WriteString("IndexRange", IndexRange);
            encoder.WriteQualifiedName("DataEncoding", DataEncoding);
            encoder.WriteInt32("DataChangeTrigger", (int)DataChangeTrigger);
            encoder.WriteInt32("DeadbandType", (int)DeadbandType);
            encoder.WriteDouble("Deadband", Deadband);
            encoder.WriteInt32("CurrentDataChangeTrigger", (int)CurrentDataChangeTrigger);
            encoder.WriteInt32("CurrentDeadbandType", (int)CurrentDeadbandType);
            encoder.WriteDouble("CurrentDeadband", CurrentDeadband);
            encoder.PopNamespace();
        }

        public override void LoadAll(BinaryDecoder decoder)
        {
            base.LoadAll(decoder);
            decoder.PushNamespace("http://opcfoundation.org/UA/");
            IndexRange = decoder.ReadString("IndexRange");
            DataEncoding = decoder.ReadQualifiedName("DataEncoding");
            DataChangeTrigger = (DataChangeTrigger)decoder.ReadInt32("DataChangeTrigger");
            DeadbandType = (DeadbandType)decoder.ReadInt32("DeadbandType");
            Deadband = decoder.ReadDouble("Deadband");
            CurrentDataChangeTrigger = (DataChangeTrigger)decoder.ReadInt32("CurrentDataChangeTrigger");
            CurrentDeadbandType = (DeadbandType)decoder.ReadInt32("CurrentDeadbandType");
            CurrentDeadband = decoder.ReadDouble("CurrentDeadband");
            decoder.PopNamespace();
        }
    }

    public class EventMonitoredItem : MonitoredItem
    {
        public EventMonitoredItem(NodeId notifier) : base(notifier, Attributes.EventNotifier)
        {
            SamplingInterval = 0;
            QueueSize = 0;
            Filter = new ItemEventFilter(null);
        }

        public ItemEventFilter Filter { get; set; }
        public EventFilterResult FilterErrors { get; set; }

        public override void SaveAll(BinaryEncoder encoder)
        {
            base.SaveAll(encoder);
            encoder.PushNamespace("http://opcfoundation.org/UA/");
            encoder.WriteEncodeableArray("SelectClauses", Filter.SelectClauses.ToArray<IEncodeable>(), typeof(SimpleAttributeOperand));
            encoder.WriteEncodeableArray("WhereClauses", Filter.WhereClauses.ToArray<IEncodeable>(), typeof(ContentFilterElement));
            encoder.PopNamespace();
        }

        public override void LoadAll(BinaryDecoder decoder)
        {
            base.LoadAll(decoder);
            decoder.PushNamespace("http://opcfoundation.org/UA/");
            Filter = new ItemEventFilter(null);
            Filter.SelectClauses.AddRange((SimpleAttributeOperand[])decoder.ReadEncodeableArray("SelectClauses", typeof(SimpleAttributeOperand)));
            Filter.WhereClauses.AddRange((ContentFilterElement[])decoder.ReadEncodeableArray("WhereClauses", typeof(ContentFilterElement)));
            decoder.PopNamespace();
        }
    }

    public class ItemEventFilter
    {
        public ItemEventFilter(NamespaceTable namespaceUris)
        {
            NamespaceUris = namespaceUris;
            SelectClauses = new SelectClauseCollection();
            WhereClauses = new ContentFilterElementCollection();
        }

        public NamespaceTable NamespaceUris { get; private set; }
        public SelectClauseCollection SelectClauses { get; private set; }
        public ContentFilterElementCollection WhereClauses { get; private set; }
    }

    // The fields an event item reports; a field is named by its browse path from an event type.
    public class SelectClauseCollection : SimpleAttributeOperandCollection
    {
        public void Add(QualifiedName browseName)
        {
            Add(ObjectTypeIds.BaseEventType, new QualifiedName[] { browseName });
        }

        public void Add(NodeId typeDefinitionId, QualifiedName[] browsePath)
        {
            Add(new SimpleAttributeOperand()
            {
                TypeDefinitionId = typeDefinitionId,
                BrowsePath = new QualifiedNameCollection(browsePath),
                // An empty path selects the event's node itself: its NodeId (a condition's id).
                AttributeId = browsePath.Length == 0 ? Attributes.NodeId : Attributes.Value
            });
        }
    }
}
