/*
 * Converts between KRL text forms and .NET values: bit strings to and from bool and byte arrays,
 * and CLR strings to and from KRL quoted literals with apostrophe escape sequences. The static
 * constructor fills two 256-entry lookup tables, and the byte conversions use them for every byte.
 * Within each byte the bit string lists the least significant bit first. UnEscape reads the same
 * 'H..' hex, quote and apostrophe sequences that Escape writes, and treats 'h0' as the end of a
 * string shorter than its declared length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Converter {
  public static class KrlStringConverter {
    private static readonly Dictionary<string, byte> BitPatternToByte;
    private static readonly string[] ByteToyBitPattern;

    static KrlStringConverter() {
      ByteToyBitPattern = new string[256];
      BitPatternToByte = new Dictionary<string, byte>(256);
      CreateBytePattern();
    }

    /// <summary>
    /// Reverses the order of all 32 bits. Each pass moves bit 31-k down to bit k and bit k up to
    /// bit 31-k, and 16 passes cover every pair, so 1 becomes 0x80000000. The byte order of the
    /// result follows the platform's endianness through BitConverter.
    /// </summary>
    public static byte[] BitReverse(int value32) {
      uint value = (uint)value32;

      uint mask = 0x80000000;
      uint nMask = 0x00000001;
      uint reversed = 0U;

      for (int bitIndex = 31; bitIndex >= 1; bitIndex -= 2) {
        reversed |= (value & mask) >> bitIndex;
        reversed |= (value & nMask) << bitIndex;

        mask >>= 1;
        nMask <<= 1;
      }

      return BitConverter.GetBytes(reversed);
    }

    public static bool[] ConvertBitStringToBoolArray(string bin) {
      int offset = StringOffset(bin, out int length);

      var result = new bool[length];
      for (int i = 0; i < length; i++) {
        // Any character other than '1' becomes false.
        result[i] = ('1' == bin[i + offset]);
      }

      return result;
    }

    public static byte[] ConvertBitStringToByteArray(string bin) {
      int offset = StringOffset(bin, out int length);

      // Despite its name, numBits counts bytes: one for each full group of eight characters plus
      // one for a partial tail.
      int numBits = Math.DivRem(length, 8, out int remainder);
      if (remainder > 0)
        numBits++;

      var result = new byte[numBits];
      for (int i = 0; i < numBits; i++) {
        // A partial last group is padded with '0' on the right, so its missing high bits are zero.
        // Example: "'B101'" gives offset 2 and length 3, which makes one byte from "10100000" with
        // value 5. A character other than '0' or '1' has no table entry and throws
        // KeyNotFoundException.
        string bitPattern = remainder == 0 || i < numBits - 1
                                ? bin.Substring(offset + i * 8, 8)
                                : bin.Substring(offset + i * 8, remainder).PadRight(8, '0');
        result[i] = BitPatternToByte[bitPattern];
      }

      return result;
    }

    public static string ConvertBoolArrayToBitString(bool[] boolArray) {
      var sb = new StringBuilder(boolArray.Length);
      foreach (bool val in boolArray) {
        sb.Append(val ? "1" : "0");
      }

      return sb.ToString();
    }

    public static string ConvertByteArrayToBitString(byte[] byteArray, int maxLength = -1) {
      int stringLength = byteArray.Length * 8;
      var sb = new StringBuilder(stringLength);
      // Passing -1, or a limit larger than the available bits, returns every bit. A smaller limit
      // cuts the string after that many characters.
      if (maxLength == -1 || maxLength > stringLength)
        maxLength = stringLength;

      foreach (byte val in byteArray) {
        sb.Append(ByteToyBitPattern[val]);
      }

      return sb.ToString(0, maxLength);
    }

    public static string Escape(string input, int variableStringLength) {
      if (input == null) {
        throw new ArgumentNullException("input");
      }

      if (input == string.Empty) {
        // Empty input becomes a single space when the variable holds at most one character.
        // Otherwise it becomes a space followed by the 'h0' terminator.
        return variableStringLength <= 1 ? "\" \"" : "\" 'h0'\"";
      }

      var sb = new StringBuilder(input.Length);
      sb.Append("\"");
      // Characters handled in the switch continue to the next character. '\v' breaks out instead
      // and falls to the hex branch below, which writes it as 'HB'.
      foreach (char val in input) {
        switch (val) {
          case '"':
            sb.Append("'\"'");
            continue;
          case '\b':
            sb.Append("'H08'");
            continue;
          case '\t':
            sb.Append("'H09'");
            continue;
          case '\n':
            sb.Append("'H0A'");
            continue;
          case '\f':
            sb.Append("'H0C'");
            continue;
          case '\r':
            sb.Append("'H0D'");
            continue;
          case '\v':
            break;
          case '\'':
            sb.Append("'''");
            continue;
        }

        if ((val >= ' ') && (val < 127)) {
          sb.Append(val);
        } else if (val < 256) {
          sb.Append("'H");
          // The hex is not zero-padded, so char 1 becomes 'H1' and char 200 becomes 'HC8'.
          sb.Append(Convert.ToString((byte)val, 16).ToUpperInvariant());
          sb.Append("'");
        } else {
          // Characters above 255 do not fit in one byte and are replaced by the fixed sequence
          // 'HBF'.
          sb.Append("'HBF'");
        }
      }

      // The terminator is added only for text shorter than the declared length. For example, "ab"
      // with length 10 gives "ab'h0'" inside the quotes.
      if (input.Length < variableStringLength) {
        sb.Append("'h0'");
      }

      return sb.Append("\"").ToString();
    }

    public static string UnEscape(string input) {
      var sb = new StringBuilder(input.Length);
      bool inApo = false;
      bool inHex = false;
      bool ended = false;
      string curHex = String.Empty;
      char keyChar = '\0'; //quote or apo

      // The first and last characters are dropped as the enclosing quotes without being checked.
      foreach (char val in input.Skip(1).Take(input.Length - 2)) {
        if (ended) {
          break;
        }

        switch (val)
        {
            // A closing apostrophe either converts the collected hex digits or completes a quoted
            // character. For ''' the second apostrophe only sets keyChar and the third emits it;
            // for '"' the double quote was already stored in keyChar. Example: a'H41' decodes to
            // "aA".
            case '\'' when inApo:
                if(inHex)
                {
                    char tmpChar = (char)Convert.ToByte(curHex,16);
                    // A zero byte is the 'h0' terminator, and everything after it is ignored.
                    if(tmpChar == 0) {
                        ended = true;
                        continue;
                    }

                    sb.Append(tmpChar);
                    curHex = string.Empty;
                    inHex = inApo = false;
                } else {
                    if(keyChar == '\0') {
                        keyChar = '\'';
                        continue;
                    }

                    sb.Append(keyChar);
                    keyChar = '\0';
                    inApo = false;
                }

                break;
            case '\'':
                inApo = true;
                break;
            case '"' when inApo:
                keyChar = '"';
                break;
            // H and h start a hex sequence only inside an apostrophe sequence; elsewhere they are
            // ordinary text.
            case 'h' when inApo:
            case 'H' when inApo:
                inHex = true;
                break;
            default:
                if(inHex) {
                    curHex += val;
                } else {
                    sb.Append(val);
                }

                break;
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Determine the offset and length of the bits in a KRL BIN string.
    /// </summary>
    /// <param name="bin">String from ADS.</param>
    /// <param name="length">Length of the bits (without prefix and suffix).</param>
    /// <returns>Offset of the first bit in <paramref name="bin"/>.</returns>
    internal static int StringOffset(string bin, out int length) {
      length = bin.Length;
      // A string without the 'B prefix is treated as bare bits from offset 0. Otherwise the two
      // prefix characters and one trailing character are excluded.
      if (!bin.StartsWith("'B")) {
        return 0;
      }

      length -= 3;
      return 2;
    }

    private static void CreateBytePattern() {
      for (int i = 0; i <= 0xFF; i++) {
        // Convert.ToString puts the most significant bit first, and the reversal puts bit 0 first.
        // Example: 1 becomes "10000000" and 6 becomes "01100000".
        string pattern = new string(Convert.ToString(i, 2).PadLeft(8, '0').Reverse().ToArray());
        BitPatternToByte[pattern] = (byte)i;
        ByteToyBitPattern[i] = pattern;
      }
    }
  }
}
