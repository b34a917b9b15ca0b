/*
 * Models the connectionless-protocol tower floor, with a one-byte left side and a two-byte right
 * side that the response parser reads big-endian into VersionMinor.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmConnectionlessProtocolFloor : DceRpcEpmFloor
    {
        public override UInt16 LhsLength => 1;

        public override DceRpcEpmFloorProtocol Protocol => DceRpcEpmFloorProtocol.Connectionless;

        public override UInt16 RhsLength => 2;

        public UInt16 VersionMinor { get; set; }
    }
}
