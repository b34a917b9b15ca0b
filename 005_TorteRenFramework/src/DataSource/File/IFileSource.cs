using System.IO.Abstractions;

namespace TorteRen.Framework.DataSource.File
{
    /// <summary>
    /// Data source whose files are reached through an abstract file system.
    /// </summary>
    public interface IFileSource:IDataSource
    {
        #region Public Properties

        /// <summary>
        ///     Gets the file system.
        /// </summary>
        /// <value>The file system.</value>
        IFileSystem FileSystem { get; }

        #endregion
    }
}
