using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The extended state with the events the PLC raised since the last long state read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PlcStateLong
    {
        public ushort State;
        public ushort ErrorCount;
        public uint LastError;
        public uint CycleCount;
        public ushort Events;

        public override string ToString()
        {
            return $"State {State}, errors {ErrorCount}, last error {LastError}, cycles {CycleCount}, events {Events}";
        }
    }
}
