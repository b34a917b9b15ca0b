/*
 * Read-only access to eleven ushort levels, Level1 through Level11. They are declared out of
 * numeric order, with Level10 and Level11 placed right after Level1.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public interface IAmLocationTwelveLevel
    {
        ushort Level1 { get; }
        ushort Level10 { get; }
        ushort Level11 { get; }
        ushort Level2 { get; }
        ushort Level3 { get; }
        ushort Level4 { get; }
        ushort Level5 { get; }
        ushort Level6 { get; }
        ushort Level7 { get; }
        ushort Level8 { get; }
        ushort Level9 { get; }
    }
}
