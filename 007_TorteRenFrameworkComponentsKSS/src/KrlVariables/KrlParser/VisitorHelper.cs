/*
 * Helpers for a KRL parse-tree visitor. They fill typed arrays from parsed KrlValues, build string
 * array initial values, read array dimensions and indices from suffix contexts, and map type
 * definitions to a BuiltInType. Indices written in the source are one-based and become zero-based
 * here, while dimension sizes are kept as written. The Add methods write into the array they are
 * given and return it.
 */
using System;
using TorteRen.AdsValueParserGenerator;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    internal static class VisitorHelper
    {
        /// <summary>
        /// Uses only the first index, so it serves one-dimensional arrays. A missing value stores
        /// default(T).
        /// </summary>
        public static T[] AddAdsElement<T>(T[] array, KrlValue item)
        {
            if (item.Value != null)
            {
                array[item.ArrayIndex[0]] = item.Value.Value.GetValue<T>(default);
            }
            else
            {
                array[item.ArrayIndex[0]] = default;
            }

            return array;
        }

        /// <summary>
        /// Enum elements are stored as integers obtained from EnumConversion, and a missing value
        /// stores -1 instead of 0.
        /// </summary>
        public static int[] AddAdsElement(int[] array, KrlValue item, KrlTypeDefinition typeDefinition)
        {
            if (item.Value != null)
            {
                array[item.ArrayIndex[0]] =
                    EnumConversion.ConvertEnum(typeDefinition, item.Value.Value.ToString()).ToInt32();
            }
            else
            {
                array[item.ArrayIndex[0]] = -1;
            }

            return array;
        }

        /// <summary>
        /// Unlike the generic overload, a missing value leaves the existing entry untouched, which
        /// is 0 in a new array. The float overload behaves the same way.
        /// </summary>
        public static double[] AddAdsElement(double[] array, KrlValue item)
        {
            if (item.Value != null)
            {
                array[item.ArrayIndex[0]] = item.Value.Value.ToDouble();
            }

            return array;
        }

        public static float[] AddAdsElement(float[] array, KrlValue item)
        {
            if (item.Value != null)
            {
                array[item.ArrayIndex[0]] = item.Value.Value.ToFloat();
            }

            return array;
        }

        /// <summary>
        /// Multi-dimensional values are stored in a flat array at the position that CalcFlatIndex
        /// derives from arrayDim and the value's indices. A missing value leaves the entry as it
        /// is.
        /// </summary>
        public static T[] AddArrayElement<T>(T[] array, KrlValue value, int[] arrayDim)
        {
            if (value.Value != null)
            {
                array[KrlTypeConversion.CalcFlatIndex(arrayDim, value.ArrayIndex)] = value.Value.Value.GetValue<T>(default);
            }

            return array;
        }

        /// <summary>
        /// Flat-array counterpart of the enum overload, storing -1 for a missing value.
        /// </summary>
        public static int[] AddArrayElement(int[] array, KrlValue value, int[] arrayDim, KrlTypeDefinition typeDefinition)
        {
            if (value.Value != null)
            {
                array[KrlTypeConversion.CalcFlatIndex(arrayDim, value.ArrayIndex)] =
                    EnumConversion.ConvertEnum(typeDefinition, value.Value.Value.ToString()).ToInt32();
            }
            else
            {
                array[KrlTypeConversion.CalcFlatIndex(arrayDim, value.ArrayIndex)] = -1;
            }

            return array;
        }

        /// <summary>
        /// Maps one to three dimensions to an array-type suffix, e.g. {5,2} gives "[,]". Any other
        /// count, including zero, gives an empty string.
        /// </summary>
        public static string ArraySuffix(int[] arrayDimensions)
        {
            return arrayDimensions.Length switch
            {
                1 => "[]",
                2 => "[,]",
                3 => "[,,]",
                _ => string.Empty
            };
        }

        /// <summary>
        /// Returns null when there are no contexts and for three or more dimensions. With no
        /// dimensions, the first context is the scalar value. With one or two dimensions, each
        /// unescaped literal is placed in a string array sized by the dimensions. Each context uses
        /// its regular string, or its character literal when there is none.
        /// </summary>
        public static Variant? CreateArrayInitialization(int[] arrayDimensions, KrlVariableParser.StringInitializationContext[] ctx)
        {
            Variant? ret = null;
            if (ctx.Length == 0)
            {
                return null;
            }
            switch (arrayDimensions.Length)
            {
                case 0:
                    ret = new Variant(KrlStringConverter.UnEscape(ctx[0].REGULAR_STRING()?.GetText() ?? ctx[0].CHARACTER_LITERAL().GetText()));
                    break;
                case 1:
                {
                    var array = new string[arrayDimensions[0]];
                    foreach (var singleStrCtx in ctx)
                    {
                        // The open suffix must yield one zero-based index per rank of the array,
                        // e.g. a two-dimension-open suffix holding 3 gives {2}, because SetValue
                        // requires a matching length.
                        var index = GetArrayIndex(singleStrCtx.arrayVariableOpenSuffix());
                        var item = KrlStringConverter.UnEscape(singleStrCtx.REGULAR_STRING()?.GetText() ??
                                                               singleStrCtx.CHARACTER_LITERAL().GetText());
                        array.SetValue(item, index);
                    }

                    ret = new Variant(array);
                    break;
                }
                case 2:
                {
                    var array = new string[arrayDimensions[0], arrayDimensions[1]];
                    foreach (var singleStrCtx in ctx)
                    {
                        var index = GetArrayIndex(singleStrCtx.arrayVariableOpenSuffix());
                        var item = KrlStringConverter.UnEscape(singleStrCtx.REGULAR_STRING()?.GetText() ??
                                                               singleStrCtx.CHARACTER_LITERAL().GetText());
                        array.SetValue(item, index);
                    }

                    // The two-dimensional array gets an explicit String TypeInfo of rank 2, while
                    // the one-dimensional array is passed without one.
                    ret = new Variant(array, new TypeInfo(BuiltInType.String, 2));
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads sizes as written, e.g. [5,2] gives {5,2}. Any other suffix, including null, gives
        /// an empty array, which ArraySuffix and CreateArrayInitialization treat as a scalar.
        /// </summary>
        public static int[] GetArrayDimensions(KrlVariableParser.ArrayVariableSuffixContext arrayVariableSuffixContext)
        {
            switch (arrayVariableSuffixContext)
            {
                case KrlVariableParser.OneDimensionContext oneDimension:
                    return new [] { int.Parse(oneDimension.INTLITERAL().GetText())};
                case KrlVariableParser.TwoDimensionContext twoDimension:
                    return new[] { int.Parse(twoDimension.INTLITERAL()[0].GetText()), int.Parse(twoDimension.INTLITERAL()[1].GetText()) };
                case KrlVariableParser.ThreeDimensionContext threeDimension:
                    return new[] { int.Parse(threeDimension.INTLITERAL()[0].GetText()), int.Parse(threeDimension.INTLITERAL()[1].GetText()), int.Parse(threeDimension.INTLITERAL()[2].GetText()) };
            }

            return Array.Empty<int>();
        }

        /// <summary>
        /// Subtracts one from each index, e.g. [1,3] gives {0,2}. int.Parse throws on text that is
        /// not a number.
        /// </summary>
        public static int[] GetArrayIndex(KrlVariableParser.ArrayVariableSuffixContext suffix)
        {
            switch (suffix)
            {
                case KrlVariableParser.OneDimensionContext oneDimension:
                    return new[] { int.Parse(oneDimension.INTLITERAL().GetText()) - 1 };
                case KrlVariableParser.TwoDimensionContext twoDimension:
                    return new[] { int.Parse(twoDimension.INTLITERAL()[0].GetText()) - 1, int.Parse(twoDimension.INTLITERAL()[1].GetText()) - 1 };
                case KrlVariableParser.ThreeDimensionContext threeDimension:
                    return new[] { int.Parse(threeDimension.INTLITERAL()[0].GetText()) - 1, int.Parse(threeDimension.INTLITERAL()[1].GetText()) - 1, int.Parse(threeDimension.INTLITERAL()[2].GetText()) - 1 };
            }

            return Array.Empty<int>();
        }

        /// <summary>
        /// An open suffix yields one index fewer than its dimension name: two-dimension-open gives
        /// one index and three-dimension-open gives two.
        /// </summary>
        public static int[] GetArrayIndex(KrlVariableParser.ArrayVariableOpenSuffixContext openSuffix)
        {
            switch (openSuffix)
            {
                case KrlVariableParser.TwoDimensionOpenContext twoDimension:
                    return new[] { int.Parse(twoDimension.INTLITERAL().GetText()) - 1 };
                case KrlVariableParser.ThreeDimensionOpenContext threeDimension:
                    return new[] { int.Parse(threeDimension.INTLITERAL()[0].GetText()) - 1, int.Parse(threeDimension.INTLITERAL()[1].GetText()) - 1 };
            }

            return Array.Empty<int>();
        }

        /// <summary>
        /// A null or unrecognised GenericDataType reaches the discard arm and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static BuiltInType GetBuildInType(KrlTypeDefinition krlTypeDefinition)
        {
            return krlTypeDefinition.GenericDataType switch
            {
                GenericEnumeratedDataType _ => BuiltInType.Enumeration,
                GenericSimpleDataType gen => gen.BuiltInType,
                GenericStructureDataType _ => BuiltInType.ExtensionObject,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
