/*
 * Trace logger for these Windows components, called statically as TraceModule; its module info
 * registers the module under the tag cWin.
 */
using TorteRen.Core.Trace;
using JetBrains.Annotations;


namespace TorteRen.Framework.Components.Windows {
	#region trace Module
	[UsedImplicitly]
	internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo> {
		// Module specific
		public sealed class ModuleInfo : LandaliaTraceModuleInfo {
			public ModuleInfo()
				: base("cWin") { }
		}
	}
	#endregion
}
