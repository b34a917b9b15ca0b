/*
 * Holds the data sets read from one file, along with that file's path and timestamp, which are
 * kept out of JSON.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    // The content of one *.opcj file.
    public class DataSetConfiguration
    {
        /// <summary>
        /// Starts as an empty list, so a file without data sets gives an empty collection rather
        /// than null.
        /// </summary>
        public IList<DataSet> DataSets { get; set; } = new List<DataSet>();

        [JsonIgnore]
        public string FilePath { get; set; }

        [JsonIgnore]
        public DateTime SourceTimestamp { get; set; }
    }
}
