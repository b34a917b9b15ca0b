using System;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows
{
    public class WinProcessInfoSourceProfile : VariableSourceProfile
    {
        public static readonly WinProcessInfoSourceProfile Instance = new WinProcessInfoSourceProfile();

        public WinProcessInfoSourceProfile()
            : base(new Uri("process://"), "Process")
        {
            Application = AppDependency.None;
            OperatingSystem = WindowsHost.OperatingSystem;
            Capabilities = SourceCapabilities.Read;
            MinimumSamplingInterval = TimeSpan.FromSeconds(1);
        }
    }
}
