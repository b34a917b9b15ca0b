using System;
using TorteRen.Framework.DataSource.Object;

namespace TorteRen.Framework.Components.KSS.EtherCat
{
  public class EtherCatInfoSourceProfile : ObjectSourceProfile
  {
    public static readonly EtherCatInfoSourceProfile Instance = new EtherCatInfoSourceProfile();

    public EtherCatInfoSourceProfile() : base(new Uri("etherCat://"), "EtherCAT")
    {
      Application = AppDependency.Kss;
      OperatingSystem = OsDependency.None;
      // The source is read-only, and it can watch structure changes.
      Capabilities = SourceCapabilities.StructureChangeNotify | SourceCapabilities.Read;
      // Values are sampled no more often than once per second.
      MinimumSamplingInterval = TimeSpan.FromMilliseconds(1000);
    }
  }
}
