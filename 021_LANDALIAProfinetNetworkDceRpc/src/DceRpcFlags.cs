/*
 * Bit flags for a DCE/RPC header that combine by OR; for example, Idempotent | LastFragment gives
 * 0x2200.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc
{
    [Flags]
    public enum DceRpcFlags : ushort
    {
        BroadCast = 0x4000,
        Idempotent = 0x2000,
        Maybe = 0x1000,
        NoFack = 0x0800,
        Fragment = 0x0400,
        LastFragment = 0x0200,
        CancelPending = 0x02
    }
}
