using System;
using TorteRen.Framework.DataSource.Object;

namespace TorteRen.Framework.Components.KSS.EtherCat
{
  public class EtherCatInfoSourceProfile : ObjectSourceProfile
  {
    public static readonly EtherCatInfoSourceProfile Instance = new EtherCatInfoSourceProfile();

    public EtherCatInfoSourceProfile() : base(new Uri("etherCat://"), "EtherCAT")
    {
      Application = AppDependency.KRC4;
      OperatingSystem = OsDependency.Any;
      // The source is read-only and protected, and it can watch structure changes.
      Capabilities = SourceCapabilities.CanWatchStructureChanges | SourceCapabilities.CanRead | SourceCapabilities.IsProtected;
      MinimumSamplingInterval = TimeSpan.FromMilliseconds(1000);
    }
  }
}
