/*
 * Plugs NLog into an ILoggerFactory by registering the provider, or by replacing NLog's global
 * LogManager.Configuration from an object or an XML file; each method returns the same factory for
 * chaining.
 */
using NLog.Config;
using System;
using System.IO;
using NLog;

namespace Landalia.Logging.NLog
{
    public static class LoggerFactoryExtensions
    {
        public static ILoggerFactory AddNLog(this ILoggerFactory factory)
        {
            factory.AddProvider(new NLogLoggerProvider());
            return factory;
        }

        public static ILoggerFactory ConfigureNLog(this ILoggerFactory factory, LoggingConfiguration config)
        {
            global::NLog.LogManager.Configuration = config;
            return factory;
        }

        public static ILoggerFactory ConfigureNLog(this ILoggerFactory factory, string configFileRelativePath)
        {
            // Relative paths resolve against AppContext.BaseDirectory, not the current working
            // directory.
            ConfigureNLog(Path.Combine(AppContext.BaseDirectory, configFileRelativePath));
            return factory;
        }

        private static void ConfigureNLog(string fileName)
        {
            // The true argument tells NLog to ignore configuration errors rather than throw.
            global::NLog.LogManager.Configuration = new XmlLoggingConfiguration(fileName, true);
        }
    }
}
