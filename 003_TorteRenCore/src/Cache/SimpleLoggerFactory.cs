/*
 * Logger factory that gives every caller the shared SimpleLogger, whatever the name; added
 * providers are ignored and disposing does nothing.
 */
using Microsoft.Extensions.Logging;

namespace TorteRen.Core.Cache
{
	public class SimpleLoggerFactory : ILoggerFactory
	{
		public static readonly SimpleLoggerFactory Instance = new();

		public ILogger CreateLogger(string name)
		{
			return SimpleLogger.Instance;
		}

		public void AddProvider(ILoggerProvider provider)
		{
			
		}

		public void Dispose()
		{

		}
	}
}
