/*
 * Base class for endpoint-mapper datagrams. New packets are built with the endpoint mapper V4
 * interface UUID and an operation number, while received packets wrap raw bytes. Operation maps
 * the enum onto the base OperationNumber by plain casts.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public abstract class DceRpcEpmDatagram : DceRpcDatagram
    {
        protected DceRpcEpmDatagram(
            Int32 fragmentLength,
            DceRpcPacketType packetType,
            DceRpcEpmOperations operation,
            Guid activity)
            : base(fragmentLength, packetType, EndPointMapperV4Uuid, (UInt16)operation, activity)
        {

        }

        protected DceRpcEpmDatagram(byte[] data) : base(data) { }

        public DceRpcEpmOperations Operation
        {
            get => (DceRpcEpmOperations)OperationNumber;

            set => OperationNumber = (UInt16)value;
        }
    }
}
