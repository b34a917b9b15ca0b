/*
 * UUID floor for the version 1.1 network data representation, with a two-byte right side holding
 * the minor version.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmNetworkDataRepresentationV11Floor : DceRpcEpmUuidFloor
    {
        public override UInt16 RhsLength => 2;

        public override Guid Uuid => DceRpcDatagram.Version11NetworkDataRepresentationProtocolUuid;

        public UInt16 VersionMinor { get; set; }
    }
}
