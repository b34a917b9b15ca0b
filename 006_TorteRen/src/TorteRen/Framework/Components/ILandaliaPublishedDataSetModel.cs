using NormeTra.UaBase;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// This interface provide the DataSetMetaData and the DataSets data.  
    /// </summary>
    public interface ILandaliaPublishedDataSetModel
    {
        /// <summary>
        /// Name of the data set structure provider. For file configuration this is usually the file name!
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Filename of the configuration. In case of file configurations this is the same like <see cref="Name"/>.
        /// </summary>
        string ConfigFileName { get; set; }

        /// <summary>
        /// The type of DataSetSource like "DataSetItems", "DataSetEvents" or "DataSetMethods"
        /// </summary>
        DataSetMetaDataType DataSetMetaData { get; }

        /// <summary>
        /// This Method will return an Extension Object. These Extension Object contain all Data of this DataSet.
        /// </summary>
        ExtensionObject GetDataSetSource();
    }
}
