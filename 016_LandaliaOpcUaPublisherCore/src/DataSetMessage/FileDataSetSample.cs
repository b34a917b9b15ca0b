/*
 * Holds one piece of a file published as a data set: the bytes in Buffer, plus name, size, hash,
 * write time and a Sequence number whose value marks the first and last piece. HasData is always
 * true, so every file sample counts as having data.
 */
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using System;

namespace Landalia.OpcUaPublisher.Core.DataSetMessage
{
    public class FileDataSetSample : DataSetSample
    {
        public FileDataSetSample(PublishedDataSetDefinition dataSetDefinition) : base(dataSetDefinition)
        {
        }

        /// <summary>
        /// Copies each property; Buffer and Hash are arrays, so the clone shares them with the
        /// original, and changing their contents affects both.
        /// </summary>
        private FileDataSetSample(FileDataSetSample template) : base(template)
        {
            Id = template.Id;
            Sequence = template.Sequence;
            FileName = template.FileName;
            HashAlgorithm = template.HashAlgorithm;
            Buffer = template.Buffer;
            Compressed = template.Compressed;
            FileSize = template.FileSize;
            Hash = template.Hash;
            PersistenceKey = template.PersistenceKey;
            BrowseName = template.BrowseName;
            LastWriteTime = template.LastWriteTime;
        }

        public string BrowseName { get; set; }
        public byte[] Buffer { get; set; }
        public bool Compressed { get; set; }
        public string FileName { get; set; }
        public ulong FileSize { get; set; }
        public override bool HasData => true;
        public byte[] Hash { get; set; }
        public string HashAlgorithm { get; set; }
        public string Id { get; set; }
        public DateTime LastWriteTime { get; set; }
        public string PersistenceKey { get; set; }
        public int Sequence { get; set; }

        public bool IsFirst()
        {
            return Sequence == 0;
        }

        public bool IsLast()
        {
            // A negative Sequence marks the last piece: -1 is last, 0 is first and 3 is neither.
            return Sequence < 0;
        }

        public bool IsFirstOrLast()
        {
            return Sequence <= 0;
        }

        public override object Clone()
        {
            return new FileDataSetSample(this);
        }
    }
}
