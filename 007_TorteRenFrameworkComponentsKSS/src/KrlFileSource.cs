/*
 * Serves KRL files as a file data source that works through an IKrcFileSystem and wraps directory
 * and file entries in data infos tagged with the shared KrlFileSourceProfile instance. The
 * constructor also gives that profile its mirror folder from the environment, which the profile
 * needs before it can turn absolute mirror paths into KRC addresses.
 */
using System.IO.Abstractions;

using JetBrains.Annotations;

using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// The KRL file data source.
  /// </summary>
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class KrlFileSource : FileSource<KrlFileSourceProfile>
  {
    public KrlFileSource(IKrcFileSystem krcFileSystem, IEnvironment environment) : base(
                                                                                      KrlFileSourceProfile.Instance, 
                                                                                      krcFileSystem)
    {
      // The profile's setter throws once a mirror path is set, so this null check lets every later
      // KrlFileSource skip the assignment instead of failing.
      if (KrlFileSourceProfile.Instance.KrcMirrorPath == null)
      {
        KrlFileSourceProfile.Instance.KrcMirrorPath =
          environment.GetFolderPath(KnownFolder.KrcMirrorPath);
      }
    }

    #region Overrides

    protected override string GetAbsoluteFullName(FolderDataInfo<KrlFileSourceProfile> folderInfo)
    {
      // In BaseKrcFileSystem, for example, a name such as KRC:\R1\Program expands to the same
      // relative path under the mirror folder.
      var fs = (IKrcFileSystem)FileSystem;
      return fs.ExpandToAbsoluteKrcPath(folderInfo.Info.FullName);
    }

    protected override DataInfo.DataInfo GetDirectoryDataInfo(
      DataAddress dataAddress, IDirectoryInfo entry)
    {
      return new FolderDataInfo<KrlFileSourceProfile>(dataAddress, KrlFileSourceProfile.Instance, entry);
    }

    protected override DataInfo.DataInfo GetFileDataInfo(DataAddress dataAddress, IFileInfo fileInfo)
    {
      return new FileDataInfo<KrlFileSourceProfile>(dataAddress, KrlFileSourceProfile.Instance, fileInfo);
    }
    #endregion
  }
}
