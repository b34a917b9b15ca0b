// Stand-in for the OPC UA SDK (NormeTra.UaBase): NumericRange, the index range text of the specification ("3", "1:4", "0:1,2:3") and its use on arrays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NormeTra.UaBase
{
    public struct NumericRange : IFormattable
    {
        private int m_begin;
        private int m_end;

        public static readonly NumericRange Empty = new NumericRange(-1, -1);

        public NumericRange(int begin) : this(begin, -1)
        {
        }

        public NumericRange(int begin, int end)
        {
            m_begin = begin;
            m_end = end;
            SubRanges = null;
        }

        public int Begin
        {
            get { return m_begin; }
        }

        /// -1 when the range is a single index.
        public int End
        {
            get { return m_end; }
        }

        /// One range per dimension for a multi-dimensional range, null otherwise.
        public NumericRange[] SubRanges { get; set; }

        public bool IsEmpty
        {
            get { return m_begin < 0 && SubRanges == null; }
        }

        public int Dimensions
        {
            get
            {
                if (SubRanges != null)
                {
                    return SubRanges.Length;
                }
                return IsEmpty ? 0 : 1;
            }
        }

        /// Number of elements the range selects.
        public int Count
        {
            get
            {
                if (SubRanges != null)
                {
                    int count = 1;
                    foreach (NumericRange range in SubRanges)
                    {
                        count *= range.Count;
                    }
                    return count;
                }
                if (m_begin < 0)
                {
                    return 0;
                }
                return m_end < 0 ? 1 : m_end - m_begin + 1;
            }
        }

        public static NumericRange Parse(string textToParse)
        {
            NumericRange range;
            StatusCode result = Validate(textToParse, out range);
            if (StatusCode.IsBad(result))
            {
                throw new StatusException(result, "Invalid index range: '{0}'.", textToParse);
            }
            return range;
        }

        public static StatusCode Validate(string textToParse, out NumericRange range)
        {
            range = Empty;
            if (string.IsNullOrEmpty(textToParse))
            {
                return StatusCodes.Good;
            }
            string[] parts = textToParse.Split(',');
            if (parts.Length == 1)
            {
                return ValidateOne(parts[0], out range);
            }
            NumericRange[] subRanges = new NumericRange[parts.Length];
            for (int ii = 0; ii < parts.Length; ii++)
            {
                StatusCode result = ValidateOne(parts[ii], out subRanges[ii]);
                if (StatusCode.IsBad(result))
                {
                    return result;
                }
            }
            range = new NumericRange(-1) { SubRanges = subRanges };
            return StatusCodes.Good;
        }

        private static StatusCode ValidateOne(string text, out NumericRange range)
        {
            range = Empty;
            int index = text.IndexOf(':');
            int begin;
            int end = -1;
            if (index < 0)
            {
                if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out begin))
                {
                    return StatusCodes.BadIndexRangeInvalid;
                }
            }
            else
            {
                // "a:b" requires a < b, and both are non-negative.
                if (!int.TryParse(text.Substring(0, index), NumberStyles.None, CultureInfo.InvariantCulture, out begin)
                    || !int.TryParse(text.Substring(index + 1), NumberStyles.None, CultureInfo.InvariantCulture, out end)
                    || end <= begin)
                {
                    return StatusCodes.BadIndexRangeInvalid;
                }
            }
            range = new NumericRange(begin, end);
            return StatusCodes.Good;
        }

        /// Replaces the value by the part of it that the range selects (arrays, matrices, strings, byte strings).
        public StatusCode ApplyRange(ref object value)
        {
            if (IsEmpty || value == null)
            {
                return StatusCodes.Good;
            }
            Matrix matrix = value as Matrix;
            if (matrix != null)
            {
                return ApplyToMatrix(ref value, matrix);
            }
            NumericRange first = SubRanges != null ? SubRanges[0] : this;
            object result;
            StatusCode status = first.ApplyOne(value, out result);
            if (StatusCode.IsBad(status))
            {
                return status;
            }
            if (SubRanges != null)
            {
                if (SubRanges.Length != 2)
                {
                    return StatusCodes.BadIndexRangeInvalid;
                }
                // The second range selects inside each string or byte string element.
                Array elements = result as Array;
                if (elements == null || elements is byte[])
                {
                    return StatusCodes.BadIndexRangeInvalid;
                }
                Array copy = Array.CreateInstance(elements.GetType().GetElementType(), elements.Length);
                for (int ii = 0; ii < elements.Length; ii++)
                {
                    object element;
                    status = SubRanges[1].ApplyOne(elements.GetValue(ii), out element);
                    if (StatusCode.IsBad(status))
                    {
                        return status;
                    }
                    copy.SetValue(element, ii);
                }
                result = copy;
            }
            value = result;
            return StatusCodes.Good;
        }

        private StatusCode ApplyOne(object value, out object result)
        {
            result = null;
            string text = value as string;
            if (text != null)
            {
                int length;
                if (!Clip(text.Length, out length))
                {
                    return StatusCodes.BadIndexRangeNoData;
                }
                result = text.Substring(m_begin, length);
                return StatusCodes.Good;
            }
            Array array = value as Array;
            if (array == null || array.Rank != 1)
            {
                return StatusCodes.BadIndexRangeInvalid;
            }
            int count;
            if (!Clip(array.Length, out count))
            {
                return StatusCodes.BadIndexRangeNoData;
            }
            Array copy = Array.CreateInstance(array.GetType().GetElementType(), count);
            Array.Copy(array, m_begin, copy, 0, count);
            result = copy;
            return StatusCodes.Good;
        }

        private bool Clip(int length, out int count)
        {
            count = 0;
            if (m_begin >= length)
            {
                return false;
            }
            int end = m_end < 0 ? m_begin : Math.Min(m_end, length - 1);
            count = end - m_begin + 1;
            return true;
        }

        private StatusCode ApplyToMatrix(ref object value, Matrix matrix)
        {
            NumericRange[] ranges = SubRanges ?? new NumericRange[] { this };
            if (ranges.Length != matrix.Dimensions.Length)
            {
                return StatusCodes.BadIndexRangeInvalid;
            }
            int[] begins = new int[ranges.Length];
            int[] counts = new int[ranges.Length];
            for (int ii = 0; ii < ranges.Length; ii++)
            {
                if (!ranges[ii].Clip(matrix.Dimensions[ii], out counts[ii]))
                {
                    return StatusCodes.BadIndexRangeNoData;
                }
                begins[ii] = ranges[ii].m_begin;
            }
            int total = 1;
            foreach (int count in counts)
            {
                total *= count;
            }
            Array elements = Array.CreateInstance(matrix.Elements.GetType().GetElementType(), total);
            int[] index = new int[counts.Length];
            for (int ii = 0; ii < total; ii++)
            {
                int rest = ii;
                int flat = 0;
                for (int jj = counts.Length - 1; jj >= 0; jj--)
                {
                    index[jj] = rest % counts[jj];
                    rest /= counts[jj];
                }
                for (int jj = 0; jj < counts.Length; jj++)
                {
                    flat = flat * matrix.Dimensions[jj] + begins[jj] + index[jj];
                }
                elements.SetValue(matrix.Elements.GetValue(flat), ii);
            }
            value = new Matrix(elements, matrix.TypeInfo.BuiltInType, counts);
            return StatusCodes.Good;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (SubRanges != null)
            {
                StringBuilder buffer = new StringBuilder();
                foreach (NumericRange range in SubRanges)
                {
                    if (buffer.Length > 0)
                    {
                        buffer.Append(',');
                    }
                    buffer.Append(range.ToString());
                }
                return buffer.ToString();
            }
            if (m_begin < 0)
            {
                return string.Empty;
            }
            if (m_end < 0)
            {
                return m_begin.ToString(CultureInfo.InvariantCulture);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", m_begin, m_end);
        }
    }
}
