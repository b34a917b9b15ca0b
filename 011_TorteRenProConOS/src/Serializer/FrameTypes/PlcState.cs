using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The state of the PLC resource (0 stop, 1 run, 2 halt) and the number of errors it holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PlcState
    {
        public ushort State;
        public ushort ErrorCount;

        public override string ToString()
        {
            return $"State {State}, errors {ErrorCount}";
        }
    }
}
