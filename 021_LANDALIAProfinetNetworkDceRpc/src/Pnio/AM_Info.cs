/*
 * Routes a raw asset-management block to one of three decoders by its block type. Exactly one of
 * the three properties is set and the other two stay null. Any other block type throws
 * NotSupportedException naming the type.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
  using System;

  public class AM_Info
  {
    public AM_FirmwareOnlyInformation AM_FirmwareOnlyInformation { get; }

    public AM_FullInformation AM_FullInformation { get; }

    public AM_HardwareOnlyInformation AM_HardwareOnlyInformation { get; }

    public AM_Info(PnioBlockType blockType, byte[] streamAmInfo)
    {
      switch (blockType)
      {
        case PnioBlockType.AssetManagementFullInformation:
          this.AM_FullInformation = new AM_FullInformation(streamAmInfo);
          break;

        case PnioBlockType.AssetManagementOnlyFirmwareInformation:
          this.AM_FirmwareOnlyInformation = new AM_FirmwareOnlyInformation(streamAmInfo);
          break;

        case PnioBlockType.AssetManagementOnlyHardwareInformation:
          this.AM_HardwareOnlyInformation = new AM_HardwareOnlyInformation(streamAmInfo);
          break;

        default:
          throw new NotSupportedException(string.Format("Not supported subblock mit index {0}", blockType));
      }
    }
  }
}
