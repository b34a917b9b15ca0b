using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region IDataRow
    /// <summary>
    /// The interface for a contains a list of values.
    /// </summary>
    public interface IDataRow : IComparable
    {
        /// <summary>
        /// The components supported by the table.
        /// </summary>
        int ComponentId { get; set; }

        /// <summary>
        /// The source timestamp for the value.
        /// </summary>
        long SourceTimestamp { get; set; }

        /// <summary>
        /// The value contained in the row.
        /// </summary>
        object Value { get; set; }
    }
    #endregion

    #region IDataRowModified
    /// <summary>
    /// The interface for a contains a list of values and information on the modifications made to the entries.
    /// </summary>
    public interface IDataRowModified : IDataRow
    {
        /// <summary>
        /// The modification info stored in the row.
        /// </summary>
        ModificationInfo ModificationInfo { get; set; }
    }
    #endregion
}
