using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
namespace NormeTra.UaBase
{
    #region DataValueCollection Class
    /// <summary>
    /// A collection of DataValue objects.
    /// </summary>
    [CollectionDataContract(
        Name = "ListOfDataValue",
        Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd",
        ItemName = "DataValue")]
    public class DataValueCollection : List<DataValue>, ICloneable
    {
        #region Public Methods
        
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public DataValueCollection() {}
        
        /// <summary>
        /// Initializes a collection from an array.
        /// </summary>
        public DataValueCollection(IEnumerable<DataValue> values) : base(values) {}

        /// <summary>
        /// Initializes an empty collection with a minimum capacity.
        /// </summary>
        public DataValueCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator DataValueCollection(DataValue[] values)
        {
            // A null array converts to an empty collection. The DataValue objects themselves are
            // shared, not copied.
            if (values != null)
            {
                return new DataValueCollection(values);
            }

            return new DataValueCollection();
        }
                
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator DataValue[](DataValueCollection values)
        {
            if (values != null)
            {
                // The array holds the same DataValue references as the collection.
                return values.ToArray();
            }

            return new DataValue[0];
        }
        
        /// <summary>
        /// Makes a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // Each element is copied through DataValue.Clone, so the clone's entries can be
            // modified without touching the original. Null entries keep their positions, so
            // indices line up.
            DataValueCollection clone = new DataValueCollection(this.Count);

            foreach (DataValue value in this)
            {
                if (value == null)
                {
                    clone.Add(null);
                    continue;
                }

                clone.Add((DataValue)value.Clone());
            }
            
            return clone;
        }
        #endregion
    }
    #endregion
}
