/*
 * Abstract tower floor. ByteLength is the two side lengths plus 4 bytes for their two UInt16
 * length prefixes; for an IP floor that gives 4 + 1 + 4 = 9.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public abstract class DceRpcEpmFloor
    {
        public abstract UInt16 LhsLength { get; }

        public abstract DceRpcEpmFloorProtocol Protocol { get; }

        public abstract UInt16 RhsLength { get; }

        public Int32 ByteLength => 4 + RhsLength + LhsLength;
    }
}
