using System.Runtime.InteropServices;
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// The list request at the start of every list service payload.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ProtocolReadListReq
    {
        public ListTypeDefinition Type;
        public byte Id;
        public ListHead Head;
    }
}
