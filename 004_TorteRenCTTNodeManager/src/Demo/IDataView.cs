using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region IDataView
    /// <summary>
    /// The interface for a table that stored the historical values.
    /// </summary>
    public interface IDataView
    {
        /// <summary>
        /// The table that contains the rows that are in the viewn.
        /// </summary>
        IDataTable Table { get; }

        /// <summary>
        /// The set of rows that have some internal order.
        /// </summary>
        IList<IDataRow> Rows { get; } 

        /// <summary>
        /// Finds a row with the exact timestamp.
        /// </summary>
        IDataRow Find(long timestamp);

        /// <summary>
        /// Finds a set of rows for a timestamp.
        /// </summary>
        IList<IDataRow> FindRows(long timestamp);
    }
    #endregion
}
