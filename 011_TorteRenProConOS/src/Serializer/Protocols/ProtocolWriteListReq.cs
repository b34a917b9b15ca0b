using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// A list request frame up to its list data: the request header and the list request.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ProtocolWriteListReq
    {
        public RequestHeader Header;
        public ProtocolReadListReq ReadListReq;
    }
}
