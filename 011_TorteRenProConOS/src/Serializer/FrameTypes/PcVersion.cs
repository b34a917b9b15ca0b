using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The runtime version the PLC confirms a login with.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PcVersion
    {
        public byte Major;
        public byte Minor;
        public ushort Build;

        public override string ToString()
        {
            return $"Version {Major}.{Minor}.{Build}";
        }
    }
}
