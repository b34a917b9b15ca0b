/*
 * Describes one change in a data source: its kind, the affected address and, where known, the
 * item's current info. Only the rename constructor also records the previous address.
 */
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource
{
    public class DataSourceChange
    {
        /// <summary>
        /// Address is read from dataInfo, so a null dataInfo throws NullReferenceException here.
        /// </summary>
        public DataSourceChange(DataSourceChangeTypes changeType, IDataInfo dataInfo)
        {
            this.CurrentDataInfo = dataInfo;
            this.ChangeType = changeType;
            this.Address = dataInfo.Address;
        }

        public DataSourceChange(IDataInfo dataInfo, DataAddress oldAddress)
        {
            this.ChangeType = DataSourceChangeTypes.Renamed;
            this.Address = dataInfo.Address;
            this.OldAddress = oldAddress;
            this.CurrentDataInfo = dataInfo;
        }

        /// <summary>
        /// Used when no info object is at hand; CurrentDataInfo and OldAddress stay null.
        /// </summary>
        public DataSourceChange(DataSourceChangeTypes changeType, DataAddress address)
        {
            this.ChangeType = changeType;
            this.Address = address;
        }

        public DataAddress Address { get; }

        public DataSourceChangeTypes ChangeType { get; }

        public IDataInfo CurrentDataInfo { get; }

        public DataAddress OldAddress { get; }
    }
}
