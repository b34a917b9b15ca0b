using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{   
    /// <summary>
    /// A list of Boolean values.
    /// </summary>
    [CollectionDataContract(Name = "ListOfBoolean", Namespace = Namespaces.OpcUaXsd, ItemName = "Boolean")]
    public class BooleanCollection : List<bool>, ICloneable
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public BooleanCollection() : base() {}
         
        /// <summary>
        /// Initializes the collection with the specified values.
        /// </summary>
        public BooleanCollection(IEnumerable<bool> values) : base(values) {}
           
        /// <summary>
        /// Initializes the collection with the specified initial capacity.
        /// </summary>
        public BooleanCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes a list from an array.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>A collection wrapper around the specified array.</returns>
        public static implicit operator BooleanCollection(bool[] values)
        {
            // A null array becomes an empty collection, so the conversion never yields null.
            if (values != null)
            {
                return new BooleanCollection(values);
            }

            return new BooleanCollection();
        }

        /// <summary>
        /// Converts a list to an array.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>An array containing the elements of the collection.</returns>
        public static explicit operator bool[](BooleanCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            // Converting null gives an empty array, matching the implicit conversion in the other
            // direction.
            return new bool[0];
        }

        /// <summary>
        /// Returns a deep copy of the collection.
        /// </summary>
        /// <returns>A deep copy of the collection.</returns>
        public object Clone()
        {
            // Clone copies the elements into a new list; bool is a value type, so this copy is
            // complete.
            return new BooleanCollection(this);
        }
    }
}
