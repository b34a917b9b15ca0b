// Stand-in for the OPC UA server SDK (NormeTra.UaServer): event and condition models that produce GenericEvents.
using System;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    [UaTypeDefinition(NodeId = 2041, NamespaceUri = Namespaces.OpcUa)]
    public class BaseEventModel
    {
        public BaseEventModel() : this(null)
        {
        }

        public BaseEventModel(BaseEventModel template)
        {
            if (template != null)
            {
                EventId = (byte[])template.EventId?.Clone();
                EventType = template.EventType;
                SourceNode = template.SourceNode;
                SourceName = template.SourceName;
                Time = template.Time;
                ReceiveTime = template.ReceiveTime;
                Message = template.Message;
                Severity = template.Severity;
                NodeAccessInfo = template.NodeAccessInfo;
                LocalTime = template.LocalTime;
            }
        }

        public byte[] EventId { get; set; }
        public NodeId EventType { get; set; }
        public NodeId SourceNode { get; set; }
        public string SourceName { get; set; }
        public DateTime Time { get; set; }
        public DateTime ReceiveTime { get; set; }
        public LocalizedText Message { get; set; }
        public ushort Severity { get; set; }
        public INodeAccessInfo NodeAccessInfo { get; set; }
        public TimeZoneDataType LocalTime { get; set; }

        public GenericEvent CreateEvent(FilterManager manager)
        {
            return CreateEvent(manager, false);
        }

        /// Builds the event from the base fields and UpdateEvent; a new EventId is made unless reuseEventId is set and one exists.
        public GenericEvent CreateEvent(FilterManager manager, bool reuseEventId)
        {
            if (!reuseEventId || EventId == null)
            {
                EventId = Guid.NewGuid().ToByteArray();
            }

            GenericEvent e = new GenericEvent(manager) { NodeAccessInfo = NodeAccessInfo };
            UpdateEvent(e);
            return e;
        }

        public virtual void UpdateEvent(GenericEvent e)
        {
            e.Initialize(EventId, EventType, SourceNode, SourceName, (EventSeverity)Severity, Message);
            e.Time = Time == DateTime.MinValue ? DateTime.UtcNow : Time;
            e.Set("ReceiveTime", ReceiveTime == DateTime.MinValue ? DateTime.UtcNow : ReceiveTime);
            if (LocalTime != null)
            {
                e.Set("LocalTime", LocalTime);
            }
        }
    }

    public class TwoStateVariableModel
    {
        public LocalizedText Value { get; set; }
        public bool Id { get; set; }
        public DateTime TransitionTime { get; set; }
        public DateTime EffectiveTransitionTime { get; set; }
    }

    public class ConditionVariableModel<T>
    {
        public T Value { get; set; }
        public DateTime SourceTimestamp { get; set; }
    }

    [UaTypeDefinition(NodeId = 2782, NamespaceUri = Namespaces.OpcUa)]
    public class ConditionModel : BaseEventModel
    {
        public ConditionModel() : this(null)
        {
        }

        public ConditionModel(ConditionModel template) : base(template)
        {
            EnabledState = new TwoStateVariableModel { Value = "Enabled", Id = true };
            LastSeverity = new ConditionVariableModel<ushort>();
            Quality = new ConditionVariableModel<StatusCode> { Value = StatusCodes.Good };
            Comment = new ConditionVariableModel<LocalizedText>();

            if (template != null)
            {
                NodeId = template.NodeId;
                ConditionClassId = template.ConditionClassId;
                ConditionClassName = template.ConditionClassName;
                ConditionName = template.ConditionName;
                BranchId = template.BranchId;
                Retain = template.Retain;
                EnabledState = new TwoStateVariableModel { Value = template.EnabledState.Value, Id = template.EnabledState.Id, TransitionTime = template.EnabledState.TransitionTime, EffectiveTransitionTime = template.EnabledState.EffectiveTransitionTime };
                LastSeverity = new ConditionVariableModel<ushort> { Value = template.LastSeverity.Value, SourceTimestamp = template.LastSeverity.SourceTimestamp };
                ClientUserId = template.ClientUserId;
            }
        }

        public NodeId NodeId { get; set; }
        public NodeId ConditionClassId { get; set; }
        public LocalizedText ConditionClassName { get; set; }
        public string ConditionName { get; set; }
        public NodeId BranchId { get; set; }
        public bool Retain { get; set; }
        public TwoStateVariableModel EnabledState { get; set; }
        public ConditionVariableModel<StatusCode> Quality { get; set; }
        public ConditionVariableModel<ushort> LastSeverity { get; set; }
        public ConditionVariableModel<LocalizedText> Comment { get; set; }
        public string ClientUserId { get; set; }

        public virtual StatusCode Enable(RequestContext context)
        {
            return SetEnabledState(true);
        }

        public virtual StatusCode Disable(RequestContext context)
        {
            return SetEnabledState(false);
        }

        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);
            e.Set("ConditionId", NodeId);
            e.Set("ConditionClassId", ConditionClassId);
            e.Set("ConditionClassName", ConditionClassName);
            e.Set("ConditionName", ConditionName);
            e.Set("BranchId", BranchId ?? NodeId.Null);
            e.Set("Retain", Retain);
            e.Set("EnabledState", EnabledState.Value);
            e.Set("EnabledState/Id", EnabledState.Id);
            e.Set("Quality", Quality.Value);
            e.Set("LastSeverity", LastSeverity.Value);
            e.Set("Comment", Comment.Value);
            e.Set("ClientUserId", ClientUserId);
        }

        private StatusCode SetEnabledState(bool enabled)
        {
            if (EnabledState.Id == enabled)
            {
                return enabled ? ServerStatusCodes.BadConditionAlreadyEnabled : ServerStatusCodes.BadConditionAlreadyDisabled;
            }

            EnabledState.Id = enabled;
            EnabledState.Value = enabled ? "Enabled" : "Disabled";
            EnabledState.TransitionTime = DateTime.UtcNow;
            return StatusCodes.Good;
        }
    }

    [UaTypeDefinition(NodeId = 2881, NamespaceUri = Namespaces.OpcUa)]
    public class AcknowledgeableConditionModel : ConditionModel
    {
        public AcknowledgeableConditionModel() : this(null)
        {
        }

        public AcknowledgeableConditionModel(AcknowledgeableConditionModel template) : base(template)
        {
            AckedState = new TwoStateVariableModel { Value = "Acknowledged", Id = true };
            ConfirmedState = new TwoStateVariableModel { Value = "Confirmed", Id = true };
            if (template != null)
            {
                AckedState = new TwoStateVariableModel { Value = template.AckedState.Value, Id = template.AckedState.Id };
                ConfirmedState = new TwoStateVariableModel { Value = template.ConfirmedState.Value, Id = template.ConfirmedState.Id };
            }
        }

        public TwoStateVariableModel AckedState { get; set; }
        public TwoStateVariableModel ConfirmedState { get; set; }

        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);
            e.Set("AckedState", AckedState.Value);
            e.Set("AckedState/Id", AckedState.Id);
            e.Set("ConfirmedState", ConfirmedState.Value);
            e.Set("ConfirmedState/Id", ConfirmedState.Id);
        }
    }

    [UaTypeDefinition(NodeId = 2915, NamespaceUri = Namespaces.OpcUa)]
    public class AlarmConditionModel : AcknowledgeableConditionModel
    {
        public AlarmConditionModel() : this(null)
        {
        }

        public AlarmConditionModel(AlarmConditionModel template) : base(template)
        {
            ActiveState = new TwoStateVariableModel { Value = "Inactive", Id = false };
            if (template != null)
            {
                ActiveState = new TwoStateVariableModel { Value = template.ActiveState.Value, Id = template.ActiveState.Id };
                InputNode = template.InputNode;
            }
        }

        public TwoStateVariableModel ActiveState { get; set; }
        public NodeId InputNode { get; set; }

        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);
            e.Set("ActiveState", ActiveState.Value);
            e.Set("ActiveState/Id", ActiveState.Id);
            e.Set("InputNode", InputNode);
        }
    }

    public class StateVariableModel
    {
        public LocalizedText Value { get; set; }
        public NodeId Id { get; set; }
        public uint Number { get; set; }
    }

    public class TransitionVariableModel
    {
        public LocalizedText Value { get; set; }
        public NodeId Id { get; set; }
        public uint Number { get; set; }
        public DateTime? TransitionTime { get; set; }
    }

    [UaTypeDefinition(NodeId = 2311, NamespaceUri = Namespaces.OpcUa)]
    public class TransitionEventModel : BaseEventModel
    {
        public TransitionEventModel() : this(null)
        {
        }

        public TransitionEventModel(TransitionEventModel template) : base(template)
        {
            Transition = new TransitionVariableModel();
            FromState = new StateVariableModel();
            ToState = new StateVariableModel();
            if (template != null)
            {
                Transition = new TransitionVariableModel { Value = template.Transition.Value, Id = template.Transition.Id, Number = template.Transition.Number, TransitionTime = template.Transition.TransitionTime };
                FromState = new StateVariableModel { Value = template.FromState.Value, Id = template.FromState.Id, Number = template.FromState.Number };
                ToState = new StateVariableModel { Value = template.ToState.Value, Id = template.ToState.Id, Number = template.ToState.Number };
            }
        }

        public TransitionVariableModel Transition { get; set; }
        public StateVariableModel FromState { get; set; }
        public StateVariableModel ToState { get; set; }

        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);
            e.Set("Transition", Transition.Value);
            e.Set("Transition/Id", Transition.Id);
            e.Set("FromState", FromState.Value);
            e.Set("FromState/Id", FromState.Id);
            e.Set("ToState", ToState.Value);
            e.Set("ToState/Id", ToState.Id);
        }
    }
}
