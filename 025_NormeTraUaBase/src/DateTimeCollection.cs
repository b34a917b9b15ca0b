using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
namespace NormeTra.UaBase
{
    #region DateTimeCollection Class
    /// <summary>
    /// A collection of DateTime objects.
    /// </summary>
    [CollectionDataContract(
        Name = "ListOfDateTime",
        Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd",
        ItemName = "DateTime")]
    public class DateTimeCollection : List<DateTime>, ICloneable
    {
        #region Public Methods
        
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public DateTimeCollection() {}
        
        /// <summary>
        /// Initializes a collection from an array.
        /// </summary>
        public DateTimeCollection(IEnumerable<DateTime> values) : base(values) {}

        /// <summary>
        /// Initializes an empty collection with a minimum capacity.
        /// </summary>
        public DateTimeCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator DateTimeCollection(DateTime[] values)
        {
            // A null array converts to an empty collection instead of null.
            if (values != null)
            {
                return new DateTimeCollection(values);
            }

            return new DateTimeCollection();
        }
                
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator DateTime[](DateTimeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            // A null collection likewise yields a zero-length array.
            return new DateTime[0];
        }
        
        /// <summary>
        /// Makes a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // DateTime is a value type, so copying the list is enough for an independent copy.
            return new DateTimeCollection(this);
        }
        #endregion
    }
    #endregion
}
