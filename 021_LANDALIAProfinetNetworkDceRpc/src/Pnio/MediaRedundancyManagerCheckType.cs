/*
 * Implicit int values: Off is 0 and the default, and On is 1.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum MediaRedundancyManagerCheckType
    {
        Off,
        On
    }
}
