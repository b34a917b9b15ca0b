/*
 * Tower floor for UDP, with a one-byte left side and a two-byte right side that the parser reads
 * big-endian into Port.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmUdpPortFloor : DceRpcEpmFloor
    {
        public override UInt16 LhsLength => 1;
        public override DceRpcEpmFloorProtocol Protocol => DceRpcEpmFloorProtocol.Udp;

        public override UInt16 RhsLength => 2;

        public UInt16 Port { get; set; }
    }
}
