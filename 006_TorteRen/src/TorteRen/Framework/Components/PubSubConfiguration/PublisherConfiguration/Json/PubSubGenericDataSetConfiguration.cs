using System.Collections.Generic;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // The content of a *.pscj file: one broker connection and the data sets published over it.
    public class PubSubGenericDataSetConfiguration
    {
        public PubSubConnectionParameter ConnectionParameter { get; set; }

        public List<PubSubDataSet> DataSets { get; set; } = new List<PubSubDataSet>();

        // Namespace URIs for the indexes in the browse paths of the file ("1:Name"), index 0 first.
        public NamespaceTable Namespaces { get; set; }

        public string FileName { get; set; }
    }
}
