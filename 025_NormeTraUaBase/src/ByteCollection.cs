using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
namespace NormeTra.UaBase
{
    #region ByteCollection Class
    /// <summary>
    /// A collection of Byte objects.
    /// </summary>
    [CollectionDataContract(
        Name = "ListOfByte",
        Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd",
        ItemName = "Byte")]
    public class ByteCollection : List<byte>, ICloneable
    {
        #region Public Methods
        
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public ByteCollection() {}
        
        /// <summary>
        /// Initializes a collection from an array.
        /// </summary>
        public ByteCollection(IEnumerable<byte> values) : base(values) {}

        /// <summary>
        /// Initializes an empty collection with a minimum capacity.
        /// </summary>
        public ByteCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ByteCollection(byte[] values)
        {
            // A null array converts to an empty collection, never to null, so callers can
            // enumerate the result without a check.
            if (values != null)
            {
                return new ByteCollection(values);
            }

            return new ByteCollection();
        }
                
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator byte[](ByteCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            // A null collection likewise becomes a zero-length array rather than null.
            return new byte[0];
        }
        
        /// <summary>
        /// Makes a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // Bytes are value types, so copying the list gives a fully independent copy.
            return new ByteCollection(this);
        }
        #endregion
    }
    #endregion
}
