// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the context (server, session, identity, scopes, deadline) an operation runs in.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class ServerContext
    {
        public ServerContext(ServerManager server)
        {
            Server = server;
        }

        public ServerManager Server { get; private set; }
        public NamespaceTable NamespaceUris => Server?.NamespaceUris;
    }

    public class RequestContext : ServerContext, IMapperContext
    {
        public RequestContext(ServerManager server, Session session, RequestType requestType) : base(server)
        {
            Session = session;
            RequestType = requestType;
            ScopeIds = new List<uint>();
            OperationDeadline = long.MaxValue;

            if (session != null)
            {
                UserIdentity = session.Identity;
                SecurityMode = session.SecurityMode;
                PreferredLocales = session.PreferredLocales;
                if (session.Identity != null)
                {
                    ScopeIds.AddRange(session.Identity.ScopeIds);
                }
            }
            else
            {
                // Without a session it is the server's own context, as the server's default context is.
                IsDefaultServerContext = true;
                SecurityMode = MessageSecurityMode.SignAndEncrypt;
            }
        }

        public Session Session { get; private set; }
        public NodeId SessionId => Session?.Id;
        public RequestType RequestType { get; private set; }
        public bool IsDefaultServerContext { get; internal set; }
        public UserIdentity UserIdentity { get; set; }
        public List<uint> ScopeIds { get; private set; }
        public MessageSecurityMode SecurityMode { get; set; }
        public IList<string> PreferredLocales { get; set; }
        /// Tick count (Utils.GetTickCount) after which the operation should give up.
        public long OperationDeadline { get; set; }
        public RequestHeader RequestHeader { get; set; }
        public object UserData { get; set; }
    }
}
