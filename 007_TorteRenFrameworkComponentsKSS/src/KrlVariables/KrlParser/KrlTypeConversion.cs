/*
 * Converts between the data used in this code's value types and KRL text literals, and does the
 * index arithmetic for multi-dimensional KRL arrays. Array helpers turn dimension lists into flat
 * sizes and map between flat and per-dimension indices in row-major order, with the last dimension
 * varying fastest. ToAdsStructField, ToAdsFormat and ToAdsAggregate form a dispatch chain: a
 * field's type description picks the formatter, and structure values recurse into ToAdsAggregate,
 * which wraps per-type output from AdsStringBuilder in braces. ToIntegerValue goes the other way
 * and parses KRL integer, hex and bit literals. All members are static and keep no shared state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Antlr4.Runtime.Tree;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    /// <summary>
    /// Utility class for converting an UA type definition to KRL declaration.
    /// </summary>
    public static class KrlTypeConversion
    {
        #region Array calculations

        /// <summary>
        /// Calculates the size of an array spanning a given number of dimensions.
        /// </summary>
        /// <param name="arrayDimensions">The array dimensions.</param>
        public static int CalcFlatArraySize(int[] arrayDimensions)
        {
            // Multiplies all dimension lengths, seeded with 1, so an empty dimension list yields 1
            // and any zero-length dimension yields 0; for example [2,3,4] gives 24.
            return arrayDimensions.Aggregate(1, (i, u) => i * u);
        }

        /// <summary>
        /// Calculates the size of an array spanning a given number of dimensions.
        /// </summary>
        /// <param name="arrayDimensions">The array dimensions.</param>
        public static int CalcFlatArraySize(uint[] arrayDimensions)
        {
            // Same product as the int overload, computed in uint and then cast to int.
            return (int)arrayDimensions.Aggregate(1u, (i, u) => i * u);
        }

        /// <summary>
        /// Maps zero-based per-dimension indices to a row-major flat index, walking from the last
        /// dimension to the first while growing a stride multiplier; the indices are used as given,
        /// so one-based indices must be shifted by the caller first.
        /// </summary>
        public static int CalcFlatIndex(int[] arrayDimensions, int[] valueArrayIndex)
        {
            var index = 0;
            var multiplier = 1;
            // Example with dimensions [2,3] and index [1,2]: at i=1, index becomes 2 and
            // multiplier becomes 3; at i=0, index becomes 2+1*3=5.
            for (var i = arrayDimensions.Length - 1; i >= 0; i--)
            {
                index += valueArrayIndex[i] * multiplier;
                // The first dimension's length never enters the stride, because no dimension lies
                // before it.
                if (i > 0)
                {
                    multiplier *= arrayDimensions[i];
                }
            }

            return index;
        }

        /// <summary>
        /// Calculate an array index based on an array dimensions.
        /// </summary>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <param name="flatArrayIndex">Index of the flat array.</param>
        /// <param name="startIndex">Start index of the dimension (typically 0 or 1).</param>
        public static int[] CalcIndex(uint[] arrayDimensions, int flatArrayIndex, int startIndex = 0)
        {
            var result = new int[arrayDimensions.Length];
            // Rejects indices outside 0 to size-1, so the division steps below always yield
            // in-range components.
            if (flatArrayIndex >= KrlTypeConversion.CalcFlatArraySize(arrayDimensions) || flatArrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(flatArrayIndex), flatArrayIndex, $"The index is to large for  the given dimensions [{string.Join(",", arrayDimensions)}]!");
            }
            // Inverts CalcFlatIndex for one, two or three dimensions by repeated DivRem against
            // the product of the trailing dimension lengths, then adds startIndex to every
            // component.
            switch (result.Length)
            {
                case 1:
                    result[0] = flatArrayIndex + startIndex;
                    break;

                case 2:

                    // Example with dimensions [2,3], flat index 5, startIndex 1: DivRem(5,3) gives
                    // 1 with remainder 2, so the result is [2,3].
                    result[0] = Math.DivRem(flatArrayIndex, (int)arrayDimensions[1], out var remainder) + startIndex;
                    result[1] = remainder + startIndex;
                    break;

                case 3:
                    // The first component is counted in blocks of dims[1]*dims[2] elements; the
                    // remainder is then split by dims[2] into the second and third components.
                    result[0] = Math.DivRem(flatArrayIndex, (int)(arrayDimensions[2] * arrayDimensions[1]), out remainder) + startIndex;
                    result[1] = Math.DivRem(remainder, (int)arrayDimensions[2], out var remainder2) + startIndex;
                    result[2] = remainder2 + startIndex;
                    break;
            }

            return result;
        }
        #endregion Array calculations

        #region Complex fields

        /// <summary>
        /// Resolves the KRL type of a nested field in certain structures by matching its name
        /// case-insensitively, looking the type up in the repository by its KRL name; it returns
        /// null for any other structure or field.
        /// </summary>
        public static KrlTypeDefinition FindComplexFieldType(string fieldName, IEncodeable encodeableData, KrlDefinitionRepository repository)
        {
            switch (encodeableData)
            {
                case LoadData _:
                    switch (fieldName.ToUpperInvariant())
                    {
                        case "CM":
                            return repository.Types["FRAME"];

                        case "J":
                            return repository.Types["INERTIA"];
                    }

                    break;

                case ProgInfo _:
                    switch (fieldName.ToUpperInvariant())
                    {
                        case "P_MODE":
                            return repository.Types["PRO_MODE"];

                        case "P_STATE":
                            return repository.Types["PRO_STATE"];
                    }

                    break;

                case ProIP _:
                    // Any ProIP field whose name starts with SI0, plus SI10, is a call stack
                    // entry.
                    if (fieldName.StartsWith("SI0", StringComparison.OrdinalIgnoreCase) ||
                        fieldName.Equals("SI10", StringComparison.OrdinalIgnoreCase))
                    {
                        return repository.Types["CALL_STACK"];
                    }

                    break;
            }

            return null;
        }

        /// <summary>
        /// Find name and data type of field
        /// </summary>
        /// <param name="fieldName">Name of searched field</param>
        /// <param name="genericStructureDataType">Container of structure meta info</param>
        /// <returns>Actual name and meta info of field. If field is not specified, the name of field type is returned.
        /// In case of unknown type, the meta info will be <c>null</c>!</returns>
        public static KeyValuePair<string, GenericDataType> FindFieldType(string fieldName,
            GenericStructureDataType genericStructureDataType)
        {
            // Strips trailing brackets so an array field such as "AXIS[]" is looked up as "AXIS".
            fieldName = fieldName.TrimEnd('[', ']');
            // When nothing matches, FirstOrDefault returns a default pair whose Key is null, which
            // the check below maps to the fallback result.
            var keyValuePair =
                genericStructureDataType.FirstOrDefault(
                    pair => pair.Key.Equals(fieldName, StringComparison.OrdinalIgnoreCase));

            // On a match the stored key is returned, in the structure's own casing; otherwise the
            // trimmed input name is returned with a null type.
            return !string.IsNullOrEmpty(keyValuePair.Key) && keyValuePair.Value != null
                ? new KeyValuePair<string, GenericDataType>(keyValuePair.Key, keyValuePair.Value.TypeDescription)
                : new KeyValuePair<string, GenericDataType>(fieldName, null);
        }

        /// <summary>
        /// Creates the KRL aggregate of StructureDataType.
        /// </summary>
        /// <param name="encodeable">The encodeable.</param>
        /// <param name="stringFieldLength">Length of the string fields.</param>
        /// <exception cref="ArgumentOutOfRangeException">encodeable</exception>
        public static string ToAdsAggregate(IEncodeable encodeable, IDictionary<string, uint> stringFieldLength)
        {
            // The matching type's content is written between an opening and a closing brace, so
            // every branch produces one complete KRL aggregate literal.
            var builder = new StringBuilder();
            builder.Append("{");
            // The first case whose type matches the object is used, so a type that derives from
            // another listed type must appear above it to get its own formatter.
            switch (encodeable)
            {
                case ComplexObject complexObject:
                    AdsStringBuilder.AppendComplexObject(builder, complexObject, stringFieldLength);
                    break;

                case GenericEncodeableObject genericEncodeableObject:
                    AdsStringBuilder.AppendEncodeableObject(builder, genericEncodeableObject, stringFieldLength);
                    break;

                case AxisPos axisPosition:
                    AdsStringBuilder.AppendAxisPos(builder, axisPosition);
                    break;

                case E6Axis axis:
                    AdsStringBuilder.AppendE6Axis(builder, axis);
                    break;

                case E3Axis axis:
                    AdsStringBuilder.AppendE3Axis(builder, axis);
                    break;

                case E6Pos position:
                    AdsStringBuilder.AppendE6Pos(builder, position);
                    break;

                case E3Pos position:
                    AdsStringBuilder.AppendE3Pos(builder, position);
                    break;

                case KrlAxis axis:
                    AdsStringBuilder.AppendAxis(builder, axis);
                    break;

                case LoadData loadData:
                    AdsStringBuilder.AppendLoad(builder, loadData);
                    break;

                case Pos position:
                    AdsStringBuilder.AppendPos(builder, position);
                    break;

                case ProgInfo progInfo:
                    AdsStringBuilder.AppendProgInfo(builder, progInfo);
                    break;

                case CallStack callStack:
                    AdsStringBuilder.AppendCallStack(builder, callStack);
                    break;

                case ProIP proIp:
                    AdsStringBuilder.AppendProIp(builder, proIp);
                    break;

                case RationalNumber rationalNumber:
                    AdsStringBuilder.AppendRationalNumber(builder, rationalNumber);
                    break;

                case ThreeDCartesianCoordinates coordinates:
                    AdsStringBuilder.AppendCoordinates(builder, coordinates);
                    break;

                case ThreeDFrame frame:
                    AdsStringBuilder.AppendFrame(builder, frame);
                    break;

                case ThreeDOrientation orientation:
                    AdsStringBuilder.AppendOrientation(builder, orientation);
                    break;

                case ThreeDVector vector:
                    AdsStringBuilder.AppendVector(builder, vector);
                    break;

                // Any other encodeable type has no aggregate formatter and is rejected.
                default:
                    throw new ArgumentOutOfRangeException(nameof(encodeable));
            }
            builder.Append("}");
            return builder.ToString();
        }


        #endregion Complex fields

        #region Format methods

        /// <summary>
        /// Converts a boolean to ADS string.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string ToAdsBoolean(bool value)
        {
            return value ? "TRUE" : "FALSE";
        }

        /// <summary>
        /// Converts primitive outputs.
        /// </summary>
        /// <param name="value">The output value.</param>
        /// <param name="simpleDataType">Type of the simple data.</param>
        /// <param name="fieldLength">Length of the string fields.</param>
        public static string ToAdsFormat(Variant value, GenericSimpleDataType simpleDataType, IDictionary<string, uint> fieldLength)
        {
            // A value must carry the exact built-in type of its declared field, except for a few
            // widening cases allowed below; any other mismatch throws before formatting.
            var expected = simpleDataType.BuiltInType;
            var actual = value.DataType;
            if (actual != expected)
            {
                // Accepted mismatches: a Double for a Float field, an Int32 for an Enumeration
                // field, and a UInt32, Byte, Int16 or UInt16 for an Int32 field.
                if (actual != BuiltInType.Double || expected != BuiltInType.Float)
                {
                    if (actual != BuiltInType.Int32 || expected != BuiltInType.Enumeration)
                    {
                        if ((actual != BuiltInType.UInt32 && actual != BuiltInType.Byte && actual != BuiltInType.Int16 && actual != BuiltInType.UInt16 && actual != BuiltInType.Int32) || expected != BuiltInType.Int32)
                        {
                            throw new InvalidCastException($"The value type {actual} cannot be cast to {expected}");
                        }
                    }
                }
            }
            // The formatter is chosen by the declared type, not by the value's type, so a Double
            // stored in a Float field goes through ToAdsReal.
            switch (simpleDataType.BuiltInType)
            {
                case BuiltInType.Boolean:
                    return ToAdsBoolean(value.ToBoolean());

                case BuiltInType.Int32:
                    return value.ToInt32().ToString();

                case BuiltInType.Float:
                case BuiltInType.Double:
                    return ToAdsReal(value);

                case BuiltInType.ByteString:
                    // Bit strings are written as a KRL literal of the form 'B...' wrapped in
                    // single quotes.
                    return "'B" + KrlStringConverter.ConvertByteArrayToBitString(value.ToByteString(), -1) + "'";

                case BuiltInType.ExtensionObject:
                    {
                        var extObj = value.ToExtensionObject();
                        // An extension object without a TypeId yields null instead of an
                        // aggregate.
                        return extObj.TypeId != null ? ToAdsAggregate((IEncodeable)extObj.Body, fieldLength) : null;
                    }
                case BuiltInType.Enumeration:
                    {
                        // A null enumeration value is formatted as ordinal 0, and the enum is
                        // resolved by the data type's name.
                        var enumValue = value.IsNull ? 0 : value.ToInt32();
                        var enumText = EnumConversion.ToAdsString(enumValue, ((GenericDataType)simpleDataType).Name.Name);
                        // An ordinal that has no name in the enum cannot be written as KRL text,
                        // so it fails here.
                        if (string.IsNullOrEmpty(enumText))
                        {
                            throw new InvalidOperationException($"The value {value} is not valid for enum {((GenericDataType)simpleDataType).Name.Name}!");
                        }
                        return enumText;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts a float/double to an ADS-safe string.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string ToAdsReal(Variant value)
        {
            // Non-double values, such as floats, are widened to double and printed with nine
            // significant digits, which is enough to round-trip a single-precision value.
            if (value.DataType != BuiltInType.Double)
            {
                return value.ToDouble().ToString("G9", CultureInfo.InvariantCulture);
            }

            var dblValue = value.ToDouble();
            // Doubles are clamped to the float range, so 1e40 is written as 3.40282347E+38. NaN
            // fails both comparisons and is printed as is.
            if (dblValue > float.MaxValue)
            {
                return float.MaxValue.ToString("G9", CultureInfo.InvariantCulture);
            }
            if (dblValue < float.MinValue)
            {
                return float.MinValue.ToString("G9", CultureInfo.InvariantCulture);
            }
            // The invariant culture keeps the decimal separator a dot, whatever the machine's
            // locale.
            return dblValue.ToString("G9", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a string value to a string with the proper escaping according to KRL.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="stringLength">Length of string from KrL declaration (0 means no length information)</param>
        /// <param name="typeDescription">Type description of the field</param>
        /// <exception cref="System.InvalidCastException">$"The value of type CHAR must have exactly one char. The value {value} is to long!"</exception>
        public static string ToAdsString(Variant value, int stringLength, GenericDataType typeDescription)
        {
            // Only string-typed fields are accepted; every other type description throws.
            if (typeDescription is GenericSimpleDataType simpleDataType && simpleDataType.BuiltInType == BuiltInType.String)
            {
                // A length of zero or less marks a CHAR field, which must hold exactly one
                // character, while positive lengths are passed on to Escape.
                if (stringLength <= 0 && value.ToString().Length != 1)
                {
                    throw new InvalidCastException($"The value of type CHAR must have exactly one char. The value {value} is to long!");
                }
                return KrlStringConverter.Escape(value.ToString(), stringLength);
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Converts the value of a structure field to an ADS-safe string.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <param name="typeDescription">Definition of the field type</param>
        /// <param name="fieldLength">Length of the string fields.</param>
        public static string ToAdsStructField(Variant value, GenericDataType typeDescription, IDictionary<string, uint> fieldLength)
        {
            // Picks the formatter by the field's type description. Structures recurse into
            // ToAdsAggregate, and optional-field lists and unions produce null.
            switch (typeDescription)
            {
                case GenericSimpleDataType genericSimpleDataType:
                    return ToAdsFormat(value, genericSimpleDataType, fieldLength);

                case GenericEnumeratedDataType genericEnumeratedDataType:
                    // Enumerated fields are resolved from the ordinal against the full type
                    // description, not by name as in ToAdsFormat.
                    return EnumConversion.ToAdsString(value.ToInt32(), genericEnumeratedDataType);

                case GenericOptionalFieldListDataType _:
                case GenericUnionDataType _:
                    return null;

                case GenericStructureDataType _:
                    return ToAdsAggregate((IEncodeable)value.ToExtensionObject().Body, fieldLength);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Parses a KRL integer literal: a hex literal such as 'HFF' gives 255, a bit literal such
        /// as 'B101' gives 5, and anything else is parsed as plain decimal text.
        /// </summary>
        public static int ToIntegerValue(string text)
        {
            if (text.StartsWith("'H"))
            {
                // Substring skips the two-character prefix and drops the closing quote; hex
                // parsing reads eight digits as two's complement, so 'HFFFFFFFF' gives -1.
                return int.Parse(text.Substring(2, text.Length - 3),
                    NumberStyles.HexNumber);
            }

            if (text.StartsWith("'B"))
            {
                var bitString = text.Substring(2, text.Length - 3);
                // A bit string longer than 32 digits cannot fit an int; with exactly 32 digits and
                // a leading 1, Convert returns a negative value.
                if (bitString.Length <= 32)
                {
                    return Convert.ToInt32(bitString, 2);
                }

                throw new InvalidOperationException("The literal is not a valid integer!");
            }

            // Decimal text is parsed with the current culture's number rules.
            return int.Parse(text);
        }

        #endregion Format methods
    }
}
