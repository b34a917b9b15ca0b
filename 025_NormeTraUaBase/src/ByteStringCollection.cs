using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
namespace NormeTra.UaBase
{
    #region ByteStringCollection Class
    /// <summary>
    /// A collection of ByteString objects.
    /// </summary>
    [CollectionDataContract(
        Name = "ListOfByteString",
        Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd",
        ItemName = "ByteString")]
    public class ByteStringCollection : List<byte[]>, ICloneable
    {
        #region Public Methods
        
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public ByteStringCollection() {}
        
        /// <summary>
        /// Initializes a collection from an array.
        /// </summary>
        public ByteStringCollection(IEnumerable<byte[]> values) : base(values) {}

        /// <summary>
        /// Initializes an empty collection with a minimum capacity.
        /// </summary>
        public ByteStringCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ByteStringCollection(byte[][] values)
        {
            if (values != null)
            {
                // The inner arrays are referenced, not copied. Use Clone for independent contents.
                return new ByteStringCollection(values);
            }

            // A null array converts to an empty collection rather than null.
            return new ByteStringCollection();
        }
                
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator byte[][](ByteStringCollection values)
        {
            if (values != null)
            {
                // The returned array shares the same inner byte arrays as the collection.
                return values.ToArray();
            }

            return new byte[0][];
        }
        
        /// <summary>
        /// Makes a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // Unlike the constructors, cloning copies every inner array, so edits to the clone's
            // bytes never reach the original. Null entries stay null.
            ByteStringCollection clone = new ByteStringCollection(this.Count);

            foreach (byte[] value in this)
            {
                if (value == null)
                {
                    clone.Add(null);
                    continue;
                }

                byte[] newValue = new byte[value.Length];
                value.CopyTo(newValue, 0);
                clone.Add(newValue);
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
