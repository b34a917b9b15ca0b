using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
  public class AM_FullInformation
  {
    public AM_Location AM_Location { get; }

    public string AM_SoftwareRevision { get; }

    public string IM_Annotation { get; }

    public string IM_OrderID { get; }

    public Guid IM_UniqueIdentifier { get; }

    /// <summary>
    /// Only the UUID, location and the 64-byte annotation are decoded; the other properties stay at
    /// their defaults.
    /// </summary>
    internal AM_FullInformation(byte[] streamAmInfo)
    {
      this.IM_UniqueIdentifier = Extensions.ReadUuid(streamAmInfo, 0);
      this.AM_Location = new AM_Location(Extensions.ReadByteArray(streamAmInfo, 16, 16));
      this.IM_Annotation = Extensions.ReadString(streamAmInfo, 32, 64, true);
    }
  }
}
