/*
 * Keeps one management session to the configured server and a keyed set of sampling sessions, and
 * turns the management session's status changes into Rx streams. The constructor builds the
 * default session, forwards its status events to the repository's own ConnectionStatusUpdate
 * event, and schedules a single connect three seconds later. That event feeds one shared
 * observable that drops repeated statuses, and this observable is split into ConnectedEvent and
 * DisconnectedEvent, each sampled every 500 ms. GetSession finds or creates a session per
 * discovery URL and user, then brings its identity, connection and locale in line with the
 * request. Clear and Dispose tear down the sampling sessions under a lock, and Dispose also stops
 * the timer and the default session.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher
{
    internal sealed class OpcSessionRepository : IOpcSessionRepository, IDisposable
    {
        private readonly IRxLogger logger;

        public IObservable<ServerConnectionStatusUpdateEventArgs> ConnectedEvent { get; private set; }

        public IObservable<ServerConnectionStatusUpdateEventArgs> DisconnectedEvent { get; private set; }

        public event EventHandler<ServerConnectionStatusUpdateEventArgs> ConnectionStatusUpdate;

        private readonly object                             sessionLock     = new object();
        /// <summary>
        /// Keys have the form "&lt;absolute discovery URI&gt;@&lt;identity name&gt;" (see
        /// CreateKey), so the language is not part of the key and one session per server and user
        /// serves every requested language.
        /// </summary>
        private readonly ConcurrentDictionary<string, IOpcSession> pubSubSessions = new ConcurrentDictionary<string, IOpcSession>();
        // Kept so the first connect is not collected before it fires, and stopped on Dispose.
        private readonly Timer firstConnectTimer;

        public OpcSessionRepository(ApplicationInstanceBase app, UserIdentity userIdentity, IRxLogger logger, string localUrl)
        {
            LandaliaLogger.Info("Create SessionRepository");
            this.logger = logger;

            DefaultUserIdentity = userIdentity;

            // IObservables erstellen
            CreateConnectionStateChangedObservables();

            // Standard Session (Localhost) verwenden zum PubSub-Konfigurieren und f√ºr den "normale" Datentransfer
            DefaultSession = new OpcSession(new Session(app))
            {
                UserIdentity = userIdentity,
                SessionName  = app.ApplicationUri + ".Management",
                PreferredLocales = new List<string> { "en-US" }
            };
            DefaultSession.ConnectionStatusUpdate += OnConnectionStatusUpdate;
            // Due time 3 s with an infinite period makes the timer fire exactly once; with
            // RetryInitialConnect.Yes the session keeps retrying if the server is not up yet.
            firstConnectTimer = new Timer(state => DefaultSession.Connect(localUrl, SecuritySelection.None, null, RetryInitialConnect.Yes,
                                                      DefaultSession.DefaultRequestSettings),
                                                      null, TimeSpan.FromSeconds(3), Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Reaktive Überwachung des Verbindungsstatus initiieren
        /// </summary>
        private void CreateConnectionStateChangedObservables()
        {
            // Publish().RefCount() lets both derived streams share one subscription to
            // ConnectionStatusUpdate, attached while at least one of them has a subscriber, so
            // each status change passes the de-duplication once.
            var source   = CreateConnectionStateEventObservable().Publish().RefCount();
            // Four statuses count as a loss of connection; Sample then emits at most the latest
            // matching status per 500 ms window, so a burst such as Disconnected followed by
            // ServerShutdownInProgress yields one event.
            DisconnectedEvent = source.Where(args => args.Status == ServerConnectionStatus.Disconnected ||
                                                           args.Status == ServerConnectionStatus.ServerShutdownInProgress ||
                                                           args.Status == ServerConnectionStatus.ConnectionErrorClientReconnect ||
                                                           args.Status == ServerConnectionStatus.ConnectionWarningWatchdogTimeout)
                                      .Sample(TimeSpan.FromMilliseconds(500))
                                      .Where(args => args != null)
                                      .Log(logger, "DefaultSession disconnected.", LogLevel.Info, null, args => $"ServerConnectionStatus: {args}");

            // An automatically recreated session counts as connected, so subscribers react to it
            // the same way as to a fresh connect.
            ConnectedEvent = source.Where(args => args.Status == ServerConnectionStatus.Connected || args.Status == ServerConnectionStatus.SessionAutomaticallyRecreated)
                                 .Sample(TimeSpan.FromMilliseconds(500))
                                 .Log(logger, "DefaultSession connected.", LogLevel.Info, null, args => $"ServerConnectionStatus: {args}");
        }

        private IObservable<ServerConnectionStatusUpdateEventArgs> CreateConnectionStateEventObservable()
        {
            // Statuses are compared by value, e.g. Connected, Connected, Disconnected arrives as
            // Connected, Disconnected; the event arguments themselves are passed on unchanged.
            return Observable.FromEventPattern<ServerConnectionStatusUpdateEventArgs>(h => ConnectionStatusUpdate += h,
                                            h => ConnectionStatusUpdate -= h)
                             .DistinctUntilChanged(pattern => pattern.EventArgs.Status)
                             .Select(pattern =>
                                     {
                                         LandaliaLogger.Info("connection state event => {0}", pattern.EventArgs?.Status);
                                         return pattern.EventArgs;
                                     });
        }

        public IOpcSession DefaultSession { get; }

        public IDictionary<string, IOpcSession> PubSubSessions => pubSubSessions;

        private UserIdentity DefaultUserIdentity { get; }


        /// <summary>
        /// With the default argument the user name is the enum member's name, "LocalPublisher".
        /// </summary>
        public static UserIdentity CreateUserIdentity(PublisherIdentity identity = PublisherIdentity.LocalPublisher)
        {
            return new UserIdentity
            {
                UserName     = identity.ToString(),
                IdentityType = UserIdentityType.UserName,
                Password     = "PASSWORD_PLACEHOLDER"
            };
        }

        /// <summary>
        /// Any non-certificate default identity is replaced by a user-name identity built from the
        /// publisher identity.
        /// </summary>
        public UserIdentity GetUserIdentity(PublisherIdentity publisherIdentity)
        {
            // A publisher started with a user certificate samples under that certificate too.
            return DefaultUserIdentity.IdentityType == UserIdentityType.Certificate ? DefaultUserIdentity : CreateUserIdentity(publisherIdentity);
        }

        public IOpcSession GetSession(PublisherIdentity identity, Uri discoveryUri, string language)
        {
            return GetSession(GetUserIdentity(identity), discoveryUri, language);
        }

        public IOpcSession GetSession(UserIdentity identity, Uri discoveryUri, string language)
        {
            // "auto" is resolved through the default session, so it depends on that session being
            // usable.
            if (language == "auto") {
                language = PubSubConfigurationHelper.GetCurrentLanguage(DefaultSession);
            }

            // The factory only runs for a new key; the new session reuses the default session's
            // Application and is named "<ApplicationUri>.Sampling<identity name>", with the
            // requested language as its only locale.
            var session
                = pubSubSessions.GetOrAdd(CreateKey(identity, discoveryUri), key =>
                                                                             {
                                                                                 var app =
                                                                                     ((Session
                                                                                       ) DefaultSession.Session)
                                                                                     .Application;
                                                                                 return
                                                                                     new OpcSession(
                                                                                                   new Session(app))
                                                                                     {
                                                                                         UserIdentity = identity,
                                                                                         SessionName =
                                                                                             app.ApplicationUri +
                                                                                             ".Sampling" +
                                                                                             GetUserIdentityName(
                                                                                                                 identity)
                                                                                        , PreferredLocales = new List<string> {
                                                                                           language
                                                                                        }
                                                                                     };
                                                                             });

            // The key matches on the identity name only, so an entry can hold a different
            // identity, e.g. the same user name with another password; a connected session
            // switches user live, otherwise the identity is just stored for the next connect.
            if (!IsEquals(identity, session.UserIdentity))
            {
                if (session.ConnectionStatus == ServerConnectionStatus.Connected)
                {
                    session.ChangeUser(identity);
                }
                else
                {
                    session.UserIdentity = identity;
                }
            }

            // Only the exact Disconnected status triggers a connect; any other status goes to the
            // locale check. The new locale list is set on the underlying Session before ChangeUser
            // is called with the same identity, so that call runs with the requested language.
            if (session.ConnectionStatus == ServerConnectionStatus.Disconnected)
            {
                session.Connect(discoveryUri.AbsoluteUri, SecuritySelection.None, null, RetryInitialConnect.Yes, session.DefaultRequestSettings);
            } else if (((Session)session.Session).PreferredLocales?.FirstOrDefault() != language) {
                ((Session)session.Session).PreferredLocales = new List<string> {language};
                session.ChangeUser(identity);
            }

            return session;
        }

        /// <summary>
        /// Two nulls are equal, one null is not, and the same reference is equal; otherwise the
        /// comparison depends on the identity type, where IssuedToken identities never compare
        /// equal and an unknown type throws.
        /// </summary>
        private static bool IsEquals(UserIdentity identity, UserIdentity other)
        {
            if (identity == null && other == null) return true;

            if (other == null) return false;

            if (identity == null) return false;

            if (identity == other) return true;

            if (identity.IdentityType != other.IdentityType) return false;

            switch (identity.IdentityType)
            {
                case UserIdentityType.Anonymous:    return true;
                case UserIdentityType.UserName:     return identity.UserName == other.UserName && identity.Password == other.Password;
                case UserIdentityType.Certificate:  return identity.Certificate.Thumbprint == other.Certificate.Thumbprint;
                case UserIdentityType.IssuedToken:  return false;
                case UserIdentityType.Kerberos:     return identity.XmlTokenType == other.XmlTokenType && identity.XmlToken == other.XmlToken;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the sampling sessions are removed; the default session stays connected.
        /// </summary>
        public void Clear()
        {
            // Lasse DefaultSession unangetastet

            ClearPubSubSessions();
        }

        /// <summary>
        /// The handler is detached first so status changes raised during tear-down no longer reach
        /// the streams, and the timer is disposed before the default session so a pending first
        /// connect does not fire.
        /// </summary>
        public void Dispose()
        {
            LandaliaLogger.Info("Dispose SessionRepository");

            DefaultSession.ConnectionStatusUpdate -= OnConnectionStatusUpdate;

            firstConnectTimer.Dispose();
            DefaultSession.Dispose();

            ClearPubSubSessions();
        }

        private static string CreateKey(UserIdentity identity, Uri discoveryUri)
        {
            return discoveryUri.AbsoluteUri + "@" + GetUserIdentityName(identity);
        }


        /// <summary>
        /// Anonymous maps to "Anonymous", the other handled types to the user name, certificate
        /// thumbprint or XML token; IssuedToken and other types throw, which also makes CreateKey
        /// throw for them.
        /// </summary>
        private static string GetUserIdentityName(UserIdentity identity)
        {
            switch (identity.IdentityType)
            {
                case UserIdentityType.Anonymous:    return identity.IdentityType.ToString();
                case UserIdentityType.UserName:     return identity.UserName;
                case UserIdentityType.Certificate:  return identity.Certificate.Thumbprint;
                case UserIdentityType.Kerberos:     return identity.XmlToken;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The lock keeps concurrent Clear and Dispose calls from tearing down the same sessions
        /// twice; a failed Disconnect is only logged, and Dispose runs in finally for each session
        /// before the dictionary is emptied.
        /// </summary>
        private void ClearPubSubSessions()
        {
            lock (sessionLock)
            {
                foreach (var session in PubSubSessions.Values)
                {
                    LandaliaLogger.Info(
                                    $"Removing pubSubSession with sessionId: {session.SessionId} userName: {session.UserIdentity.UserName}");
                    try
                    {
                        session.Disconnect();

                    }
                    catch (Exception e)
                    {
                        LandaliaLogger.Warning($"Disconnect session failed: {session.SessionName} - {session.SessionId} -> {e.Message}");
                    }
                    finally
                    {
                        session.Dispose();
                    }
                }

                PubSubSessions.Clear();
            }
        }

        /// <summary>
        /// Re-raising the session's event on the repository's own event is what feeds the
        /// observable built in CreateConnectionStateEventObservable.
        /// </summary>
        private void OnConnectionStatusUpdate(object sender, ServerConnectionStatusUpdateEventArgs e)
        {
            ConnectionStatusUpdate?.Invoke(sender, e);
        }
    }
}
