// Stand-in for the OPC UA server SDK (NormeTra.UaServer): finite state machine models.
using System;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    [UaTypeDefinition(NodeId = 2760, NamespaceUri = Namespaces.OpcUa)]
    public class FiniteStateVariableModel : BaseDataVariableModel
    {
        public FiniteStateVariableModel() : this(null)
        {
        }

        public FiniteStateVariableModel(FiniteStateVariableModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                Id = template.Id;
                Number = template.Number;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new LocalizedText Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public NodeId Id { get; set; }

        public uint Number { get; set; }
    }

    [UaTypeDefinition(NodeId = 2767, NamespaceUri = Namespaces.OpcUa)]
    public class FiniteTransitionVariableModel : BaseDataVariableModel
    {
        public FiniteTransitionVariableModel() : this(null)
        {
        }

        public FiniteTransitionVariableModel(FiniteTransitionVariableModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                Id = template.Id;
                Number = template.Number;
                TransitionTime = template.TransitionTime;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new LocalizedText Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public NodeId Id { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint Number { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public DateTime TransitionTime { get; set; }
    }

    [UaTypeDefinition(NodeId = 2771, NamespaceUri = Namespaces.OpcUa)]
    public class FiniteStateMachineModel : BaseObjectModel
    {
        public FiniteStateMachineModel() : this(null)
        {
        }

        public FiniteStateMachineModel(FiniteStateMachineModel template) : base(template)
        {
            CurrentState = new FiniteStateVariableModel(template?.CurrentState);
            if (template != null)
            {
                LastTransition = template.LastTransition == null ? null : new FiniteTransitionVariableModel(template.LastTransition);
                AvailableStates = (NodeId[])template.AvailableStates?.Clone();
                AvailableTransitions = (NodeId[])template.AvailableTransitions?.Clone();
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public FiniteStateVariableModel CurrentState { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public FiniteTransitionVariableModel LastTransition { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public NodeId[] AvailableStates { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public NodeId[] AvailableTransitions { get; set; }
    }
}
