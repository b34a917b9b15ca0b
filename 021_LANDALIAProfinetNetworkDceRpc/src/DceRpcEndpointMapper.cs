/*
 * Condenses one endpoint-mapper entry into an address and flags. Each tower floor's type sets the
 * matching flag, and any UDP port floor supplies the port for Endpoint on the given IP address.
 */
using System;
using System.Net;

using LANDALIA.Profinet.Network.DceRpc.Emp;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public class DceRpcEndpointMapper
  {
    public DceRpcEndpointMapper(DceRpcEpmEntry entry, IPAddress ipAddress)
    {
      Annotation = entry.Annotation;
      ObjectUuid = entry.ObjectUuid;

      var port = 0;
      // If several UDP port floors appear the last one wins; with none, the endpoint uses port 0.
      foreach (DceRpcEpmFloor floor in entry.Floor)
      {
        // The |= accumulation means one matching floor anywhere in the list is enough to set each
        // flag.
        SupportsEpmV4 |= floor is DceRpcEpmV4Floor;
        IsPnioMapper |= floor is DceRpcEpmPnioFloor;
        IsConnectionless |= floor is DceRpcEpmConnectionlessProtocolFloor;

        var floorUdpPort = floor as DceRpcEpmUdpPortFloor;
        if (floorUdpPort != null)
        {
          port = floorUdpPort.Port;
        }
      }

      Endpoint = new IPEndPoint(ipAddress, port);
    }

    public string Annotation { get; private set; }
    public bool IsConnectionless { get; }
    public IPEndPoint Endpoint { get; private set; }
    public bool IsPnioMapper { get; }
    public Guid ObjectUuid { get; private set; }
    public bool SupportsEpmV4 { get; }
  }
}
