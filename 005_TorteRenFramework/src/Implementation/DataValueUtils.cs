/*
 * Two helpers rewrite a DataValue in place: one converts its value to a requested data encoding,
 * the other trims it to a parsed index range. Both rewrap the result with the old variant's type
 * info, and on a bad status they store that status on the DataValue and leave the value unchanged.
 */
using System;
using NormeTra.UaBase;

namespace TorteRen.Framework.Implementation
{
    public static class DataValueUtils
    {
        /// <summary>
        /// Applies the data encoding from a DataValue.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="dataEncoding">The data encoding.</param>
        public static void ApplyDataEncoding(DataValue input, QualifiedName dataEncoding)
        {
            object value = input.Value;
            // The value is passed by ref so the call can replace it.
            StatusCode result = EncodeableObject.ApplyDataEncoding(MessageContext.GlobalContext, dataEncoding, ref value);

            if (StatusCode.IsBad(result))
            {
                input.StatusCode = result;
                return;
            }

            input.WrappedValue = new Variant(value, input.WrappedValue.TypeInfo);
        }

        public static void ApplyIndexRange(DataValue input, string indexRange)
        {
            // A null or empty range leaves the DataValue untouched.
            if (string.IsNullOrEmpty(indexRange))
                return;

            try
            {
                NumericRange range = NumericRange.Parse(indexRange);

                object value = input.Value;

                StatusCode result = range.ApplyRange(ref value);

                if (!StatusCode.IsBad(result))
                {
                    input.WrappedValue = new Variant(value, input.WrappedValue.TypeInfo);
                }
                else
                {
                    input.StatusCode = result;
                }
            }
            catch (Exception e)
            {
                // A parse failure or any other exception becomes the DataValue's status, and the
                // value stays as it was.
                input.StatusCode = new StatusCode(e);
            }
        }
    }
}
