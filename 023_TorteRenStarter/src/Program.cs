/*
 * Reads configuration, registers process licenses, builds the dependency container and starts the
 * OPC UA server with automatic certificate creation, then logs each endpoint URL. Main prepares
 * the process first: it registers code page encodings, sets tracing, adds a console listener when
 * interactive, hooks unhandled exceptions and adjusts the Windows timer resolution. It then calls
 * Start and hands the server to the user input loop. The static fields container,
 * errorStateManager and server are filled by Start and read by Stop, the input loop and the
 * exception handler, so Start has to run before any of them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using TorteRen.Core.ConsoleLogic;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Software;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Starter.Application;
using TorteRen.Starter.CompositionRoot;
using TorteRen.Framework.Components.ErrorStateManager;
using Microsoft.Extensions.Configuration;
using SimpleInjector;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Starter
{
    [UsedImplicitly]
    internal class Program
    {
        /// <summary>
        /// Start sets this to true after its try block and Stop sets it to false, so it records
        /// which of the two ran last.
        /// </summary>
        internal static bool IsStarted { get; private set; }

        /// <summary>
        /// Built by Start and disposed and set to null by the ServerStopped handler that Stop
        /// subscribes.
        /// </summary>
        private static Container? container;

        /// <summary>
        /// Null until Start resolves it, so an unhandled exception raised before that point is only
        /// traced and not reported.
        /// </summary>
        private static IErrorStateListener? errorStateManager;

        private static NormeTra.UaServer.ServerManager? server;

        internal static void Start()
        {
            try
            {
                // The first "appSettings=" argument that names an existing file wins, and the
                // prefix match ignores case. For example, "APPSETTINGS=site.json" gives
                // "site.json" when that file exists; if no such file exists, the default file name
                // is used.
                var configFileName = Environment
                    .GetCommandLineArgs()
                    .Where(s => s.StartsWith("appSettings=", StringComparison.OrdinalIgnoreCase))
                    .Select(s => s.Substring("appSettings=".Length))
                    .FirstOrDefault(File.Exists)
                    ?? "appsettings.telbelia.json";
                // Later sources override earlier keys: the in-memory path mapping defaults come
                // first, then the required main file, then the optional test environment file.
                // Neither JSON file is reloaded on change.
                var configuration = new ConfigurationBuilder()
                    .AddInMemoryCollection(PathMapping.Default)
                    .AddJsonFile(configFileName, false, false)
                    .AddJsonFile("appsettings.telbelia.TestEnvironment.json", true, false)
                    .Build();
                ApplicationLicenseManager.AddProcessLicenses(Assembly.GetExecutingAssembly(), "License.lic");


                // The services resolved below all come from the container that Bootstrap.Start
                // returns.
                container = Bootstrap.Start(configuration);
                errorStateManager = container.GetInstance<IErrorStateListener>();
                server = container.GetInstance<NormeTra.UaServer.ServerManager>();

                var serverInstance = container.GetInstance<ApplicationInstanceBase>();
                var certificateHandler = container.GetInstance<MissingApplicationCertificateHandler>();

                // Both the certificate settings and the security provider must be in place before
                // serverInstance.Start, which is the call that uses them.
                serverInstance.AutoCreateCertificate = true;
                serverInstance.MissingApplicationCertificate += certificateHandler.Handle;
                SetPlatformSecurityProvider(serverInstance);

                serverInstance.Start(server, null, server, false);
                // The endpoint list is read only after Start has run.
                foreach (var endpoint in server.Application.Endpoints)
                {
                    TraceModule.ProgramFlow($"Endpoint URL:{endpoint}");
                }
            }
            catch (InvalidOperationException ex)
            {
                // A ReflectionTypeLoadException in the inner exception has its per-type loader
                // messages logged as well. Entries in LoaderExceptions can be null, so those are
                // skipped.
                TraceModule.Error(ex.ToString());
                if (ex.InnerException is ReflectionTypeLoadException typeEx)
                {
                    TraceModule.Error(typeEx.Message);
                    foreach (var exception in typeEx.LoaderExceptions)
                    {
                        if (exception != null)
                        {
                            TraceModule.Error(exception.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceModule.Error(ex.ToString());
            }

            IsStarted = true;
        }

        internal static void Stop()
        {
            try
            {
                // The handler is attached before Stop is called, so the container is disposed only
                // after the server raises ServerStopped.
                server!.ServerStopped += (_, _) =>
                {
                    container?.Dispose();
                    container = null;
                };

                server?.Stop(3, new LocalizedText(), false);
            }
            catch (Exception ex)
            {
                TraceModule.Error(ex.ToString());
            }

            IsStarted = false;
        }

        /// <summary>
        /// Traces the exception and whether the runtime is terminating, then raises an info message
        /// on the error state manager once Start has resolved it.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            TraceModule.Error(args.ExceptionObject.ToString());
            TraceModule.Error($"Runtime terminating: {args.IsTerminating}");
            errorStateManager?.AddInfoMsg(
                nameof(ErrorStateMessages.DevCon_7), 
                (int)ErrorStateMessages.DevCon_7,
                Assembly.GetExecutingAssembly().FullName ?? string.Empty);
        }

        private static void Main(string[] args)
        {
            // .NET Core ships only a few encodings by default, and this registration makes the
            // legacy code pages available through Encoding.GetEncoding.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            //Diagnostic enabled for internal debug information
            TraceBase.DefaultLevel = TraceLevel.Debug;

            using (ConsoleLogic.DisableQuickEdit())
            {
                // The console trace listener is added only when a user session is interactive, for
                // example not when the process runs as a service.
                if (Environment.UserInteractive)
                {
                    TraceBase.AddListener(new LandaliaTraceConsoleListener());
                }

                try
                {
                    // The handler is attached before Start, so exceptions thrown on other threads
                    // during startup are at least traced.
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
                    SetTimerResolution();
                    Start();
                    // Blocks in the input loop. A true result returns from Main without reaching
                    // Stop.
                    var exit = UserInteraction.ProcessUserInput(server!);
                    if (exit)
                    {
                        return;
                    }

                    Stop();
                }
                catch (Exception e)
                {
                    TraceModule.Error(e, "Failed to start server " + e.Message);
                }
            }
        }

        /// <summary>
        /// Specifies which implementation is to be used for calculating the digest and creating signatures.
        /// </summary>
        private static void SetPlatformSecurityProvider(ApplicationInstanceBase applicationInstance)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                applicationInstance.SecurityProvider = new WindowsSecurityProvider();
            }
        }

        /// <summary>
        /// Logs the clock resolution. On Windows, if the current timer resolution is larger than
        /// the reported maximum, it sets the maximum and logs the value that was actually applied.
        /// </summary>
        private static void SetTimerResolution()
        {
            ConsoleLogic.WriteSystemClockResolution();

            //The control of the clock resolution via NtSetTimerResolution is currently only on windows supported
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                var resolutionInfo = WinApi.QueryTimerResolution();

                if (resolutionInfo.Current <= resolutionInfo.Max)
                {
                    return;
                }

                var actualClockResolution = WinApi.SetTimerResolution(resolutionInfo.Max);

                // The value is in 100-nanosecond units, so dividing by 10,000 gives milliseconds.
                // For example, 5000 is printed as "  5000 (0.500 ms)".
                TraceModule.Info($"Set system clock resolution to {actualClockResolution,6} ({actualClockResolution / 10_000d,3:0.000' ms'})");
            }
        }
    }

    /// <summary>
    /// A logger bound to the trace module named "boot". Both files write their messages through its
    /// static methods.
    /// </summary>
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("boot")
            {
            }
        }
    }
}
