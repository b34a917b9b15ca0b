/*
 * UUID floor the parser creates for either PNIO UUID, even though its Uuid property always reports
 * the device UUID.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmPnioFloor : DceRpcEpmUuidFloor
    {
        public override UInt16 RhsLength => 2;

        public override Guid Uuid => DceRpcDatagram.PnioDeviceUuid;

        public UInt16 VersionMinor { get; set; }
    }
}
