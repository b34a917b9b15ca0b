// Stand-in for the OPC UA server SDK (NormeTra.UaServer): server-side sessions, the session manager and user impersonation.
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class SessionDiagnosticsDataType
    {
        public NodeId SessionId { get; set; }
        public string SessionName { get; set; }
        public ApplicationDescription ClientDescription { get; set; }
        public string EndpointUrl { get; set; }
        public double ActualSessionTimeout { get; set; }
        public DateTime ClientConnectionTime { get; set; }
        public DateTime ClientLastContactTime { get; set; }
    }

    public class SessionDiagnosticsObject
    {
        public SessionDiagnosticsObject(SessionDiagnosticsDataType diagnostics)
        {
            SessionDiagnostics = diagnostics;
        }

        public SessionDiagnosticsDataType SessionDiagnostics { get; private set; }
    }

    public class Session
    {
        private long m_lastContactTicks;

        internal Session(NodeId id, NodeId authenticationToken, string sessionName, ApplicationDescription clientDescription, string endpointUrl, double sessionTimeout, ICertificate clientCertificate, MessageSecurityMode securityMode)
        {
            Id = id;
            AuthenticationToken = authenticationToken;
            SessionName = sessionName;
            ClientCertificate = clientCertificate;
            SecurityMode = securityMode;
            PreferredLocales = new List<string>();
            SessionDiagnostics = new SessionDiagnosticsObject(new SessionDiagnosticsDataType
            {
                SessionId = id,
                SessionName = sessionName,
                ClientDescription = clientDescription ?? new ApplicationDescription(),
                EndpointUrl = endpointUrl,
                ActualSessionTimeout = sessionTimeout,
                ClientConnectionTime = DateTime.UtcNow,
                ClientLastContactTime = DateTime.UtcNow
            });
            Touch();
        }

        public NodeId Id { get; private set; }
        public NodeId AuthenticationToken { get; private set; }
        public string SessionName { get; private set; }
        public UserIdentity Identity { get; internal set; }
        public IList<string> PreferredLocales { get; internal set; }
        public bool Activated { get; internal set; }
        public ICertificate ClientCertificate { get; private set; }
        public MessageSecurityMode SecurityMode { get; private set; }
        public SessionDiagnosticsObject SessionDiagnostics { get; private set; }
        public string SecureChannelId { get; internal set; }
        internal byte[] ServerNonce { get; set; }

        /// True when the client has not been heard from for longer than the session timeout (plus the tolerance in ms).
        public bool CheckIfExpired(int tolerance)
        {
            long elapsed = Utils.GetTickCount() - m_lastContactTicks;
            return elapsed > SessionDiagnostics.SessionDiagnostics.ActualSessionTimeout + tolerance;
        }

        internal void Touch()
        {
            m_lastContactTicks = Utils.GetTickCount();
            SessionDiagnostics.SessionDiagnostics.ClientLastContactTime = DateTime.UtcNow;
        }

        public override string ToString()
        {
            return SessionName + " " + Id;
        }
    }

    public class ImpersonateEventArgs : EventArgs
    {
        public ImpersonateEventArgs(UserIdentityToken newIdentity)
        {
            NewIdentity = newIdentity;
            IdentityValidationError = StatusCodes.Good;
        }

        public UserIdentityToken NewIdentity { get; private set; }
        public UserIdentity Identity { get; set; }
        public StatusCode IdentityValidationError { get; set; }
    }

    public class SessionManager
    {
        private readonly ServerManager m_server;
        private readonly Dictionary<NodeId, Session> m_sessions = new Dictionary<NodeId, Session>();

        internal SessionManager(ServerManager server)
        {
            m_server = server;
        }

        public event ImpersonateEventHandler ImpersonateUser;
        public event SessionEventHandler SessionCreated;
        public event SessionEventHandler SessionActivated;
        public event SessionEventHandler SessionClosing;
        public event SessionEventHandler SessionClosed;

        public IList<Session> GetSessions(RequestContext context)
        {
            lock (m_sessions)
            {
                return m_sessions.Values.ToList();
            }
        }

        internal Session CreateSession(string sessionName, ApplicationDescription clientDescription, string endpointUrl, double requestedTimeout, ICertificate clientCertificate, MessageSecurityMode securityMode)
        {
            double timeout = requestedTimeout <= 0 ? 60000 : Math.Min(Math.Max(requestedTimeout, 10000), 3600000);
            Session session = new Session(new NodeId(Guid.NewGuid(), 1), new NodeId(Guid.NewGuid(), 0), sessionName, clientDescription, endpointUrl, timeout, clientCertificate, securityMode);

            lock (m_sessions)
            {
                RemoveExpired();
                m_sessions[session.AuthenticationToken] = session;
            }

            RaiseSessionEvent(SessionCreated, session, SessionEventReason.Created);
            foreach (INodeManager manager in m_server.NodeManagers)
            {
                manager.SessionOpened(session);
            }
            return session;
        }

        /// Validates the identity token through ImpersonateUser; an anonymous identity is used when nobody handles the event.
        internal StatusCode ActivateSession(Session session, UserIdentityToken token, IList<string> localeIds)
        {
            // This stub activates the session without checking a client signature or the server
            // nonce. An OPC UA server must verify the client's signature in ActivateSession
            // whenever the security policy is not None.
            ImpersonateEventArgs args = new ImpersonateEventArgs(token);
            ImpersonateEventHandler handler = ImpersonateUser;

            if (handler != null)
            {
                handler(session, args);
            }
            else if (token == null || token is AnonymousIdentityToken)
            {
                args.Identity = new UserIdentity(token as AnonymousIdentityToken ?? new AnonymousIdentityToken());
            }
            else
            {
                args.IdentityValidationError = StatusCodes.BadIdentityTokenRejected;
            }

            if (StatusCode.IsBad(args.IdentityValidationError))
            {
                return args.IdentityValidationError;
            }

            if (args.Identity == null)
            {
                return StatusCodes.BadIdentityTokenInvalid;
            }

            session.Identity = args.Identity;
            if (localeIds != null && localeIds.Count > 0)
            {
                session.PreferredLocales = new List<string>(localeIds);
            }
            session.Activated = true;
            session.Touch();

            RaiseSessionEvent(SessionActivated, session, SessionEventReason.Activated);
            foreach (INodeManager manager in m_server.NodeManagers)
            {
                manager.SessionActivated(session);
            }
            return StatusCodes.Good;
        }

        internal Session FindSession(NodeId authenticationToken)
        {
            if (NodeId.IsNull(authenticationToken))
            {
                return null;
            }

            lock (m_sessions)
            {
                Session session;
                return m_sessions.TryGetValue(authenticationToken, out session) ? session : null;
            }
        }

        internal void CloseSession(Session session, bool deleteSubscriptions)
        {
            RaiseSessionEvent(SessionClosing, session, SessionEventReason.Closing);

            lock (m_sessions)
            {
                m_sessions.Remove(session.AuthenticationToken);
            }

            m_server.SubscriptionManager?.SessionClosed(session, deleteSubscriptions);

            foreach (INodeManager manager in m_server.NodeManagers)
            {
                manager.SessionClosed(session);
            }

            session.Activated = false;
            RaiseSessionEvent(SessionClosed, session, SessionEventReason.Closed);
        }

        internal void CloseAll()
        {
            foreach (Session session in GetSessions(null))
            {
                CloseSession(session, true);
            }
        }

        private void RemoveExpired()
        {
            foreach (Session session in m_sessions.Values.Where(s => s.CheckIfExpired(0)).ToList())
            {
                m_sessions.Remove(session.AuthenticationToken);
                m_server.SubscriptionManager?.SessionClosed(session, true);
            }
        }

        private static void RaiseSessionEvent(SessionEventHandler handler, Session session, SessionEventReason reason)
        {
            if (handler == null)
            {
                return;
            }

            try
            {
                handler(session, reason);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error in a session event handler.");
            }
        }
    }
}
