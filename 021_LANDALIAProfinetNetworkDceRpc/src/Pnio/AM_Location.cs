/*
 * Exposes get-only ushort values Level1 through Level11 and a Structure value; the firmware-only
 * and full decoders build it from the 16 bytes at offset 16 of their block.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
  public class AM_Location : IAmLocationTwelveLevel
  {
    public ushort Level1 { get; }

    public ushort Level10 { get; }

    public ushort Level11 { get; }

    public ushort Level2 { get; }

    public ushort Level3 { get; }

    public ushort Level4 { get; }

    public ushort Level5 { get; }

    public ushort Level6 { get; }

    public ushort Level7 { get; }

    public ushort Level8 { get; }

    public ushort Level9 { get; }

    public LocationStructure Structure { get; }

    internal AM_Location(byte[] streamInfo)
    {
    }
  }
}
