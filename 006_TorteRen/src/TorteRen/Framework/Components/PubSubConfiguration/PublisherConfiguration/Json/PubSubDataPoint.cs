using System;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Browse path of the variables to publish (Source; "+" matches every child, a leading "/" starts at the root)
    // and the field name ("#" numbers the matches, "{n}" takes the name matched by the n-th "+").
    public class PubSubDataPoint
    {
        public string PublishedName { get; set; }

        public string Source { get; set; }

        public TimeSpan SamplingInterval { get; set; }
    }
}
