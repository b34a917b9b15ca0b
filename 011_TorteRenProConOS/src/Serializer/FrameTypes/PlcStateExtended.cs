using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The state with the code of the last error and the number of cycles run.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PlcStateExtended
    {
        public ushort State;
        public ushort ErrorCount;
        public uint LastError;
        public uint CycleCount;

        public override string ToString()
        {
            return $"State {State}, errors {ErrorCount}, last error {LastError}, cycles {CycleCount}";
        }
    }
}
