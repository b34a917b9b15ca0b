/*
 * There are no explicit values, so the members run from 0 to 3 as int, with ManufacturerSpecific
 * at 0.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum ChannelDirection
    {
        ManufacturerSpecific,
        Input,
        Output,
        InputOutput
    }
}
