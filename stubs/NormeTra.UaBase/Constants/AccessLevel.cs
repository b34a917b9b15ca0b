// Stand-in for the OPC UA SDK (NormeTra.UaBase): AccessLevel bits of the OPC UA specification.
namespace NormeTra.UaBase
{
    public static class AccessLevel
    {
        public const byte CurrentRead = 0x01;
    }
}
