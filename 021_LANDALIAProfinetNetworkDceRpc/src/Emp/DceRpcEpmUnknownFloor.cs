/*
 * Floor for unrecognised protocols that keeps both sides as raw bytes. Its lengths come from those
 * arrays and its protocol from the first left-side byte, so LhsBytes must be set and non-empty.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmUnknownFloor : DceRpcEpmFloor
    {
        public Byte[] LhsBytes { get; set; }

        public Byte[] RhsBytes { get; set; }
        public override DceRpcEpmFloorProtocol Protocol => (DceRpcEpmFloorProtocol)this.LhsBytes[0];

        public override UInt16 LhsLength => (UInt16)this.LhsBytes.Length;

        public override UInt16 RhsLength => (UInt16)this.RhsBytes.Length;
    }
}
