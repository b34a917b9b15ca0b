/*
 * Int revision kinds with Unknown at zero. The members are listed out of numeric order.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum SoftwareRevisionType
    {
        Unknown = 0,
        Prototype = 0x50,
        Release = 0x56,
        Revision = 0x52,
        TestDevice = 0x54,
        UnderTest = 0x55
    }
}
