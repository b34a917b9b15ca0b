using System;
using TorteRen.Framework.DataSource.Event;

namespace TorteRen.Framework.Components.Windows
{
    public class WinEventSourceProfile : EventSourceProfile
    {
        public static readonly WinEventSourceProfile Instance = new WinEventSourceProfile();

        public WinEventSourceProfile()
            : base(new Uri("event://"), "WindowsEvent")
        {
            Application = AppDependency.None;
            OperatingSystem = WindowsHost.OperatingSystem;
        }
    }
}
