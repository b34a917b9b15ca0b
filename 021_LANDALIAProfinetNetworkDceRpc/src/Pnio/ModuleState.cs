/*
 * Ushort module states from 0 to 3. NoModule is zero and so is the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum ModuleState : ushort
    {
        NoModule = 0,
        WrongModule = 0x0001,
        ProperModule = 0x0002,
        SubstituteModule = 0x0003
    }
}
