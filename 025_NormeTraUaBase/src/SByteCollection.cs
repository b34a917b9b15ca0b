#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

#endregion

namespace NormeTra.UaBase
{
    /// <summary>
    /// A collection of SByte objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfSByte", Namespace = Namespaces.OpcUaXsd, ItemName = "SByte")]
    public class SByteCollection : List<sbyte>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// An empty collection.
        /// </summary>
        public SByteCollection() {}
            
        /// <summary>
        /// An initialzed collection.
        /// </summary>
        /// <param name="values">The values to initialize the SByte with.</param>
        public SByteCollection(IEnumerable<sbyte> values) : base(values) { }
            
        /// <summary>
        /// An initial capacity.
        /// </summary>
        /// <param name="capacity">The initial capacity of the collection.</param>
        public SByteCollection(int capacity) : base(capacity) { }
        #endregion

        #region Public Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The SByte to convert</param>
        public static implicit operator SByteCollection(sbyte[] values)
        {
            // A null array converts to an empty collection, never to null. Otherwise the elements
            // are copied, so later changes to the array do not reach the collection.
            if (values != null) 
            {
                return new SByteCollection(values);
            }
            
            return new SByteCollection();
        }
        
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        /// <param name="values">The SByte to convert</param>
        public static explicit operator sbyte[](SByteCollection values)
        {
            // A null collection converts to an empty array, never to null.
            if (values != null) 
            {
                return values.ToArray();
            }
            
            return new sbyte[0];
        }
        #endregion
        
        #region ICloneable Members

        /// <summary>
        /// Makes a deep copy of the list.
        /// </summary>
        /// <returns>A new list with the same elements.</returns>
        public object Clone()
        {
            // The elements are plain values, so copying them makes the clone fully independent of
            // this list.
            return new SByteCollection(this);
        }
        #endregion
    }
}
