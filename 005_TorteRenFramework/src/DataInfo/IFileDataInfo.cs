using System.IO.Abstractions;

namespace TorteRen.Framework.DataInfo
{
    /// <summary>
    /// Describes a file node; Info gives access to the file through System.IO.Abstractions.
    /// </summary>
    public interface IFileDataInfo : IDataInfo
    {
        #region Public Properties

        /// <summary>
        ///     Gets the information.
        /// </summary>
        /// <value>The information.</value>
        IFileInfo Info { get; }

        #endregion
    }
}
