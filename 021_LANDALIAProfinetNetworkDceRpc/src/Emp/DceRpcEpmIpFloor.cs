/*
 * Tower floor for the IP protocol, with a one-byte left side and a four-byte right side that the
 * response parser reads into IP.
 */
using System;
using System.Net;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmIpFloor : DceRpcEpmFloor
    {
        public override UInt16 LhsLength => 1;

        public override DceRpcEpmFloorProtocol Protocol => DceRpcEpmFloorProtocol.Ip;

        public override UInt16 RhsLength => 4;

        public IPAddress IP { get; set; }
    }
}
