using System;
using Landalia.UaLandaliaManagement;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Publishes the files of the directory at the browse path Directory in chunks.
    public class PubSubFilesDataSet : PubSubDataSet
    {
        public string Directory { get; set; }

        public string FileName { get; set; }

        public string HashAlgorithm { get; set; }

        public CompressionStrategy CompressStrategy { get; set; }

        public int ChunkSize { get; set; }

        public TimeSpan TransmissionInterval { get; set; }

        public bool TransmitAtLeastOnce { get; set; }

        public bool TransmitOnlyChanges { get; set; }
    }
}
