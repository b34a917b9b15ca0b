/*
 * Hosts the OPC UA server's session, identity and node-manager lifecycle on top of the NormeTra
 * server base class, adding logging around its state changes. Node managers are handed in once
 * through InitializeNodeManagers and are started when the root node manager comes up: first
 * synchronously one by one, then through parallel asynchronous structure-provider creation bounded
 * by a three-minute wait. Session events keep a shared, lock-guarded set of the locales that
 * active sessions prefer, and reconfiguration start and end events are passed on to every
 * structure-provider manager. Handlers attached during startup are detached in OnServerStopping
 * before shutdown listeners are told and the base class stops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using Landalia.OpcUaModel;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.ServerManager
{
    /// <summary>
    /// Identity checks go to the injected validators, and user-rights configuration is started and
    /// shut down together with the server.
    /// </summary>
    [UsedImplicitly]
    public class TelbeliaServerManager : NormeTra.UaServer.ServerManager, IInitializeServerManager, IServerShutDownNotifier
    {
        /// <summary>
        /// Union of the preferred locales of activated sessions; the comparer treats "en-US" and
        /// "EN-us" as one entry. Every read and write holds a lock on this set.
        /// </summary>
        private readonly ISet<string> activeLocals = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Checks X509 certificate identity tokens in AuthenticateUser.
        /// </summary>
        private readonly IUserValidator<X509IdentityToken> certificateValidator;
        /// <summary>
        /// Raises ReconfigStart and ReconfigEnd; the handlers for both are attached only in
        /// OnRootNodeManagerStarted.
        /// </summary>
        private readonly IReconfigNotifier reconfigNotifier;

        [UsedImplicitly]
        private readonly IKxrResourceManager kxrResourceManager;

        /// <summary>
        /// Checks user name and password identity tokens in AuthenticateUser.
        /// </summary>
        private readonly IUserValidator<UserNameIdentityToken> userNameValidator;
        /// <summary>
        /// Started in OnRootNodeManagerStarted and shut down in OnServerStopping.
        /// </summary>
        private readonly IUserRightsConfigurationManager userRightsConfigManager;
        /// <summary>
        /// Set only by InitializeNodeManagers, and true only when the list passed there is
        /// non-empty.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Stays empty until InitializeNodeManagers replaces it, so every startup and reconfig loop
        /// below does nothing before that call.
        /// </summary>
        private IList<INodeManager> nodeManagers = new List<INodeManager>();

        public TelbeliaServerManager(
            IUserValidator<UserNameIdentityToken> userNameValidator,
            IUserValidator<X509IdentityToken> certificateValidator,
            IUserRightsConfigurationManager userRightsConfigManager,
            IReconfigNotifier reconfigNotifier,
            IKxrResourceManager kxrResourceManager,
            IClock clock)
        {
            // The clock is needed to time OnRootNodeManagerStarted, so a missing one fails
            // construction at once.
            Clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.userNameValidator = userNameValidator ?? throw new ArgumentNullException(nameof(userNameValidator));
            this.certificateValidator = certificateValidator ?? throw new ArgumentNullException(nameof(certificateValidator));
            this.userRightsConfigManager = userRightsConfigManager ?? throw new ArgumentNullException(nameof(userRightsConfigManager));
            this.reconfigNotifier = reconfigNotifier;
            this.kxrResourceManager = kxrResourceManager ?? throw new ArgumentNullException(nameof(kxrResourceManager));

            // Gives the notifier a reference back to this manager; this runs in the constructor,
            // before any event handler is attached.
            reconfigNotifier.ServerManager = this;
        }

        public event EventHandler ServerShuttingDown;

        bool IInitializeServerManager.IsInitialized => isInitialized;

        IList<INodeManager> IInitializeServerManager.NodeManagers => nodeManagers;

        void IInitializeServerManager.InitializeNodeManagers(IList<INodeManager> managers)
        {
            // Once a non-empty list has been accepted, any further call throws instead of
            // replacing it; after an empty list the call can be made again.
            if (((IInitializeServerManager) this).IsInitialized)
                throw new ArgumentNullException(nameof(managers));
            // The list is wrapped read-only, so callers reading NodeManagers cannot add or remove
            // managers through it.
            nodeManagers = new ReadOnlyCollection<INodeManager>(managers ?? throw new ArgumentNullException(nameof(managers)));
            // An empty list leaves the manager uninitialized, e.g. passing zero managers keeps
            // IsInitialized false.
            isInitialized = nodeManagers.Any();
        }

        public IReadOnlyList<string> ActiveLocals
        {
            get
            {
                lock (activeLocals)
                {
                    // Copies the set under the lock and returns that snapshot, so callers can
                    // enumerate it while sessions keep changing the set.
                    return new ReadOnlyCollection<string>(activeLocals.ToList());
                }
            }
        }

        /// <summary>
        /// Passed to the OpcUaNodeManager built in OnRootNodeManagerStarted, so it has to be set
        /// before the root node manager starts.
        /// </summary>
        public ITelbeliaUserAccessManager UserAccessManager { get; set; }

        private IClock Clock { get; }

        public override ResponseHeader CreateMonitoredItems(
            RequestHeader requestHeader,
            uint subscriptionId,
            TimestampsToReturn timestampsToReturn,
            MonitoredItemCreateRequestCollection itemsToCreate,
            out MonitoredItemCreateResultCollection results,
            out DiagnosticInfoCollection diagnosticInfos)
        {
            // Only logs the subscription and the item count, then leaves the request to the base
            // class unchanged.
            TraceModule.Info($"subscriptionId {subscriptionId} monitoredItemsCount: {itemsToCreate.Count}");

            var result = base.CreateMonitoredItems(
                requestHeader,
                subscriptionId,
                timestampsToReturn,
                itemsToCreate,
                out results,
                out diagnosticInfos);

            return result;
        }

        public override void Stop(uint secondsTillShutdown, LocalizedText shutdownReason, bool restart)
        {
            // Logs before delegating, so the shutdown reason is recorded even if the base stop
            // fails.
            TraceModule.Info(
                restart
                    ? $"KrcServerManager change server state to {ServerState.Shutdown} with restart due to {shutdownReason.Text}."
                    : $"KrcServerManager change server state to {ServerState.Shutdown} due to {shutdownReason.Text}");
            base.Stop(secondsTillShutdown, shutdownReason, restart);
        }

        public override void Stop()
        {
            // Here the log comes after the base call and is only written once it has returned.
            base.Stop();
            TraceModule.Warning("KrcServerManager has stopped!");
        }

        protected override StatusCode ChangeServerState(ServerState state, DateTime estimatedReturnTime)
        {
            TraceModule.Info($"KrcServerManager change server state to {state} estimated Return Time {estimatedReturnTime}");
            return base.ChangeServerState(state, estimatedReturnTime);
        }

        protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
        {
            // Measures the whole startup sequence; the elapsed milliseconds are logged at the end.
            var sw = Clock.StartNewStopwatch();
            TraceModule.ProgramFlow("=> RootNodeManagerStarted");

            // Certificate and identity handlers are attached before any node manager starts; they
            // are detached again in OnServerStopping.
            Application.UntrustedCertificate += ApplicationUntrustedCertificate;
            Application.MissingApplicationCertificate += ApplicationMissingApplicationCertificate;
            SessionManager.ImpersonateUser += AuthenticateUser;
            // Applies the default node access info to the PublishSubscribe object.
            CoreNodeManager.SetNodePermissions(
                ObjectIds.PublishSubscribe,
                TelbeliaNodeAccessInfo.Default, true);
            new OpcUaNodeManager(this, UserAccessManager, true).Startup();
            // The two Landalia types are registered with the global factory before user rights and
            // node managers start.
            EncodeableFactory.GlobalFactory.AddEncodeableType(typeof(LandaliaFieldMetaData));
            EncodeableFactory.GlobalFactory.AddEncodeableType(typeof(LandaliaDataSetMetaDataType));
            userRightsConfigManager.Startup();
            // Runs Startup on every node manager first; the asynchronous structure-provider pass
            // that follows only handles managers that implement IStructureProviderManager.
            SyncNodeManagerInitialization();
            AsyncNodeManagerInitialization();
            // Reconfig handlers are attached only after both initialization passes have returned,
            // so managers get no Before or AfterReconfig call during their startup.
            reconfigNotifier.ReconfigStart += ReconfigStartEventReceived;
            reconfigNotifier.ReconfigEnd += ReconfigEndEventReceived;
            TraceModule.ProgramFlow($"<= RootNodeManagerStarted {sw.ElapsedMilliseconds}[ms]");
        }

        protected override void OnServerStarting(ApplicationInstanceBase application)
        {
            base.OnServerStarting(application);
            TraceModule.Info($"KrcServerManager change server state to {ServerState.Running}.");
        }

        protected override void OnServerStopping()
        {
            // Detaches everything attached in the startup callbacks before shutdown listeners run,
            // so no session, identity or reconfig event reaches this manager while it stops.
            SessionManager.SessionActivated -= OnSessionChanged;
            SessionManager.SessionClosing -= OnSessionChanged;
            SessionManager.SessionCreated -= OnSessionChanged;
            SubscriptionManager.SubscriptionCreated -= OnSubscriptionChanged;
            SubscriptionManager.SubscriptionDeleted -= OnSubscriptionChanged;
            Application.UntrustedCertificate -= ApplicationUntrustedCertificate;
            Application.MissingApplicationCertificate -= ApplicationMissingApplicationCertificate;
            SessionManager.ImpersonateUser -= AuthenticateUser;
            reconfigNotifier.ReconfigStart -= ReconfigStartEventReceived;
            reconfigNotifier.ReconfigEnd -= ReconfigEndEventReceived;

            // Listeners are told before user rights are shut down and before the base class stops.
            ServerShuttingDown?.Invoke(this, EventArgs.Empty);
            userRightsConfigManager.Shutdown();
            TraceModule.Info("KrcServerManager is stopping!");
            base.OnServerStopping();
        }

        protected override void OnSessionManagerStarted(SessionManager sessionManager)
        {
            base.OnSessionManagerStarted(sessionManager);
            // The same handler serves three events; the reason argument tells OnSessionChanged
            // which one fired.
            sessionManager.SessionActivated += OnSessionChanged;
            sessionManager.SessionClosing += OnSessionChanged;
            sessionManager.SessionCreated += OnSessionChanged;
        }

        protected override void OnSubscriptionManagerStarted(SubscriptionManager subscriptionManager)
        {
            base.OnSubscriptionManagerStarted(subscriptionManager);
            // One handler serves both events; its flag tells creation from deletion.
            subscriptionManager.SubscriptionCreated += OnSubscriptionChanged;
            subscriptionManager.SubscriptionDeleted += OnSubscriptionChanged;
        }

        private static void ApplicationUntrustedCertificate(
            object sender,
            UntrustedCertificateEventArgs untrustedCertificateEvent)
        {
            TraceModule.Warning($"KrcServerManager unknown certificate not trusted: {untrustedCertificateEvent}.");
        }

        private static void OnSubscriptionChanged(Subscription subscription, bool deleted)
        {
            // Picks the word put in the log line from the deleted flag.
            var deletionPrefix = deleted ? "deleted" : "created";

            TraceModule.Info($"Id={subscription.Id} in session \"{subscription.Session.SessionName}\" " +
                                        $"with sessionID: {(Guid)subscription.Session.Id.Identifier} with " +
                                        $"{subscription.MonitoredItemCount} monitoredItems {deletionPrefix}." +
                                        $"PublishingInterval: {subscription.PublishingInterval}");
        }

        /// <summary>
        /// Collects the message and every inner exception message into one error log entry.
        /// </summary>
        private static void ReportException(AggregateException ex, string message)
        {
            var stringBuilder = new StringBuilder(message);
            // The predicate returns true for each inner exception, so Handle marks all of them
            // handled and rethrows nothing.
            ex.Handle(
                e =>
                {
                    stringBuilder.Append("\r\n      InnerError: " + e.Message);
                    return true;
                });
            TraceModule.Error(stringBuilder.ToString());
        }

        /// <summary>
        /// Called only when the three-minute wait in AsyncNodeManagerInitialization has timed out;
        /// each pair is logged under the type name of its node manager.
        /// </summary>
        private static void ReportTaskErrors(
            IEnumerable<Tuple<Task, IStructureProviderManager>> tasks)
        {
            // Tasks that have already finished are skipped; only those still outstanding are
            // reported.
            foreach ((var task, var nodeManager) in tasks.Where(task => !task.Item1.IsCompleted))
            {
                if (task.IsFaulted)
                {
                    ReportException(task.Exception,
                        "For the nodeManager " + nodeManager.GetType().Name + "  the async creation of its structure providers cannot be called! Details:");
                }
                else if (task.IsCanceled)
                {
                    TraceModule.Error(
                        "For the nodeManager " + nodeManager.GetType().Name +
                        "  the async creation of its structure providers was canceled!");
                }
                else
                {
                    TraceModule.Warning(
                        "For the nodeManager " + nodeManager.GetType().Name +
                        "  the async creation of its structure providers is not finished!");
                }
            }
        }

        private void ApplicationMissingApplicationCertificate(object sender, CreateCertificateEventArgs e)
        {
            TraceModule.Info("KrcServerManager Application Certificate is missing!");
        }

        /// <summary>
        /// Starts structure-provider creation on all provider managers together, waits up to three
        /// minutes and logs each manager's in-memory node count; failures are logged, never thrown
        /// to the caller.
        /// </summary>
        private void AsyncNodeManagerInitialization()
        {
            try
            {
                // ToArray runs the selector exactly once; the array is enumerated again for the
                // wait and for logging, and a lazy query would call CreateStructureProvidersAsync
                // again each time.
                var tasks = nodeManagers.OfType<IStructureProviderManager>().Select(nodeManager =>
                {
                    try
                    {
                        return Tuple.Create(nodeManager.CreateStructureProvidersAsync(), nodeManager);
                    }
                    catch (StatusException e)
                    {
                        TraceModule.Error(e,
                            "For the nodeManager " + nodeManager.GetType().Name +
                            "  the async creation of its structure providers cannot be called!");
                    }
                    catch (Exception e)
                    {
                        TraceModule.Error(e,
                            $"Fatal Error! For the nodeManager {nodeManager.GetType().Name} '{nodeManager.DefaultNamespaceIndex}'" +
                            $" the async creation of its structure providers failed!");
                    }

                    // A manager whose call threw synchronously gets an already completed task, so
                    // it still takes part in the wait and in the node-count log.
                    return Tuple.Create(Task.CompletedTask, nodeManager);
                }).ToArray();
                // If every task ends in time but one faulted or was canceled, WaitAll throws an
                // AggregateException, which the catch below reports.
                if (!Task.WaitAll(tasks.Select(tuple => tuple.Item1).ToArray(), TimeSpan.FromMinutes(3)))
                {
                    ReportTaskErrors(tasks);
                }

                // Runs only if WaitAll did not throw, also after a timeout, so counts may be
                // logged for managers that are still creating providers.
                foreach ((_, var provider) in tasks)
                {
                    TraceModule.Info($"The {provider.GetType().Name} '{provider.DefaultNamespaceUri}' managed {provider.InMemoryNodeCount} " +
                                                $"nodes after initialization!");
                }
            }
            catch (AggregateException e)
            {
                ReportException(e,
                    "Not all node managers can create their structure providers!");
            }
            catch (Exception e)
            {
                TraceModule.Error(e,
                    "Fatal Error! Not all node managers can be create their structure providers!");
            }
        }

        /// <summary>
        /// Sets args.Identity on success or args.IdentityValidationError on failure, depending on
        /// the kind of token the client sent.
        /// </summary>
        private void AuthenticateUser(
            Session session,
            ImpersonateEventArgs args)
        {
            // A client that sends no identity token at all is treated as anonymous, with no
            // validator involved.
            if (args.NewIdentity == null)
            {
                args.Identity = new UserIdentity(new AnonymousIdentityToken());
                return;
            }

            try
            {
                switch (args.NewIdentity)
                {
                    case AnonymousIdentityToken needed:
                        args.Identity = new UserIdentity(needed);
                        // Anonymous users are given scope id 0, unlike the null-token case above,
                        // which gets no scope id.
                        args.Identity.ScopeIds.Add(0u);

                        return;

                    case UserNameIdentityToken token:
                        // The validators return the identity to use, or throw to reject the user.
                        args.Identity = userNameValidator.ValidateUser(token, session);
                        return;

                    case X509IdentityToken token:
                        args.Identity = certificateValidator.ValidateUser(token, session);
                        return;
                }
            }
            catch (StatusException e)
            {
                // A rejection carried as a StatusException keeps its own status code for the
                // client.
                args.IdentityValidationError = e.StatusCode;
                return;
            }
            catch (Exception)
            {
            }

            // Reached for any other exception and for token types that none of the cases match,
            // e.g. an issued token, all of which get BadIdentityTokenRejected.
            args.IdentityValidationError = StatusCodes.BadIdentityTokenRejected;
        }

        /// <summary>
        /// Logs the session event with its client details, then updates activeLocals for that
        /// event.
        /// </summary>
        private void OnSessionChanged(Session session, SessionEventReason reason)
        {
            TraceModule.Info($"{reason} \"{session.SessionName}\" " +
                                        $"with sessionID: {(Guid)session.Id.Identifier} by " +
                                        $"{session.Identity?.DisplayName ?? "Anonymous"}, ApplicationName: {session.SessionDiagnostics.SessionDiagnostics.ClientDescription.ApplicationName} " +
                                        $"certificate: {session.ClientCertificate?.ToString() ?? "none"}." +
                                        $" ActualSessionTimeout: {session.SessionDiagnostics.SessionDiagnostics.ActualSessionTimeout}");

            switch (reason)
            {
                // Created and Activated only add this session's locales to the set; nothing is
                // removed.
                case SessionEventReason.Created:
                case SessionEventReason.Activated:
                    lock (activeLocals)
                    {
                        // A session with no preferred locales leaves the set unchanged.
                        if (session.PreferredLocales != null)
                            foreach (var locale in session.PreferredLocales)
                            {
                                try
                                {
                                    CultureInfo.GetCultureInfo(locale);
                                    activeLocals.UnionWith(session.PreferredLocales);
                                }
                                catch (CultureNotFoundException cultureNotFoundException)
                                {
                                    // An unknown culture name is logged and the loop moves on to
                                    // the next locale.
                                    TraceModule.Error(cultureNotFoundException, $"Culture {locale} not found.");
                                }
                            }
                    }

                    break;
                // Closing rebuilds the set from scratch: it is cleared and refilled from the other
                // activated sessions, leaving out the session that is going away.
                case SessionEventReason.Closing:
                    lock (activeLocals)
                    {
                        activeLocals.Clear();
                        // E.g. with sessions A (de-DE) and B (en-US) both activated and B closing,
                        // the set ends up holding only de-DE.
                        foreach (var activeSessions in this.SessionManager.GetSessions(this.DefaultRequestContext)
                            .Where(s => s.Activated && s.Id != session.Id))
                        {
                            if (activeSessions.PreferredLocales != null)
                            foreach (var locale in activeSessions.PreferredLocales)
                            {
                                try
                                {
                                    CultureInfo.GetCultureInfo(locale);
                                    activeLocals.UnionWith(activeSessions.PreferredLocales);
                                }
                                catch (CultureNotFoundException cultureNotFoundException)
                                {
                                    TraceModule.Error(cultureNotFoundException, $"Culture {locale} not found.");
                                }
                            }
                        }
                    }

                    break;
                // Closed rebuilds the set the same way as Closing, again leaving out the session
                // named in the event.
                case SessionEventReason.Closed:
                    lock (activeLocals)
                    {
                        activeLocals.Clear();
                        foreach (var activeSessions in this.SessionManager.GetSessions(this.DefaultRequestContext)
                            .Where(s => s.Activated && s.Id != session.Id))
                        {
                            if (activeSessions.PreferredLocales != null)
                            foreach (var locale in activeSessions.PreferredLocales)
                            {
                                try
                                {
                                    CultureInfo.GetCultureInfo(locale);
                                    activeLocals.UnionWith(activeSessions.PreferredLocales);
                                }
                                catch (CultureNotFoundException cultureNotFoundException)
                                {
                                    TraceModule.Error(cultureNotFoundException, $"Culture {locale} not found.");
                                }
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Every provider manager gets AfterReconfig; an exception from one is logged and the loop
        /// goes on with the next manager.
        /// </summary>
        private void ReconfigEndEventReceived(object sender, EventArgs e)
        {
            TraceModule.Info("Reconfiguration END detected. Notify all StructureProviders!");
            foreach (var nodeManager in nodeManagers.OfType<IStructureProviderManager>())
            {
                try
                {
                    nodeManager.AfterReconfig();
                }
                catch (StatusException statusException)
                {
                    TraceModule.Error(statusException, 
                        "For the nodeManager " + nodeManager.GetType().Name + "  the end reconfig notification failed!");
                }
                catch (Exception exception)
                {
                    TraceModule.Error(exception,
                        "Fatal Error! For the nodeManager " + nodeManager.GetType().Name + "  the end reconfig notification failed!");
                }
            }
        }

        /// <summary>
        /// Counterpart of ReconfigEndEventReceived, calling BeforeReconfig on each provider manager
        /// with the same per-manager error handling.
        /// </summary>
        private void ReconfigStartEventReceived(object sender, EventArgs args)
        {
            TraceModule.Info("Reconfiguration START detected. Notify all StructureProviders!");
            foreach (var nodeManager in nodeManagers.OfType<IStructureProviderManager>())
            {
                try
                {
                    nodeManager.BeforeReconfig();
                }
                catch (StatusException statusException)
                {
                    TraceModule.Error(statusException,
                        "For the nodeManager " + nodeManager.GetType().Name + "  the start reconfig notification failed!");
                }
                catch (Exception exception)
                {
                    TraceModule.Error(exception,
                        "Fatal Error! For the nodeManager " + nodeManager.GetType().Name + "  the start reconfig notification failed!");
                }
            }
        }

        /// <summary>
        /// One manager's failing Startup is logged and does not keep the remaining managers from
        /// starting.
        /// </summary>
        private void SyncNodeManagerInitialization()
        {
            foreach (var nodeManager in nodeManagers)
                try
                {
                    nodeManager.Startup();
                }
                catch (StatusException statusException)
                {
                    TraceModule.Error(statusException,
                        "For the nodeManager " + nodeManager.GetType().Name + "  the sync creation of its structure providers failed!");
                }
                catch (Exception exception)
                {
                    TraceModule.Error(exception,
                        "Fatal Error! For the nodeManager " + nodeManager.GetType().Name + "  the sync creation of its structure providers failed!");
                }
        }
    }
}
