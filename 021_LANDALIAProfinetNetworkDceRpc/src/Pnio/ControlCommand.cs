/*
 * One-bit ushort commands that combine by OR; for example, ParameterEnd | ApplicationReady gives
 * 0x0003.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    [Flags]
    public enum ControlCommand : ushort
    {
        ParameterEnd = 0x0001,
        ApplicationReady = 0x0002,
        Release = 0x0004,
        Done = 0x0008,
        ReadyForCompanion = 0x0010,
        ReadyForIrt = 0x0020
    }
}
