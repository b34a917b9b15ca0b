/*
 * Builds a file-structure provider for KRL files by handing the shared
 * KrlFileSourceProfile.Instance and the injected services to the FileStructureProvider base, then
 * looks up the data source registered for that same profile and keeps it as FileSource.
 */
using System;

using JetBrains.Annotations;

using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// Provides an <see cref="INodeManager" /> to browse KRL files in KRC directory.
  /// </summary>
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class KrlFileProvider : FileStructureProvider<KrlFileSourceProfile>
  {
    public KrlFileProvider(
      [NotNull] IDataSourceRepository dataSourceRepository, 
      ITelbeliaUserAccessManager userAccessManager, 
      IClock clock, 
      IEnvironment environment, 
      TelbeliaComponentConfig configuration) : base(
                                               dataSourceRepository, 
                                               KrlFileSourceProfile.Instance, 
                                               userAccessManager, 
                                               clock, 
                                               environment, 
                                               configuration)
    {
      // The as-cast turns a registered source of another type into null, so both a missing source
      // and a source that is not an IFileSource end in the InvalidOperationException and the
      // provider is never constructed.
      this.FileSource = dataSourceRepository.GetDataSource(KrlFileSourceProfile.Instance) as IFileSource 
                        ?? throw new InvalidOperationException(
                                           $"File source not found {KrlFileSourceProfile.Instance}");
    }
  }
}
