using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Landalia.Reactive.Logger;
using Landalia.Reactive.MergeChanges;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    /// <summary>
    /// Any datasource based on xaver files can use the IDataSetFactory interface to combine these data points in datasets.
    /// </summary>
    public interface IDataSetFactory
    {
        /// <summary>
        /// This interface method create a number of DataSets of <see cref="IFileInfo"/>.
        /// </summary>
        /// <param name="jsonFile">IFileInfo file</param>
        /// <param name="nodeFilter">Optional filter that restricts the matching data points.</param>
        /// <returns>Returns a observable list of DataSet with an IFileInfo</returns>
        IObservable<DataSet> GetDataSets(IFileInfo jsonFile,
            string nodeFilter = "*");

        /// <summary>
        /// This interface method create a number of DataSets of list of <see cref="IFileInfo"/>.
        /// </summary>
        /// <param name="jsonFiles">A list of IFileInfo</param>
        /// <param name="nodeFilter">Optional filter that restricts the matching data points.</param>
        /// <returns>Returns a observable list of DataSet with a list of IFileInfos</returns>
        IObservable<DataSet> GetDataSets(IEnumerable<IFileInfo> jsonFiles,
            string nodeFilter = "*");

        /// <summary>
        /// This interface method pass through a stream of any changes to the DataPoint configuration including updates and deletes.
        /// </summary>
        /// <param name="filter">Optional filter that restricts the matching data points.</param>
        /// <param name="rxLogger">Optional logger instance</param>
        /// <returns>Returns a stream of object changes</returns>
        IObservable<IEnumerable<ChangeElement<DataPoint>>> GetDataPointObservable(string filter,
            IRxLogger rxLogger = null);

        /// <summary>
        /// This method adds a new DataPoint to the <see cref="IDataSetFactory"/>.
        /// This method is a write wrapper that adds the variable to the datasource and store the variable in the configuration.
        /// </summary>
        /// <param name="node">The name of the file where to store the data point.</param>
        /// <param name="datSetId">The ID of the data set. This value specifies within the name space an identifier for the data set. It is only used to differentiate between different data sets besides the name space.</param>
        /// <param name="variableName">The DataSource writer will use this value to add the variable to the source.</param>
        /// <param name="value">New variable value to write "value" will be be set to both "DefaultValue" and "CurrentValue" within the DataSource</param>
        /// <typeparam name="T">The type of the new value, this type will be use to find the VariableData type of the DataPoint.</typeparam>
        /// <returns>Return a task.</returns>
        /// <exception cref="ArgumentNullException">One of the arguments were empty or null</exception>
        /// <exception cref="NotSupportedException">Some combinations of <typeparamref name="T"/> and VariableData are not supported.</exception>
        Task<DataPoint> AddDataPoint<T>(string node, string datSetId, string variableName, T value);

        /// <summary>
        /// This method deletes a DataPoint from the <see cref="IDataSetFactory"/>.
        /// This method is a write wrapper that delete the variable from the datasource and remove the variable from the configuration.
        /// </summary>
        /// <param name="nodeFilter">Path of the xaver file (Name of Json source) without extension.</param>
        /// <param name="datSetId">Name of the Json source</param>
        /// <param name="variableName">The name of the xaver variable.</param>
        /// <returns>Return a task.</returns>
        Task DeleteDataPoint(string nodeFilter, string datSetId, string variableName);

        /// <summary>
        /// This method write a DataPoint variable configuration changes into the configuration file <see cref="IDataSetFactory"/>.
        /// </summary>
        /// <param name="variableInfoDataPoint">Contains the value and other information about the variable of the source.</param>
        /// <returns>Return a task.</returns>
        Task Write(DataPoint variableInfoDataPoint);
    }
}
