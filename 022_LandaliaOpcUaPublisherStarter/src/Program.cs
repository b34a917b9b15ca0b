/*
 * Starts an OPC UA publisher inside an application instance and keeps it running until the console
 * user quits; when the process is not interactive, it stops the publisher right after starting it.
 * Main reads an optional server host and two certificate paths from the arguments into static
 * fields. Start then builds the configuration and an application instance whose start callback
 * creates the publisher from those fields and sets IsStarted. Stop and Start are also called from
 * the key loop in UserInputProcessor, whose result decides whether Main calls Stop at the end.
 */
using System;
using System.IO.Abstractions;
using System.Xml.Serialization;
using TorteRen.Core.Application;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.ConsoleLogic;
using TorteRen.Core.Trace;
using JetBrains.Annotations;
[assembly: CLSCompliant(false)]

namespace Landalia.OpcUaPublisher.Starter
{
	using System.Reflection;

	using TorteRen.Core.Trace;

	using Microsoft.Extensions.Configuration;

	using NormeTra.UaBase;

    internal static class Program
    {
        /// <summary>
        /// Set only by Main when at least three arguments are given; otherwise it stays null and is
        /// passed on as null.
        /// </summary>
        private static string landaliaCertFilePath;
        private static OpcUaPublisher opcUaPublisher;
        private static string serverHostName;
        private static string userCertFilePath;

        internal static bool IsStarted { get; private set; }

        internal static void Start()
        {
            // Later sources override earlier ones: the path mapping defaults, then the required
            // publisher settings, then the optional test environment file.
            var configRoot =
                new ConfigurationBuilder().AddInMemoryCollection(PathMapping.Default)
                                          .AddJsonFile("appsettings.publisher.json")
                                          .AddJsonFile("appsettings.publisher.TestEnvironment.json", true)
                                          .Build();

			var applicationInstance = GetApplicationInstance(configRoot);
			applicationInstance.AutoCreateCertificate = true;

			applicationInstance.Start(
				delegate(object state)
				{
					IsStarted = true;
					// The server comes from the arguments, else from the setting serverHostName. The
					// constructor takes the user certificate before the landalia certificate.
					opcUaPublisher = new OpcUaPublisher(
						state as ApplicationInstanceBase,
						serverHostName ?? configRoot["serverHostName"],
						userCertFilePath,
						landaliaCertFilePath);
					opcUaPublisher.Publish();
			  }, applicationInstance);
        }

        internal static void Stop()
        {
            opcUaPublisher.Stop();
            IsStarted = false;
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TraceModule.Error(e.ExceptionObject.ToString());
            TraceModule.Error($"Runtime terminating: {e.IsTerminating}");
        }

        private static ApplicationInstanceBase GetApplicationInstance(IConfigurationRoot config)
        {
            var fs = new FileSystem();
            var env = new TelbeliaEnvironment(fs, config);
            var app = new ApplicationInstanceCore(env, fs)
                      {
                          SecurityProvider = new WindowsSecurityProvider()
                      };

            return app;
        }

        private static void Main([NotNull] [ItemCanBeNull] string[] args)
        {
			using (ConsoleLogic.DisableQuickEdit())
			{
				if (args.Length > 2)
				{
					serverHostName = args[0];
					landaliaCertFilePath = args[1];
					userCertFilePath = args[2];
				}

                // Registered before the try block so exceptions thrown outside it are also traced.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                try
                {
					ApplicationLicenseManager.AddProcessLicenses(Assembly.GetExecutingAssembly(),"License.lic");
					Program.Start();

                    // Without an interactive user, Stop runs at once, then Process returns true
                    // and Main returns without a second Stop.
                    if (!Environment.UserInteractive)
                    {
						Program.Stop();
                    }

                    if (UserInputProcessor.Process())
                    {
                        return;
                    }

					// Reached after the user pressed Q in the interactive loop.
					Program.Stop();

					return;
				}
                catch (Exception exception)
                {
                    TraceModule.Error(exception.ToString());
                }
			}
        }
    }
}
