/*
 * Base for UUID floors, with a fixed 19-byte left side and Uuid protocol. Each subclass supplies
 * its UUID; the parser never sets Major or Minor.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public abstract class DceRpcEpmUuidFloor : DceRpcEpmFloor
    {
        public override UInt16 LhsLength => 19;

        public override DceRpcEpmFloorProtocol Protocol => DceRpcEpmFloorProtocol.Uuid;

        public abstract Guid Uuid { get; }
        public Byte Major { get; set; }

        public Byte Minor { get; set; }
    }
}
