namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
  using System;

  /// <summary>
  /// Helper class to convert and time between Integer representation and DateTime representation (<see cref="O:System.DateTime" />).
  /// </summary>
  public static class AdsConvert
  {
    /// <summary>
    /// Converts a high and low double word into a long.
    /// </summary>
    /// <param name="high">
    /// The high double word to convert.
    /// </param>
    /// <param name="low">
    /// low double word to convert.
    /// </param>
    /// <returns>
    /// The converted high and low long values.
    /// </returns>
    public static long HiLowToInt64(int high, int low)
    {
      // Casting to uint keeps negative low words from sign-extending into the high word, e.g. low
      // -1 gives 0xFFFFFFFF, not -1.
      return AdsConvert.HiLowToInt64((uint) high, (uint) low);
    }

    /// <summary>
    /// Converts a 32 bit high and low value into a long.
    /// </summary>
    /// <param name="high">
    /// The high value to convert.
    /// </param>
    /// <param name="low">
    /// The low value to convert.
    /// </param>
    /// <returns>
    /// The converted high and low long values.
    /// </returns>
    public static long HiLowToInt64(uint high, uint low)
    {
      // high 1, low 2 gives 0x0000000100000002 = 4294967298.
      return (long) ((long) high << 32 | (long) low);
    }

    /// <summary>
    /// Converts a long into a double word pair.
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="hiValue">Resulting high double word.</param>
    /// <param name="lowValue">Resulting low double word.</param>
    public static void Int64ToHiLow(long value, out int hiValue, out int lowValue)
    {
      // The ulong cast keeps the bit pattern, so negative values split the same way and round-trip
      // through HiLowToInt64.
      AdsConvert.Int64ToHiLow((ulong) value, out hiValue, out lowValue);
    }

    /// <summary>
    /// Converts a long into a double word pair.
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="hiValue">Resulting high double word.</param>
    /// <param name="lowValue">Resulting low double word.</param>
    public static void Int64ToHiLow(ulong value, out int hiValue, out int lowValue)
    {
      // The upper 32 bits as a signed int; 0xFFFFFFFF comes back as -1.
      hiValue = (int) (value >> 32);
      lowValue = (int) (value & (ulong) uint.MaxValue);
    }

    /// <summary>Convert KRC time to local date and time.</summary>
    /// <param name="highTime">High double word.</param>
    /// <param name="lowTime">Low double word.</param>
    /// <param name="bias">Bias time</param>
    /// <returns>Local date and time.</returns>
    public static DateTime ToDateTime(int highTime, int lowTime, int bias)
    {
      // Bias is minutes to add to local time to get UTC, so the zone offset is its negation: bias
      // -60 gives UTC+01:00.
      var timeZoneInfo = TimeZoneInfo.CreateCustomTimeZone("krc", -TimeSpan.FromMinutes((double) bias), "krc Zone", "");
      // The 64-bit value is a UTC file time; it is shifted into the bias zone and then into this
      // machine's local zone.
      return TimeZoneInfo.ConvertTime(TimeZoneInfo.ConvertTimeFromUtc(DateTime.FromFileTimeUtc(AdsConvert.HiLowToInt64(highTime, lowTime)), timeZoneInfo), timeZoneInfo, TimeZoneInfo.Local);
    }

    /// <summary>Convert local date and time to KRC time.</summary>
    public static void ToKrlTime(this DateTime time, out int highTime, out int lowTime, out int bias)
    {
      // ToFileTime treats Unspecified kind as local, so the pair always holds UTC file time.
      AdsConvert.Int64ToHiLow(time.ToFileTime(), out highTime, out lowTime);
      var offset = TimeZoneInfo.Local.GetUtcOffset(time);
      // Offset for the given instant, so daylight saving is applied, e.g. UTC+02:00 gives bias
      // -120.
      bias = -(int) offset.TotalMinutes;
    }
  }
}
