/*
 * Data info for one directory of a file source, holding the abstracted directory handle given to
 * the constructor; the debugger shows its full path unquoted.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.DataInfo.File
{
	[DebuggerDisplay("{Info.FullName,nq}")]
	public class FolderDataInfo<TProfile> : DataInfo, IFolderInfo where TProfile : FileSourceProfile
	{
		public FolderDataInfo(DataAddress address, TProfile fileSourceProfile, IDirectoryInfo info) : base(address,
			fileSourceProfile) =>
			Info = info;

		public IDirectoryInfo Info { get; }
	}
}
