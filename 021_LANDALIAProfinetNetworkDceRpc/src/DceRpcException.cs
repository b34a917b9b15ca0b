/*
 * Exception raised by DceRpcDatagram.Parse for fault packets, carrying the remote status code; the
 * message is fixed text for OutOfMemory and otherwise shows the code as eight hex digits, e.g.
 * 1C010003.
 */
using System;
using System.Globalization;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public class DceRpcException : Exception
  {
    public DceRpcErrorCode ErrorCode { get; private set; }

    internal DceRpcException(DceRpcErrorCode errorCode) : base(GetMessage(errorCode))
    {
      this.ErrorCode = errorCode;
    }

    private static string GetMessage(DceRpcErrorCode errorCode)
    {
      switch (errorCode)
      {
        case DceRpcErrorCode.OutOfMemory:
          return "The remote device has run out of memory.";
        default:
          return string.Format(
            CultureInfo.InvariantCulture,
            "Unhandeled error {0:X8} has occured on remote device.",
            (uint)errorCode);
      }
    }
  }
}
