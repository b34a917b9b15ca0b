using System;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    ///     The node factories CreateDataNode uses for each kind of data info; providers override them for their own node shapes.
    /// </summary>
    public abstract partial class InMemoryStructureProvider
    {
        /// <summary>
        ///     Binds the variable below the parent; without the Writable parameter the node is published read-only.
        /// </summary>
        protected virtual VariableNode CreateVariableDataNode(NodeId parent, IVariableInfo variable)
        {
            if (variable == null)
                throw new ArgumentNullException(nameof(variable));
            var binding = variable.CreateBinding();
            if (!Parameter.Writable)
                binding.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite);
            var variableNode = BindVariable(parent, binding, true) ??
                               throw new InvalidOperationException($"The variable binding {binding} can not bind to a variable node!");
            AddChildrenVariables(variableNode, binding);
            return variableNode;
        }

        /// <summary>
        ///     Creates an object of the component's type and binds the component's properties and parameters.
        /// </summary>
        protected virtual ObjectNode CreateObjectDataNode(NodeId parent, IObjectDataInfo objectDataInfo)
        {
            var objectNode = NodeManager.CreateObject(parent, objectDataInfo.BrowseName,
                objectDataInfo.Component.GetComponentType(), ReferenceToComponentTypeId,
                objectDataInfo.Description == null ? null : new LocalizedText(objectDataInfo.Description),
                objectDataInfo.DisplayName);
            BindVariables(objectNode, objectDataInfo.Component);
            return objectNode;
        }

        /// <summary>
        ///     Creates a FileType object for the file.
        /// </summary>
        protected virtual ObjectNode CreateFileDataNode(NodeId parent, IFileDataInfo fileDataInfo)
        {
            return NodeManager.CreateObject(parent, fileDataInfo.BrowseName, ObjectTypeIds.FileType,
                ReferenceToComponentTypeId,
                fileDataInfo.Description == null ? null : new LocalizedText(fileDataInfo.Description),
                fileDataInfo.DisplayName);
        }

        /// <summary>
        ///     Creates an event notifier object; its UserData is the event binding that routes event and history
        ///     requests to the source, and the parent gets a HasNotifier reference to it.
        /// </summary>
        protected virtual ObjectNode CreateEventDataNode(NodeId parent, IEventDataInfo eventDataInfo)
        {
            var eventNode = NodeManager.CreateObject(parent, eventDataInfo.BrowseName, ObjectTypeIds.BaseObjectType,
                ReferenceToComponentTypeId,
                eventDataInfo.Description == null ? null : new LocalizedText(eventDataInfo.Description),
                eventDataInfo.DisplayName);
            eventNode.UserData = new EventBinding(eventDataInfo);
            eventNode.EventNotifier = eventDataInfo.HistoryEventAccessor == null
                ? EventNotifiers.SubscribeToEvents
                : (byte)(EventNotifiers.SubscribeToEvents | EventNotifiers.HistoryRead);
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, eventNode.NodeId,
                ReferenceTypeIds.HasNotifier, true, parent, true);
            return eventNode;
        }
    }
}
