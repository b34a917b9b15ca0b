using System;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows
{
    public class WinPerfMonVariableSourceProfile : VariableSourceProfile
    {
        public static readonly WinPerfMonVariableSourceProfile Instance = new WinPerfMonVariableSourceProfile();

        public WinPerfMonVariableSourceProfile()
            : base(new Uri("perfmon://"), "PerfMon")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.Windows;
            Capabilities = SourceCapabilities.Watch;
            MinimumSamplingInterval = TimeSpan.FromSeconds(1);
        }
    }
}
