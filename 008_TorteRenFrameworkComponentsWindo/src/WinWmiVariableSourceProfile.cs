using System;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows
{
    public class WinWmiVariableSourceProfile : VariableSourceProfile
    {
        public static readonly WinWmiVariableSourceProfile Instance = new WinWmiVariableSourceProfile();

        public WinWmiVariableSourceProfile()
            : base(new Uri("wmi://"), "WindowsManagementInformation")
        {
            Application = AppDependency.None;
            OperatingSystem = WindowsHost.OperatingSystem;
            Capabilities = SourceProfile.SourceCapabilities.Write | SourceProfile.SourceCapabilities.Read;
        }
    }
}
