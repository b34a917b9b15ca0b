/*
 * Data info for one file of a file source, holding the abstracted file handle given to the
 * constructor; the debugger shows its full path unquoted.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.DataInfo.File
{
	[DebuggerDisplay("{Info.FullName,nq}")]
	public class FileDataInfo<TProfile> : DataInfo, IFileDataInfo where TProfile : FileSourceProfile
	{
		public FileDataInfo(DataAddress address, TProfile fileSourceProfile, IFileInfo info) : base(address,
			fileSourceProfile) =>
			Info = info;

		public IFileInfo Info { get; }
	}
}
