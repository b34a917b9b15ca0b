using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    // A data set of a *.opcj file: data points under the address space node Node, in the folder path Id.
    public class DataSet
    {
        public DataSet(string id)
        {
            Id = id;
        }

        public string Id { get; set; }

        public string Node { get; set; }

        public string Description { get; set; }

        public int MinSampleTime { get; set; }

        public IList<DataPoint> DataPoints { get; set; } = new List<DataPoint>();

        [JsonIgnore]
        public DateTime SourceTimestamp { get; set; }

        [JsonIgnore]
        public string FilePath { get; set; }

        public DataSetFolderInfo GetFolderInfo() => new DataSetFolderInfo { Id = Id, Node = Node, Description = Description, MinSampleTime = MinSampleTime };

        // A new set holding this set's points and those of other whose Id is not yet present; the cached sets stay unchanged.
        public DataSet Merge(DataSet other)
        {
            var points = DataPoints.ToList();
            points.AddRange(other.DataPoints.Where(point => !points.Any(known => string.Equals(known.Id, point.Id, StringComparison.OrdinalIgnoreCase))));
            return new DataSet(Id)
                   {
                       Node = Node, Description = Description, MinSampleTime = MinSampleTime,
                       SourceTimestamp = SourceTimestamp, FilePath = FilePath, DataPoints = points
                   };
        }
    }
}
