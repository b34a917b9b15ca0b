/*
 * UUID floor for the endpoint mapper V4 interface, with a two-byte right side holding the minor
 * version.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmV4Floor : DceRpcEpmUuidFloor
    {
        public override UInt16 RhsLength => 2;

        public override Guid Uuid => DceRpcDatagram.EndPointMapperV4Uuid;

        public UInt16 VersionMinor { get; set; }
    }
}
