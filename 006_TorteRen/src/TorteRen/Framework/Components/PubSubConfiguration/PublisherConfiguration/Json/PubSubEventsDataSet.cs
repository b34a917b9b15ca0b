namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Publishes the events of the node at EventSourceName, or the controller's notifications when it is empty.
    public class PubSubEventsDataSet : PubSubDataSet
    {
        public string EventSourceName { get; set; }
    }
}
