using System;
using System.Text.Json.Serialization;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    // One data point of a *.opcj data set: a value kept in the file, or a link (Url/SystemName) to a variable of another source.
    public class DataPoint
    {
        private string browsePath;

        public string Id { get; set; }

        public string Value { get; set; }

        public string DataType { get; set; }

        public Uri Url { get; set; }

        public string Description { get; set; }

        public int MinSampleTime { get; set; }

        public string SystemName { get; set; }

        public bool WriteAble { get; set; }

        public bool PushMode { get; set; }

        [JsonIgnore]
        public DateTime SourceTimestamp { get; set; }

        [JsonIgnore]
        public DataSetFolderInfo FolderInfo { get; set; }

        [JsonIgnore]
        public string BrowsePath
        {
            get => FolderInfo != null ? FolderInfo.Node + "/" + FolderInfo.Id : browsePath;
            set => browsePath = value;
        }

        [JsonIgnore]
        public string FilePath { get; set; }

        public override string ToString() => BrowsePath + "#" + Id;
    }
}
