// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the core node manager that holds namespace 0 (loaded from the standard Opc.Ua.NodeSet2.xml) and the server's own namespace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class CoreNodeManager : BaseNodeManager
    {
        private readonly DateTime m_startTime = DateTime.UtcNow;

        internal CoreNodeManager(ServerManager server) : base(server)
        {
        }

        /// Loads namespace 0 and fills the Server object's variables.
        public override void Startup()
        {
            base.Startup();
            AddNamespaceUri(Namespaces.OpcUa);
            if (Server.NamespaceUris.Count > 1)
            {
                AddNamespaceUri(Server.NamespaceUris[1]);
                DefaultNamespaceIndex = 1;
            }

            using (Stream stream = typeof(CoreNodeManager).Assembly.GetManifestResourceStream("Opc.Ua.NodeSet2.xml"))
            {
                if (stream == null)
                {
                    throw new StatusException(StatusCodes.BadConfigurationError, "The standard nodeset Opc.Ua.NodeSet2.xml is not embedded.");
                }

                new UaNodeSetImporter(this).Import(stream);
            }

            SetValue(WellKnownIds.NamespaceArray, new Variant(Server.NamespaceUris.ToArray()));
            SetValue(WellKnownIds.ServerArray, new Variant(new[] { Server.Application?.ApplicationUri ?? String.Empty }));
            SetValue(WellKnownIds.ServerStatusStartTime, new Variant(m_startTime));
            SetVariableConfiguration(WellKnownIds.ServerStatusCurrentTime, 1, null);
            MethodNode conditionRefresh = FindInMemoryNode(WellKnownIds.ConditionRefresh) as MethodNode;
            if (conditionRefresh != null)
            {
                conditionRefresh.UserData = new CallMethodEventHandler((context, methodHandle, inputArguments, inputArgumentResults, outputArguments) => Server.SubscriptionManager.ConditionRefresh(context, Convert.ToUInt32(inputArguments[0].Value)));
            }
        }

        /// ServerStatus.CurrentTime is configured to be read here, so it is the time of the read (or of the sample).
        protected override void Read(RequestContext context, TransactionHandle transaction, IList<NodeAttributeOperationHandle> operationHandles, IList<ReadValueId> settings)
        {
            VariableNode currentTime = FindInMemoryNode(WellKnownIds.ServerStatusCurrentTime) as VariableNode;
            if (currentTime != null)
            {
                currentTime.Value = new Variant(DateTime.UtcNow);
            }
            base.Read(context, transaction, operationHandles, settings);
        }

        internal void UpdateServerStatus(ServerState state, DateTime estimatedReturnTime)
        {
            SetValue(WellKnownIds.ServerStatusState, new Variant((int)state));
            SetValue(WellKnownIds.ServerStatusCurrentTime, new Variant(DateTime.UtcNow));
        }

        internal void UpdateShutdownInfo(uint secondsTillShutdown, LocalizedText reason)
        {
            SetValue(WellKnownIds.ServerStatusSecondsTillShutdown, new Variant(secondsTillShutdown));
            SetValue(WellKnownIds.ServerStatusShutdownReason, new Variant((object)reason));
        }

        internal void UpdateNamespaceArray()
        {
            SetValue(WellKnownIds.NamespaceArray, new Variant(Server.NamespaceUris.ToArray()));
        }

        private void SetValue(NodeId nodeId, Variant value)
        {
            VariableNode variable = FindInMemoryNode(nodeId) as VariableNode;
            if (variable != null)
            {
                variable.Value = value;
                NotifyValueChanged(nodeId);
            }
        }
    }
}
