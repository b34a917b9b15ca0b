/*
 * Wraps the received bytes of a lookup-handle-free response and adds nothing to the base datagram.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmLookupHandleFreeResponse : DceRpcEpmDatagram
    {
        internal DceRpcEpmLookupHandleFreeResponse(byte[] data) : base(data) { }
    }
}
