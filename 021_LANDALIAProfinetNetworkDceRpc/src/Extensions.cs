/*
 * Shared helpers: a zeroed 20-byte handle used to detect an empty lookup handle, concatenation of
 * two byte arrays, and selection of the first mapper marked as PNIO, giving null for null input or
 * no match.
 */
using System;
using System.Collections.Generic;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public static class Extensions
  {
    public static byte[] EmptyHandle = new byte[DceRpcDatagram.HandleSize];

    public static byte[] Combine(byte[] first, byte[] second)
    {
      var output = new byte[first.Length + second.Length];
      Buffer.BlockCopy(first, 0, output, 0, first.Length);
      Buffer.BlockCopy(second, 0, output, first.Length, second.Length);
      return output;
    }

    public static DceRpcEndpointMapper GetPnioMapper(this IEnumerable<DceRpcEndpointMapper> mappers)
    {
      if (mappers != null)
      {
        foreach (var mapper in mappers)
        {
          if (mapper.IsPnioMapper)
          {
            return mapper;
          }
        }
      }

      return null;
    }
  }
}
