/*
 * Converts enumeration values between the integers carried in OPC UA Variants and the KRL text
 * form, which is '#' followed by the upper-case member name. Each direction dispatches on the KRL
 * type definition. Enumerations declared in a data list are resolved through their
 * GenericEnumeratedDataType name table, and simple types backed by a CLR enum are resolved through
 * reflection. ProModeEnum and ProStateEnum use fixed name tables in both directions. Zero and
 * undefined integers give null from the ToAdsString overloads, and the Variant-to-string path
 * turns that null into an exception.
 */
using System;
using System.Linq;
using NormeTra.UaBase;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using Landalia.UaLandaliaRobotics;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Converter {
  public static class EnumConversion {
    /// <summary>
    /// An unmatched name is not rejected here; it becomes whatever the chosen ToValue overload
    /// returns, for example -1 for a data-list enum. A definition of any other kind throws.
    /// </summary>
    public static Variant ConvertEnum(KrlTypeDefinition krlTypeDefinition, string enumString) {
      int enumerationValue;
      switch (krlTypeDefinition) {
        case KrlTypeDefinitionEnum enumType:
          enumerationValue = ToValue(enumString, enumType.EnumeratedData);
          break;
        case KrlTypeDefinitionSimple simpleType when simpleType.SystemType?.IsEnum is true:
          enumerationValue = ToValue(enumString, simpleType.SystemType);
          break;
        default:
          throw new InvalidOperationException("The type " + krlTypeDefinition.Name + " is not a valid enum!");
      }

      return new Variant(enumerationValue);
    }

    public static string ConvertEnum(KrlTypeDefinition krlTypeDefinition, Variant value) {
      // Only Int32 is accepted, so an Int16 or UInt32 Variant holding the same number still
      // throws.
      if (value.DataType != BuiltInType.Int32) {
        string msg = $"The enum {krlTypeDefinition.Name} must be represented by an Int32 value! Current type is {value.DataType}";
        throw new InvalidCastException(msg);
      }

      int enumValue = value.ToInt32();

      string enumString;
      switch (krlTypeDefinition) {
        case KrlTypeDefinitionEnum enumType:
          enumString = ToAdsString(enumValue, enumType.EnumeratedData);
          break;
        case KrlTypeDefinitionSimple simpleType when simpleType.SystemType?.IsEnum is true:
          enumString = ToAdsString(enumValue, simpleType.SystemType);
          break;
        default:
          throw new InvalidOperationException($"The value {value} is not valid for enum {krlTypeDefinition.Name}!");
      }

      // Both ToAdsString overloads give null for zero and for undefined values, so an Int32
      // Variant holding 0 ends in this exception instead of producing a string.
      var result = enumString;
      return string.IsNullOrEmpty(enumString)
      ? throw new InvalidOperationException($"The value {value} is not valid for enum {krlTypeDefinition.Name}!")
      : result;
    }

    public static ProModeEnum ConvertProMode(string value) {
      // Matching ignores case but needs the bare name: "bstep" gives BStep, while "#BSTEP" and
      // every other unlisted string fall back to GO.
      return value.ToUpperInvariant() switch
                 {
                     "BSTEP" => ProModeEnum.BStep,
                     "CSTEP" => ProModeEnum.CStep,
                     "ISTEP" => ProModeEnum.IStep,
                     "MSTEP" => ProModeEnum.MStep,
                     "PSTEP" => ProModeEnum.PStep,
                     "GO"    => ProModeEnum.GO,
                     _       => ProModeEnum.GO
                 };
    }

    public static string? ConvertProMode(int value) {
      // Enum.IsDefined rejects integers without a member before the cast, so they give null
      // instead of reaching the throwing default arm of ToAdsString.
      if(Enum.IsDefined(typeof(ProModeEnum), value)) {
        return ToAdsString((ProModeEnum)value);
      }

      return null;
    }

    public static ProStateEnum ConvertProState(string value) {
      // Unlisted strings fall back to P_Free, in the same way the mode table falls back to GO.
      return value.ToUpperInvariant() switch
                 {
                     "P_FREE"  => ProStateEnum.P_Free,
                     "P_STOP"  => ProStateEnum.P_Stop,
                     "P_STOPBP"=> ProStateEnum.P_StopBP,
                     "P_RESET" => ProStateEnum.P_Reset,
                     "P_ACTIVE"=> ProStateEnum.P_Active,
                     "P_END"   => ProStateEnum.P_End,
                     _         => ProStateEnum.P_Free
                 };
    }

    public static string? ConvertProState(Int32 value) {
      if (Enum.IsDefined(typeof(ProStateEnum), value)) {
        return ToAdsString((ProStateEnum)value);
      }

      return null;
    }

    public static string? ToAdsString(ProModeEnum value) {
      // Unknown maps to null, which callers treat like an undefined value. The default arm is
      // reached only by an integer cast to the enum without a declared member.
      return value switch {
        ProModeEnum.Unknown => null,
        ProModeEnum.IStep => "#ISTEP",
        ProModeEnum.PStep => "#PSTEP",
        ProModeEnum.MStep => "#MSTEP",
        ProModeEnum.CStep => "#CSTEP",
        ProModeEnum.GO => "#GO",
        ProModeEnum.BStep => "#BSTEP",
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static string? ToAdsString(ProStateEnum value) {
      return value switch {
        ProStateEnum.Unknown=>null,
        ProStateEnum.P_Free => "#P_FREE",
        ProStateEnum.P_Reset => "#P_RESET",
        ProStateEnum.P_Active => "#P_ACTIVE",
        ProStateEnum.P_Stop => "#P_STOP",
        ProStateEnum.P_End => "#P_END",
        ProStateEnum.P_StopBP => "#P_STOPBP",
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static string? ToAdsString(int enumValue, GenericEnumeratedDataType enumeratedDataType) {
      // The zero check also rejects a name registered for value 0. Example: value 2 registered as
      // "Moving" gives "#MOVING".
      if (!enumeratedDataType.TryGetValue(enumValue, out var enumString) || enumValue == 0) {
        return null;
      }

      return "#" + enumString.ToUpperInvariant();
    }

    public static string? ToAdsString(int enumValue, Type enumType) {
      if (!Enum.IsDefined(enumType, enumValue) || enumValue == 0) {
        return null;
      }

      // The two robotics enums take their text from the fixed tables rather than from
      // Enum.GetName.
      if (enumType == typeof(ProModeEnum)) {
        return ConvertProMode(enumValue);
      }

      if (enumType == typeof(ProStateEnum)) {
        return ConvertProState(enumValue);
      }

      return "#" + Enum.GetName(enumType, enumValue)?.ToUpperInvariant();
    }

    public static string? ToAdsString(Int32 enumValue, String enumTypeName) {
      // Accepts either the CLR enum name or the KRL type name. Any other type name gives null.
      switch (enumTypeName) {
        case nameof(ProStateEnum):
        case "PRO_STATE":
          return ConvertProState(enumValue);
        case nameof(ProModeEnum):
        case "PRO_MODE":
          return ConvertProMode(enumValue);
        default:
          return null;
      }
    }

    public static int ToValue(string enumString, GenericEnumeratedDataType enumeratedDataType) {
      // Compares each entry's Name without regard to case. The first match wins, and -1 marks a
      // name that is not in the table.
      return enumeratedDataType.FirstOrDefault(value => value.Name.Equals(enumString, StringComparison.OrdinalIgnoreCase))?.Value
                    ?? -1;
    }

    public static int ToValue(string enumString, Type enumType) {
      if (enumType == typeof(ProModeEnum)) {
        return (int)ConvertProMode(enumString);
      }

      if (enumType == typeof(ProStateEnum)) {
        return (int)ConvertProState(enumString);
      }

      if (enumType is { } eType && eType.IsEnum) {
        var values = Enum.GetValues(enumType);
        string[] names = Enum.GetNames(enumType);
        for (int i = 0; i < names.Length; i++) {
          if (names[i].Equals(enumString, StringComparison.OrdinalIgnoreCase)) {
            return (int)values.GetValue(i);
          }
        }

        // When no name matches, a member named Unknown or None (in any case) is returned as the
        // fallback, so such enums never throw on a bad name.
        for (int i = 0; i < names.Length; i++) {
          string name = names[i];
          if (name.Equals("Unknown", StringComparison.OrdinalIgnoreCase)
              || name.Equals("None", StringComparison.OrdinalIgnoreCase)) {
            return (int)values.GetValue(i);
          }
        }

        // Reached only for enums without such a fallback member. With ignoreCase, Enum.Parse also
        // accepts numeric text such as "3" and throws ArgumentException for anything else.
        return (int)Enum.Parse(enumType, enumString, true);
      }


      // A null or non-enum type gives -1.
      return -1;
    }
  }
}
