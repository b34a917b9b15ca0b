// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the server manager (start sequence, managers, namespaces, stop).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager : ServerBase
    {
        private readonly object m_lock = new object();
        private readonly List<INodeManager> m_nodeManagers = new List<INodeManager>();
        private readonly Dictionary<ushort, INodeManager> m_namespaceOwners = new Dictionary<ushort, INodeManager>();
        private ResourceManager m_resourceManager;
        private SessionManager m_sessionManager;
        private SubscriptionManager m_subscriptionManager;
        private RootNodeManager m_rootNodeManager;
        private CoreNodeManager m_coreNodeManager;
        private bool m_stopped;
        private bool m_restarting;

        public ServerManager()
        {
            // index 1 is kept for the server's own namespace, its application URI, set when the server starts.
            NamespaceUris = new NamespaceTable(new[] { Namespaces.OpcUa, String.Empty });
            DefaultRequestContext = new RequestContext(this, null, RequestType.Internal) { IsDefaultServerContext = true };
            InternalClient = new ServerInternalClient(this);
            TypeManager = new TypeManager(this);
            FilterManager = new FilterManager(this);
        }

        public event EventHandler ServerStopped;

        public NamespaceTable NamespaceUris { get; private set; }
        public RequestContext DefaultRequestContext { get; private set; }
        public ServerInternalClient InternalClient { get; private set; }
        public TypeManager TypeManager { get; private set; }
        public FilterManager FilterManager { get; private set; }
        public ResourceManager ResourceManager => m_resourceManager;
        public SessionManager SessionManager => m_sessionManager;
        public SubscriptionManager SubscriptionManager => m_subscriptionManager;
        public RootNodeManager RootNodeManager => m_rootNodeManager;
        public CoreNodeManager CoreNodeManager => m_coreNodeManager;
        public ServerState CurrentState { get; private set; } = ServerState.Suspended;

        /// Creates the session, subscription, root and core node managers and builds namespace 0; the application's own node managers are started by OnRootNodeManagerStarted.
        protected override void OnServerStarting(ApplicationInstanceBase application)
        {
            base.OnServerStarting(application);
            m_stopped = false;

            NamespaceUris[1] = application.ApplicationUri;

            if (MessageContext != null)
            {
                MessageContext.NamespaceUris = NamespaceUris;
            }

            if (m_resourceManager == null)
            {
                m_resourceManager = new ResourceManager(application);
            }

            m_sessionManager = new SessionManager(this);
            OnSessionManagerStarted(m_sessionManager);

            m_subscriptionManager = new SubscriptionManager(this);
            OnSubscriptionManagerStarted(m_subscriptionManager);

            m_rootNodeManager = new RootNodeManager(this);
            m_coreNodeManager = new CoreNodeManager(this);
            m_coreNodeManager.Startup();
            ChangeServerState(ServerState.Running, DateTime.MinValue);
            OnRootNodeManagerStarted(m_rootNodeManager);
        }

        protected virtual void OnSessionManagerStarted(SessionManager sessionManager)
        {
        }

        protected virtual void OnSubscriptionManagerStarted(SubscriptionManager subscriptionManager)
        {
        }

        protected virtual void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
        {
        }

        /// Sets the server state and the ServerStatus variables of namespace 0.
        protected virtual StatusCode ChangeServerState(ServerState state, DateTime estimatedReturnTime)
        {
            CurrentState = state;
            if (m_coreNodeManager != null)
            {
                m_coreNodeManager.UpdateServerStatus(state, estimatedReturnTime);
            }
            return StatusCodes.Good;
        }

        /// Announces the shutdown through the ServerStatus variables, counts the seconds down, then stops the server; with
        /// restart the same server starts again (listeners, core node manager, the application's node managers).
        public virtual void Stop(uint secondsTillShutdown, LocalizedText shutdownReason, bool restart)
        {
            ChangeServerState(ServerState.Shutdown, DateTime.UtcNow.AddSeconds(secondsTillShutdown));
            for (uint remaining = secondsTillShutdown; remaining > 0; remaining--)
            {
                if (m_coreNodeManager != null)
                {
                    m_coreNodeManager.UpdateShutdownInfo(remaining, shutdownReason);
                }
                Thread.Sleep(1000);
            }

            m_restarting = restart;
            Stop();
            if (restart)
            {
                m_restarting = false;
                Start(Application);
            }
        }

        /// Stops the listeners, shuts the node managers down (last created first) and raises ServerStopped.
        public override void Stop()
        {
            if (m_stopped)
            {
                return;
            }

            m_stopped = true;
            base.Stop();

            if (m_sessionManager != null)
            {
                m_sessionManager.CloseAll();
            }

            List<INodeManager> managers;
            lock (m_lock)
            {
                managers = new List<INodeManager>(m_nodeManagers);
                managers.Reverse();
            }

            foreach (INodeManager manager in managers)
            {
                try
                {
                    manager.Shutdown();
                    if (!m_restarting)
                    {
                        (manager as IDisposable)?.Dispose();
                    }
                    else
                    {
                        // a restart builds the address space anew: the managers that start again register again.
                        (manager as BaseNodeManager)?.ClearNodeTable();
                    }
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Error(e, "Error shutting down the node manager {0}.", manager.GetType().Name);
                }
            }

            if (m_restarting)
            {
                lock (m_lock)
                {
                    m_nodeManagers.Clear();
                    m_namespaceOwners.Clear();
                }
            }

            CurrentState = ServerState.Shutdown;
            ServerStopped?.Invoke(this, EventArgs.Empty);
        }

        internal void RegisterNodeManager(INodeManager nodeManager)
        {
            lock (m_lock)
            {
                if (!m_nodeManagers.Contains(nodeManager))
                {
                    m_nodeManagers.Add(nodeManager);
                }
            }
        }

        internal void UnregisterNodeManager(INodeManager nodeManager)
        {
            lock (m_lock)
            {
                m_nodeManagers.Remove(nodeManager);
                foreach (ushort index in m_namespaceOwners.Where(e => e.Value == nodeManager).Select(e => e.Key).ToList())
                {
                    m_namespaceOwners.Remove(index);
                }
            }
        }

        internal IList<INodeManager> NodeManagers
        {
            get
            {
                lock (m_lock)
                {
                    return m_nodeManagers.ToList();
                }
            }
        }

        /// Adds the namespace to the server's table; the first node manager that registers it owns the NodeIds of that namespace.
        internal ushort RegisterNamespace(string namespaceUri, INodeManager owner)
        {
            ushort index;
            lock (m_lock)
            {
                index = (ushort)NamespaceUris.GetIndexOrAppend(namespaceUri);
                if (owner != null && !m_namespaceOwners.ContainsKey(index))
                {
                    m_namespaceOwners[index] = owner;
                    RegisterNodeManager(owner);
                }
            }

            if (owner != m_coreNodeManager)
            {
                m_coreNodeManager?.UpdateNamespaceArray();
            }
            return index;
        }

        internal INodeManager FindNamespaceOwner(ushort namespaceIndex)
        {
            lock (m_lock)
            {
                INodeManager owner;
                if (m_namespaceOwners.TryGetValue(namespaceIndex, out owner))
                {
                    return owner;
                }
            }

            // namespaces nobody registered (e.g. the server's own namespace 1) belong to the core node manager.
            return m_coreNodeManager;
        }
    }
}
