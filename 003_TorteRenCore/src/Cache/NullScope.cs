/*
 * Shared no-op scope that SimpleLogger.BeginScope returns; disposing does nothing.
 */
using System;

namespace TorteRen.Core.Cache
{
	public class NullScope : IDisposable
	{
		public static NullScope Instance { get; } = new NullScope();
	
		private NullScope()
		{

		}

		public void Dispose()
		{

		}
	}
}
