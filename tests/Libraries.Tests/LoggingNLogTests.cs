// Tests of 001: a logger from its NLog provider writes into an NLog target.
using System.Collections.Generic;
using System.Linq;
using Landalia.Logging;
using Landalia.Logging.NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Libraries.Tests
{
    public class LoggingNLogTests
    {
        /// <summary>
        /// A bare factory that only collects providers, so the test can take the one the NLog
        /// extension adds.
        /// </summary>
        private class LoggerFactory : ILoggerFactory
        {
            public List<ILoggerProvider> Providers { get; } = new List<ILoggerProvider>();

            public void AddProvider(ILoggerProvider provider) => Providers.Add(provider);
        }

        [Fact]
        public void LoggerFromProviderWritesIntoNLogTarget()
        {
            var target = new MemoryTarget("memory") { Layout = "${level}|${logger}|${message}" };
            var config = new LoggingConfiguration();
            // Only Info through Fatal reach the memory target, so the Debug call below is dropped
            // and IsEnabled(Debug) is false.
            config.AddRule(global::NLog.LogLevel.Info, global::NLog.LogLevel.Fatal, target);

            var factory = new LoggerFactory();
            factory.ConfigureNLog(config).AddNLog();
            // Single also checks that ConfigureNLog plus AddNLog registered exactly one provider;
            // using disposes it when the test ends.
            using var provider = factory.Providers.Single();
            ILogger logger = provider.GetLogger(typeof(LoggingNLogTests));

            // The {0} placeholder is filled from the argument, giving "Robot 7 ready"; the logger
            // name is the full type name.
            logger.Info("Robot {0} ready", 7);
            logger.Debug(() => "not written");
            logger.Log(LogLevel.Error, "axis fault");

            Assert.False(logger.IsEnabled(LogLevel.Debug));
            Assert.Equal(new[]
            {
                "Info|Libraries.Tests.LoggingNLogTests|Robot 7 ready",
                "Error|Libraries.Tests.LoggingNLogTests|axis fault"
            }, target.Logs);
        }
    }
}
