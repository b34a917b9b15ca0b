using System;
using System.Collections.Generic;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Publishes the values of the variables its data points name.
    public class PubSubDataItemsDataSet : PubSubDataSet
    {
        public List<PubSubDataPoint> DataPoints { get; set; } = new List<PubSubDataPoint>();

        public TimeSpan DefaultSamplingInterval { get; set; }
    }
}
