namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Publishes the stored notifications of a log book (EventSourceName) from DaysToPast days back.
    public class PubSubHistoricalEventsDataSet : PubSubEventsDataSet
    {
        public int DaysToPast { get; set; }
    }
}
