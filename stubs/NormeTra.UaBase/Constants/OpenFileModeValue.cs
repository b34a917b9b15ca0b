// Stand-in for the OPC UA SDK (NormeTra.UaBase): OpenFileMode bits of the OPC UA specification (FileType.Open).
namespace NormeTra.UaBase
{
    public enum OpenFileModeValue
    {
        Read = 1
    }
}
