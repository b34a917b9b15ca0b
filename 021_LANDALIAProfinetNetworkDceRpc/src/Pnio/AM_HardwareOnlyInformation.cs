/*
 * Created by AM_Info for hardware-only asset-management blocks, from the block's raw bytes.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
  public class AM_HardwareOnlyInformation
  {
    internal AM_HardwareOnlyInformation(byte[] streamInfo)
    {
    }
  }
}
