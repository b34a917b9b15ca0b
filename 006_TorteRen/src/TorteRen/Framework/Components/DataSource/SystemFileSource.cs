using System.IO.Abstractions;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components.DataSource
{
    /// <summary>
    /// System file source.
    /// </summary>
    public class SystemFileSource : FileSource<SystemFileSourceProfile>
    {
        /// <summary>
        /// Constructor of the <see cref="SystemFileSource"/> class.
        /// </summary>
        /// <param name="fileSystem">File system.</param>
        public SystemFileSource(IFileSystem fileSystem)
            : base(SystemFileSourceProfile.Instance, fileSystem)
        {
        }


        /// <inheritdoc />
        protected override DataInfo.DataInfo GetDirectoryDataInfo(DataAddress dataAddress,
            IDirectoryInfo entry) =>
            new FolderDataInfo<SystemFileSourceProfile>(dataAddress, SystemFileSourceProfile.Instance, entry);

        /// <inheritdoc />
        protected override DataInfo.DataInfo GetFileDataInfo(DataAddress dataAddress,
            IFileInfo fileInfo) =>
            new FileDataInfo<SystemFileSourceProfile>(dataAddress, SystemFileSourceProfile.Instance, fileInfo);
    }
}
