/*
 * Copies the fields that the triggered-file event filter selects out of one event into read-only
 * properties. ResultId is looked up in the namespace index passed in, and every other field in the
 * default namespace.
 */
namespace Landalia.OpcUaPublisher.DataSources.TriggeredFile
{
    using NormeTra.UaBase;
    using NormeTra.UaClient;

    public class ResultMessage
    {
        /// <summary>
        /// The index must be the one the event filter used for ResultId, or the lookup names a
        /// field that was not selected.
        /// </summary>
        public ResultMessage(NewEvent newEvent, ushort landaliaRoboticsNamespaceIndex)
        {
            ResultId = newEvent.Get<NodeId>(new QualifiedName("ResultId", landaliaRoboticsNamespaceIndex));
            EventId = newEvent.Get<byte[]>(new QualifiedName("EventId"));
            EventType = newEvent.Get<NodeId>(new QualifiedName("EventType"));
            ToState = newEvent.Get<LocalizedText>(new QualifiedName("ToState"));
            FromState = newEvent.Get<LocalizedText>(new QualifiedName("FromState"));
            Message = newEvent.Get<LocalizedText>(new QualifiedName("Message"));
            Time = newEvent.Get<System.DateTime>(new QualifiedName("Time"));
            SourceNode = newEvent.Get<NodeId>(new QualifiedName("SourceNode"));
            SourceName = newEvent.Get<string>(new QualifiedName("SourceName"));
            Transition = newEvent.Get<LocalizedText>(new QualifiedName("Transition"));
        }

        public byte[] EventId { get; }

        public NodeId EventType { get; }

        public LocalizedText FromState { get; }

        public LocalizedText Message { get; }

        public NodeId ResultId { get; }

        public string SourceName { get; }

        public NodeId SourceNode { get; }

        public System.DateTime Time { get; }

        public LocalizedText ToState { get; }

        public LocalizedText Transition { get; }
    }
}
