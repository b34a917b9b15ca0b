/*
 * Holds firmware-only asset-management fields, decoded once in the internal constructor from a raw
 * block at fixed offsets.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
  using System;

  public class AM_FirmwareOnlyInformation
  {
    public byte[] AM_DeviceIdentification { get; }

    public AM_Location AM_Location { get; }

    public string AM_SoftwareRevision { get; }

    public ushort AM_TypeIdentification { get; }

    public string IM_Annotation { get; }

    public ushort IM_OrderID { get; }

    public string IM_Serial_Number { get; }

    public IM_Software_Revision IM_Software_Revision { get; }

    public Guid IM_UniqueIdentifier { get; }

    /// <summary>
    /// Consumed layout: unique identifier at byte 0, 16-byte location at 16, 64-byte annotation at
    /// 32, order ID at 96, and 64 bytes of text starting at 98.
    /// </summary>
    internal AM_FirmwareOnlyInformation(byte[] streamAmInfo)
    {
      this.IM_UniqueIdentifier = Extensions.ReadUuid(streamAmInfo, 0);
      this.AM_Location = new AM_Location(Extensions.ReadByteArray(streamAmInfo, 16, 16));
      this.IM_Annotation = Extensions.ReadString(streamAmInfo, 32, 64, true);
      this.IM_OrderID = Extensions.ReadUshort(streamAmInfo, 96);
      this.AM_SoftwareRevision = Extensions.ReadString(streamAmInfo, 98, 64, true);
      this.IM_Serial_Number = Extensions.ReadString(streamAmInfo, 98, 64, true);
    }
  }
}
