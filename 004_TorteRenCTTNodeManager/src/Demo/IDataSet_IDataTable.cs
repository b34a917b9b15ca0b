using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region IDataSet
    /// <summary>
    /// The interface for a tables that stored live and modified events.
    /// </summary>
    public interface IDataSet
    {
        /// <summary>
        /// The active versions of the table.
        /// </summary>
        IDataTable Active { get; }

        /// <summary>
        /// The modified versions of the table.
        /// </summary>
        IDataTableModified Modified { get; }
    }
    #endregion

    #region IDataTable
    /// <summary>
    /// An interface for a list of similar uas.
    /// </summary>
    public interface IDataTable
    {
        /// <summary>
        /// The set of rows that have some internal order.
        /// </summary>
        IList<IDataRow> Rows { get; } 

        /// <summary>
        /// Creates a new empty row.
        /// </summary>
        IDataRow NewRow();

        /// <summary>
        /// Adds a row to the table.
        /// </summary>
        /// <param name="row">The new row.</param>
        void Add(IDataRow row);

        /// <summary>
        /// Removes the first row in the table.
        /// </summary>
        void RemoveFirst();
    }
    #endregion

    #region IDataTableModified
    /// <summary>
    /// An interface for a list of modified rows.
    /// </summary>
    public interface IDataTableModified : IDataTable
    {
        /// <summary>
        /// Creates a new empty modified row.
        /// </summary>
        IDataRowModified NewModifiedRow();
    }
    #endregion
}
