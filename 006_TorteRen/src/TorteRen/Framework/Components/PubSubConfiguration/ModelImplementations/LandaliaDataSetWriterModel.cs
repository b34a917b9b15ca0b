/*
 * Data set writer model that wraps a fresh base DataSetWriterModel and adds three settable values:
 * a data set name, a name and its own node id.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    public class LandaliaDataSetWriterModel : DataSetWriterModel
    {

        public LandaliaDataSetWriterModel() : base(new DataSetWriterModel())
        {

        }

        public string DataSetName { get; set; }
        public string Name { get; set; }

        public NodeId OwnNodeId { get; set; }
    }



}
