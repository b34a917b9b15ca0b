using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace NormeTra.UaBase
{
    #region ByteString Class
    /// <summary>
    /// Stores an immutable sequence of bytes.
    /// </summary>
    public class ByteString
        : IList<byte>, IEnumerable<byte>, IEnumerable, IComparable, IFormattable, ICloneable
    {
        #region Static Members

        /// <summary>
        /// The Null value for the class.
        /// </summary>
        public static readonly ByteString Null = new ByteString();
        #endregion
        
        #region Private Members
        
        /// <summary>
        /// Never null after construction, because every constructor replaces a null source with a
        /// zero-length array.
        /// </summary>
        private byte[] m_values;
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal ByteString()
        {
            m_values = new byte[0];
        }
        
        /// <summary>
        /// Constructs an instance of a byte string.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        public ByteString(IEnumerable<byte> bytes)
        {
            if (bytes != null)
            {
                // Copying through a list takes a snapshot, so later changes to the source sequence
                // do not show up here.
                List<byte> values = new List<byte>(bytes);
                m_values = values.ToArray();
            }
            else
            {
                m_values = new byte[0];
            }
        }

        /// <summary>
        /// Constructs an instance of a byte string.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        public ByteString(ArraySegment<byte> bytes)
        {
            // A default ArraySegment has a null Array and a Count of 0. Checking Count first means
            // the array is never touched in that case.
            if (bytes.Count > 0)
            {
                m_values = new byte[bytes.Count];
                // Copies only the segment's window, from Offset up to Offset + Count, into a new
                // array.
                Buffer.BlockCopy(bytes.Array, bytes.Offset, m_values, 0, bytes.Count);
            }
            else
            {
                m_values = new byte[0];
            }
        }

        /// <summary>
        /// Constructs an instance of a byte string.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        public ByteString(byte[] bytes)
        {
            m_values = bytes;

            if (m_values == null)
            {
                m_values = new byte[0];
            }
        }
        #endregion
        
        #region IList<byte> Members
        /// <summary>
        /// Determines the index of a specific item in the IList.
        /// </summary>
        public int IndexOf(byte item)
        {
            for (int ii = 0; ii < m_values.Length; ii++)
            {
                if (m_values[ii] == item)
                {
                    return ii;
                }
            }

            return -1;
        }
        
        /// <summary>
        /// Not supported.
        /// </summary>
        public void Insert(int index, byte item)
        {
            // Mutating members throw because the contents are fixed after construction. IsReadOnly
            // reports true to match.
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not supported.
        /// </summary>
        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                return m_values[index];
            }

            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region ICollection<byte> Members
        /// <summary>
        /// Not supported.
        /// </summary>
        public void Add(byte item)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not supported.
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Determines whether the ICollection contains a specific value.
        /// </summary>
        public bool Contains(byte item)
        {
            return Enumerable.Contains(m_values, item);
        }
        
        /// <summary>
        /// Copies the ICollection to an array, starting at the specified array index.
        /// </summary>
        public void CopyTo(byte[] array, int arrayIndex)
        {
            m_values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the ICollection.
        /// </summary>
        public int Count
        {
            get { return m_values.Length; }
        }
        
        /// <summary>
        /// Gets a value indicating whether the ICollection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }
        
        /// <summary>
        /// Not supported.
        /// </summary>
        public bool Remove(byte item)
        {
            throw new NotSupportedException();
        }
        #endregion
        
        #region IEnumerable<byte> Members
        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        public IEnumerator<byte> GetEnumerator()
        {
            return ((IEnumerable<byte>)m_values).GetEnumerator();
        }
        #endregion
        
        #region IEnumerable Members
        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_values.GetEnumerator();
        }
        #endregion
        
        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the value.
        /// /// </summary>
        public object Clone()
        {
            // immutable - only need to return the same object.
            return this;
        }
        #endregion
        
        #region Object Overrides
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // check for null.
            if (obj == null)
            {
                return false;
            }
            
            // check for reference equality.
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // check for byte array.
            byte[] value = obj as byte[];

            // Equals accepts either a raw byte array or another ByteString and compares the
            // contents byte by byte.
            if (value == null)
            {
                // check for byte string.
                ByteString bytestring = obj as ByteString;

                if (bytestring == null || bytestring.m_values == null)
                {
                    return false;
                }

                value = bytestring.m_values;
            }

            // check for uninitialized value.

            if (m_values == null)
            {
                return false;
            }

            // dimension check.
            if (value.Length != m_values.Length)
            {
                return false;
            }

            // comparing each element.
            for (int ii = 0; ii < value.Length; ii++)
            {
                if (value[ii] != m_values[ii])
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(m_values);
        }

        /// <summary>
        /// Returns a hash code for a byte array.
        /// </summary>
        public static int GetHashCode(byte[] array)
        {
            // Null and empty arrays both hash to 0, in line with IsNull, which treats them alike.
            if (array == null || array.Length == 0)
            {
                return 0;
            }

            int hash = 17;

            for (int ii = 0, count = Math.Min(array.Length, 32); ii < count; ii++)
            {
                hash = hash * 23 + array[ii].GetHashCode();
            }

            return hash;
        }
        #endregion
        
        #region IComparable Members
        /// <summary>
        /// Compares this instance to a specified object.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // A null argument compares equal to an empty value and below any non-empty one.
                if (m_values.Length == 0)
                {
                    return 0;
                }
                return 1;
            }
            
            if (Object.ReferenceEquals(this, obj))
            {
                return 0;
            }

            byte[] value = obj as byte[];

            if (value == null)
            {
                ByteString bytestring = obj as ByteString;

                if (bytestring != null)
                {
                    value = bytestring.m_values;
                }
            }

            // This instance sorts after any object that is neither a byte array nor a ByteString.
            if (value == null)
            {
                return 1;
            }

            // dimension check.
            if (m_values.Length != value.Length)
            {
                // Length decides first, so a shorter value always sorts first whatever its
                // contents. For example, {FF} against {00, 00} returns 1 - 2 = -1.
                return m_values.Length - value.Length;
            }

            // comparing each element.
            for (int ii = 0; ii < m_values.Length; ii++)
            {
                if (m_values[ii] != value[ii])
                {
                    // The sign comes from the first differing byte. For example, 0x10 against 0x0A
                    // returns 6.
                    return m_values[ii] - value[ii];
                }
            }

            return 0;
        }
        #endregion
        
        #region IFormattable Members
        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }
        
        /// <summary>
        /// Converts the value to a human readable string.
        /// /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only the default format is supported, and any non-empty format string throws.
            if (!String.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }

            return Format();
        }

        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public string Format()
        {
            StringBuilder buffer = new StringBuilder();
            Format(buffer);
            return buffer.ToString();
        }

        /// <summary>
        /// Formats the value using the specified buffer.
        /// </summary>
        public void Format(StringBuilder buffer)
        {
            if (m_values != null)
            {
                for (int ii = 0; ii < m_values.Length; ii++)
                {
                    // Writes two uppercase hex digits per byte with no separator or prefix. For
                    // example, {0x0A, 0xFF} gives "0AFF", and an empty value gives an empty
                    // string.
                    buffer.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", m_values[ii]);
                }
            }
        }

        /// <summary>
        /// Parses the specified string.
        /// </summary>
        public static ByteString Parse(string buffer)
        {
            // check for null array.
            if (buffer == null)
            {
                // A null string yields null, while an empty string yields the shared Null
                // instance.
                return null;
            }

            // check for null bytestring.
            if (buffer.Length == 0)
            {
                return ByteString.Null;
            }

            // Upper-casing makes both the digits and the 0x prefix case-insensitive.
            string normalized = buffer.ToUpperInvariant();

            // check for hex 0x001234AA
            if (normalized.StartsWith("0X"))
            {
                normalized = normalized.Substring(2);
            }

            // Odd-length input rounds up by one byte, so 3 digits need 2 bytes.
            byte[] bytes = new byte[(normalized.Length/2)+(normalized.Length%2)];

            for (int ii = 0; ii < bytes.Length*2; ii += 2)
            {
                // Any character outside 0-9 and A-F, including whitespace or separators, throws
                // FormatException.
                int value = "0123456789ABCDEF".IndexOf(normalized[ii]);

                if (value == -1)
                {
                    throw new FormatException(buffer + " is not a valid ByteString");
                }

                byte datum = (byte)value;
                datum <<= 4;

                // With an odd number of digits the last one has no partner and fills only the high
                // nibble, so "ABC" parses to {0xAB, 0xC0}.
                if (ii < normalized.Length-1)
                {
                    value = "0123456789ABCDEF".IndexOf(normalized[ii+1]);

                    if (value == -1)
                    {
                        throw new FormatException(buffer + " is not a valid ByteString");
                    }

                    datum += (byte)value;
                }
                     
                bytes[ii/2] = datum;
            }
            
            return new ByteString(bytes);
        }
        #endregion
        
        #region Static Methods
        /// <summary>
        /// Determines whether the specified ByteString is a null string.
        /// </summary>
        public static bool IsNull(ByteString value)
        {
            // Empty counts as null here, so this check cannot tell a zero-length ByteString from a
            // null reference.
            if (value == null || value.m_values == null || value.m_values.Length == 0)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Determines whether the specified byte array is a null string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///     <c>true</c> if the specified value is a null string; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNull(byte[] value)
        {
            if (value == null || value.Length == 0)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Converts a ByteString to a byte[].
        /// </summary>
        public static implicit operator byte[](ByteString value)
        {
            // Unlike the collection conversions, a null ByteString converts to a null array.
            return (value == null)?null:value.m_values;
        }
        
        /// <summary>
        /// Converts a byte[] to a ByteString.
        /// </summary>
        public static explicit operator ByteString(byte[] value)
        {
            return new ByteString(value);
        }

        /// <summary>
        /// Returns true if the value1 is equal to value2.
        /// </summary>
        public static bool operator==(ByteString value1, byte[] value2)
        {
            // Only a null left operand takes this path. A non-null empty left operand compared
            // with a null array yields true through CompareTo.
            if (((object)value1) == null)
            {
                return (((object)value2) == null);
            }

            return value1.CompareTo(value2) == 0;
        }

        /// <summary>
        /// Returns true if the value1 is not equal to value2.
        /// </summary>
        public static bool operator!=(ByteString value1, byte[] value2)
        {
            return !(value1 == value2);
        }
        #endregion
    }
    #endregion
}
