using System;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows
{
	public class WinRegistrySourceProfile : VariableSourceProfile
	{
		public static readonly WinRegistrySourceProfile Instance = new WinRegistrySourceProfile();

		public WinRegistrySourceProfile()
			: base(new Uri("reg://"), "Registry")
		{
			Application = AppDependency.None;
			OperatingSystem = WindowsHost.OperatingSystem;
			Capabilities = SourceCapabilities.Write|SourceCapabilities.Read;
			MinimumSamplingInterval = TimeSpan.FromSeconds(1);
		}        
	}
}
