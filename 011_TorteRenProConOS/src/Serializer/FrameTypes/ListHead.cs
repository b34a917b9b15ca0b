using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The head of a list: how many elements and how many data bytes follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ListHead
    {
        public ushort NumberOfElements;
        public ushort DataLength;

        public override string ToString()
        {
            return $"{{{NumberOfElements} elements, {DataLength} bytes}}";
        }
    }
}
