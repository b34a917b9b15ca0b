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
            OperatingSystem = WindowsHost.OperatingSystem;
            Capabilities = SourceCapabilities.Read;
            MinimumSamplingInterval = TimeSpan.FromSeconds(1);
        }
    }
}
