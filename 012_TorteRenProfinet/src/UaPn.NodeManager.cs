/*
 * Registers the PROFINET information model with the OPC UA server, but only if a module
 * configuration file marks the driver active. Startup reads that flag, and when it is set it adds
 * the PROFINET namespace URI, imports the nodeset embedded in this assembly, registers encodeable
 * types and then runs the base startup. Exceptions in Startup and Shutdown are logged and
 * swallowed, so a failure never propagates to the server.
 */
using System;
using System.IO.Abstractions;
using System.Reflection;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework;
using TorteRen.Framework.Components;
using TorteRen.Profinet.UaPn;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Profinet
{
    /// <summary>
    ///     The ua pn node manager.
    /// </summary>
    [UsedImplicitly]
    public class UaPnNodeManager : TelbeliaNodeManger
    {
        /// <summary>
        ///     The environment.
        /// </summary>
        private readonly IEnvironment environment;

        /// <summary>
        ///     Initializes a new instance of the <see cref="UaPnNodeManager"/> class.
        /// </summary>
        /// <param name="server">
        /// The server.
        /// </param>
        /// <param name="samplingManager">
        /// The sampling manager.
        /// </param>
        /// <param name="clock">
        /// The clock.
        /// </param>
        /// <param name="environment">
        /// The environment.
        /// </param>
        /// <param name="userAccessManager">
        /// The user access manager.
        /// </param>
        /// <param name="configuration">
        /// The configuration.
        /// </param>
        public UaPnNodeManager(
            [NotNull] ServerManager                             server,
            [NotNull] ITelbeliaUserAccessManager                     userAccessManager,
            [NotNull] ISamplingManager samplingManager,
            [NotNull] IClock                                    clock,
            [NotNull] IEnvironment                              environment,
            [CanBeNull] TelbeliaComponentConfig                      configuration) : base(
            server, userAccessManager, samplingManager, clock, configuration)
        {
            // The base constructor receives the other arguments unchecked here, but a null
            // environment throws at once.
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
        }

        #region Overrides

        /// <inheritdoc />
        public override void Shutdown()
        {
            try
            {
                TraceModule.ProgramFlow("Stopping UaPnNodeManager.");
                // A failing base shutdown is logged as an error instead of being rethrown.
                base.Shutdown();
            }
            catch (Exception exception)
            {
                TraceModule.Error(exception, "Failed to stop UaPnNodeManager!");
            }
        }

        /// <inheritdoc />
        public override void Startup()
        {
            try
            {
                IFileInfo pnConfigurationFileInfo = this.environment.GetFileInfo(KnownFolder.DC_COMMON, "Common/Modules_PNIODriver.xml");
                // The return value of TryReadBooleanFromXmlConfig is ignored, so only the isActive
                // output decides whether the model is loaded.
                this.environment.TryReadBooleanFromXmlConfig(pnConfigurationFileInfo, "string(/ModuleList/Module/@isActive)", out bool isActive);

                if (!isActive)
                {
                    TraceModule.Info("Profinet is not active!");
                    // When inactive, the method returns before base.Startup, so neither the
                    // namespace nor the model is registered.
                    this.IsActive = false;
                 
                    return;
                }

                TraceModule.ProgramFlow("Starting UaPnNodeManager.");
                // Order matters: namespace, nodeset import, encodeable type registration, then
                // base.Startup. An exception at any step is logged, and the remaining steps,
                // including base.Startup, are skipped.
                this.AddNamespaceUri("http://opcfoundation.org/UA/PROFINET/");
                TraceModule.ProgramFlow("Loading the UaPn Model.");
                this.ImportUaNodeset(Assembly.GetExecutingAssembly(), "Opc.Ua.Pn.NodeSet2.xml");
                EncodeableTypes.RegisterEncodeableTypes(MessageContext.GlobalContext);
                base.Startup();
            }
            catch (Exception exception)
            {
                TraceModule.Error(exception, "Failed to start UaPnNodeManager!");
            }
        }

        #endregion
    }
}
