/*
 * Ushort operation numbers, with Connect at 0 and each member one higher up to ReadImplicit at 5.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioOperations : ushort
    {
        Connect = 0,
        Release = 1,
        Read,
        Write,
        Control,
        ReadImplicit
    }
}
