/*
 * Ushort application relation type codes. Only four sparse values are named.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioArType : ushort
    {
        IocArSingle = 0x0001,
        IosArSingle = 0x0006,
        IocArSingleIrt = 0x0010,
        IocArSr = 0x0020
    }
}
