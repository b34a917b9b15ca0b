// Stand-in for the OPC UA SDK (NormeTra.UaBase): DeadbandType enumeration of the OPC UA specification.
namespace NormeTra.UaBase
{
    public enum DeadbandType
    {
        None = 0
    }
}
