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
			OperatingSystem = OsDependency.Windows;
			Capabilities = SourceCapabilities.Write|SourceCapabilities.Watch;
			MinimumSamplingInterval = TimeSpan.FromSeconds(1);
		}        
	}
}
