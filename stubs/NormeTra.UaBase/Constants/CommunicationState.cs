// Stand-in for the OPC UA SDK (NormeTra.UaBase): communication states, expressed as the listener state they match.
namespace NormeTra.UaBase
{
    public static class CommunicationState
    {
        public const ListenerState Created = ListenerState.Idle;
    }
}
