/*
 * A uint inquiry kind with one member at zero, which is also default(DceRpcEpmInquiryType).
 */
namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public enum DceRpcEpmInquiryType : uint
    {
        rpc_c_ep_all_elts = 0x00
    }
}
