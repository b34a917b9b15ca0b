/*
 * Trace module for the cache layer, with module code "cach". SimpleLogger forwards logging calls
 * to the static members TraceCache inherits.
 */
using JetBrains.Annotations;
using TorteRen.Core.Trace;

namespace TorteRen.Core.Cache
{
	[UsedImplicitly]
	public sealed class TraceCache : LandaliaLoggerTemplate<TraceCache.CacheInfo>
	{
		public sealed class CacheInfo : LandaliaTraceModuleInfo
		{
			public CacheInfo() : base("cach")
			{
				Name = "TorteRen.Framework.Components.CacheDecorator";
			}
		}
	}
}
