using TorteRen.Core.Trace;
using JetBrains.Annotations;

namespace Landalia.Reactive.Logger {
	/// <summary>
	/// Contains the specific methods (logging) for Your code/application
	/// </summary>
	[PublicAPI]
	public sealed class TraceRx :LandaliaLoggerTemplate<TraceRx.ModuleInfo> {
		/// <remarks>
		/// Implementation-details: We need at least one class that inherits cleanly from LandaliaLoggerTemplate
		/// to implement a static logger in a library.
		/// </remarks>
		[PublicAPI]
		public class ModuleInfo :LandaliaTraceModuleInfo {
			/// <summary>
			/// Initializes a new instance of the <see cref="ModuleInfo" /> class.
			/// </summary>
			public ModuleInfo() : base("K.Rx") {
				// The public parameterless constructor lets ModuleInfo meet the new() constraint
				// required by OpcTraceRxLogger<T>.
				Name = "Landalia.Rx";
			}
		}
	}
}
