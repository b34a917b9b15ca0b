using System;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // A data set of a *.pscj file with its writer settings; its "Type" picks the subclass (see PubSubDataSetConverter).
    public class PubSubDataSet
    {
        public string Name { get; set; }

        public string Topic { get; set; }

        public bool Enabled { get; set; } = true;

        public DataSetFieldContentMask FieldContentMask { get; set; }

        public JsonDataSetMessageContentMask MessageContentMask { get; set; }

        public JsonNetworkMessageContentMask NetworkMessageContentMask { get; set; }

        public TimeSpan PublishingInterval { get; set; }

        public uint KeyFrameCount { get; set; }

        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

        public NamespaceTable Namespaces { get; set; }
    }
}
