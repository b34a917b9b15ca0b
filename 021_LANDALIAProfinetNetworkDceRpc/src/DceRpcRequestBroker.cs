/*
 * Sends PNIO requests to a device over DCE/RPC on UDP. The first SendRequestAsync call looks up
 * endpoints at port 0x8894. It sends an endpoint-mapper lookup, repeats it with the returned
 * handle if the reply has no PNIO floor, then frees any non-empty handle. The lookup entries
 * become DceRpcEndpointMapper objects, and the first PNIO one is cached and reused for later
 * requests. Every exchange uses a new UdpClient with one-second limits; socket errors and timeouts
 * come back as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using LANDALIA.Fieldbus.Core.Base;
using LANDALIA.Profinet.Network.DceRpc.Emp;
using LANDALIA.Profinet.Network.DceRpc.Pnio;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public class DceRpcRequestBroker
  {
    /// <summary>
    /// 0x8894 is 34964, the port that lookup requests are sent to; PNIO requests go to the port
    /// found by the lookup.
    /// </summary>
    private const int ProfinetCmPort = 0x8894;

    private readonly IPAddress deviceIpAddress;

    private readonly DeviceRole deviceRole;

    private readonly Guid interfaceUuid;

    /// <summary>
    /// One activity Guid per broker, reused for every PNIO request; each lookup sequence makes its
    /// own fresh activity.
    /// </summary>
    private readonly Guid requestActivity;

    /// <summary>
    /// Stays null while lookup fails, so each later SendRequestAsync call retries the lookup.
    /// </summary>
    private DceRpcEndpointMapper endpointMapper;

    public DceRpcRequestBroker(IPAddress deviceIpAddress, DeviceRole deviceRole)
    {
      this.deviceIpAddress = deviceIpAddress;
      this.deviceRole = deviceRole;
      this.requestActivity = Guid.NewGuid();
      this.interfaceUuid = GetInterfaceUuid(deviceRole);
    }

    public async Task<PnioDatagram> SendRequestAsync(PnioOperations operation, PnioBlock pnioBlock)
    {
      if (endpointMapper == null)
      {
        endpointMapper = await GetPnioEndpointMapper();
      }

      if (endpointMapper == null)
      {
        return null;
      }

      var request = new PnioDatagram(endpointMapper.ObjectUuid, DceRpcPacketType.Request, operation, pnioBlock, this.requestActivity, this.interfaceUuid);

      // The `as` cast turns timeouts, rejects and any non-PNIO reply into null.
      return await SendRequest(request, endpointMapper.Endpoint) as PnioDatagram;
    }

    /// <summary>
    /// Supervisor and Controller share the controller interface; Device and any other role use the
    /// device interface.
    /// </summary>
    private static Guid GetInterfaceUuid(DeviceRole role)
    {
      switch (role)
      {
        case DeviceRole.Device:
          return DceRpcDatagram.PnioDeviceUuid;
        case DeviceRole.Supervisor:
        case DeviceRole.Controller:
          return DceRpcDatagram.PnioControllerUuid;
        default:
          return DceRpcDatagram.PnioDeviceUuid;
      }
    }

    private async Task<DceRpcEpmLookupResponse> GetLookupResponse()
    {
      DceRpcEpmLookupResponse lookupResponse = null;
      Guid lookupActivity = Guid.NewGuid();
      var requestServer = new IPEndPoint(deviceIpAddress, ProfinetCmPort);

      // Every exception, including a DceRpcException from a fault reply, is swallowed; the method
      // then returns whatever lookupResponse held before the failing step, possibly the first
      // reply.
      try
      {
        var requestDatagram0 = new DceRpcEpmLookupRequest(lookupActivity, deviceRole);
        var responseDatagram0 = await SendRequest(requestDatagram0, requestServer);
        lookupResponse = responseDatagram0 as DceRpcEpmLookupResponse;

        // Asks again, passing the handle from the first reply, when the first answer lacks a PNIO
        // floor.
        if (lookupResponse != null && !lookupResponse.ContainsPnioFloor())
        {
          var requestDatagram1 = new DceRpcEpmLookupRequest(lookupResponse.Handle, lookupActivity, deviceRole);
          var responseDatagram1 = await SendRequest(requestDatagram1, requestServer);
          lookupResponse = responseDatagram1 as DceRpcEpmLookupResponse;
        }

        // A non-zero handle means the mapper holds a lookup context, so it is freed; the reply to
        // the free request is ignored.
        if (lookupResponse != null && !lookupResponse.Handle.SequenceEqual(Extensions.EmptyHandle))
        {
          var requestDatagram2 = new DceRpcEpmLookupHandleFreeRequest(lookupResponse.Handle, lookupActivity);
          await SendRequest(requestDatagram2, requestServer);
        }
      }
      catch (Exception)
      {
      }

      return lookupResponse;
    }

    private async Task<DceRpcEndpointMapper> GetPnioEndpointMapper()
    {
      var mappers = await LookUpEndpointMappers();
      return mappers.GetPnioMapper();
    }

    private async Task<IEnumerable<DceRpcEndpointMapper>> LookUpEndpointMappers()
    {
      var endpointMappers = new List<DceRpcEndpointMapper>();

      DceRpcEpmLookupResponse response = await GetLookupResponse();
      if (response == null)
      {
        return endpointMappers;
      }

      // Flattens the entries of every list element into one sequence of mappers.
      foreach (DceRpcEpmEntry entry in response.EntriesList.SelectMany(e => e.Entry))
      {
        endpointMappers.Add(new DceRpcEndpointMapper(entry, this.deviceIpAddress));
      }

      return endpointMappers.ToArray();
    }

    private async Task<DceRpcDatagram> SendRequest(DceRpcDatagram requestDatagram, IPEndPoint endpoint)
    {
      var requestBytes = requestDatagram.Bytes;
      var responseData = await SendRequest(requestBytes, endpoint);
      if (responseData != null)
      {
        return DceRpcDatagram.Parse(responseData);
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Waits up to one second, blocking the calling thread; on timeout null is returned and the
    /// background receive ends at its own one-second receive timeout.
    /// </summary>
    private async Task<byte[]> SendRequest(byte[] requestBytes, IPEndPoint endpoint)
    {
      var sendTask = Task<Byte[]>.Factory.StartNew(() => SendRequestToUdpClient(requestBytes, endpoint));
      if (sendTask.Wait(1000))
      {
        // Wait already returned true, so the task is complete and this await yields its result
        // without further delay.
        return await sendTask;
      }

      return null;
    }

    /// <summary>
    /// A fresh client per exchange; Connect fixes the peer so Send needs no address and only that
    /// peer's datagrams are received. The 1000 ms receive timeout raises SocketException, which
    /// becomes null.
    /// </summary>
    private byte[] SendRequestToUdpClient(byte[] requestBytes, IPEndPoint endpoint)
    {
      try
      {
        using (var udpClient = new UdpClient())
        {
          udpClient.Connect(endpoint);
          udpClient.Client.ReceiveTimeout = 1000;
          udpClient.Send(requestBytes, requestBytes.Length);
          return udpClient.Receive(ref endpoint);
        }
      }
      catch (SocketException)
      {
        return null;
      }
    }
  }
}
