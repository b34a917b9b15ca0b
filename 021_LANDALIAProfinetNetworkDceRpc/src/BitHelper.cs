/*
 * Reads a BitArray as an unsigned binary number, treating the last element as the least
 * significant bit. Empty gives 0.
 */
using System;
using System.Collections;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public static class BitHelper
  {
    public static int GetIntFromBitArray(this BitArray bitArray)
    {
      var value = 0;
      for (var i = 0; i < bitArray.Count; i++)
      {
        if (bitArray[bitArray.Count - i - 1])
          value += Convert.ToInt32(Math.Pow(2, i));
      }

      return value;
    }
  }
}
