using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The largest request frame, header and payload, in bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PlcDataSizeHead
    {
        public ushort DataSize;
    }
}
