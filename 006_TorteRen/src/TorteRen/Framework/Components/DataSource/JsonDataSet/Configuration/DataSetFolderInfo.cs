namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    // The data set a data point belongs to, as seen from the point (see DataSet.GetFolderInfo).
    public class DataSetFolderInfo
    {
        public string Id { get; set; }

        public string Node { get; set; }

        public string Description { get; set; }

        public int MinSampleTime { get; set; }
    }
}
