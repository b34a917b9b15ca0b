// Stand-in for the OPC UA SDK (NormeTra.UaBase): variable NodeIds of namespace 0, numbers from the OPC UA specification.
namespace NormeTra.UaBase
{
    public static class VariableIds
    {
        public static readonly NodeId DataSetWriterType_KeyFrameCount = new NodeId(21094u, 0);
        public static readonly NodeId PublishSubscribe_Status_State = new NodeId(17406u, 0);
        public static readonly NodeId Server_NamespaceArray = new NodeId(2255u, 0);
        public static readonly NodeId Server_ServerArray = new NodeId(2254u, 0);
        public static readonly NodeId Server_ServerStatus_CurrentTime = new NodeId(2258u, 0);
        public static readonly NodeId Server_ServerStatus_SecondsTillShutdown = new NodeId(2992u, 0);
        public static readonly NodeId Server_ServerStatus_ShutdownReason = new NodeId(2993u, 0);
        public static readonly NodeId Server_ServerStatus_State = new NodeId(2259u, 0);
    }
}
