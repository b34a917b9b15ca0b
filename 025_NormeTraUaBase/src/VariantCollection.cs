#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

#endregion

namespace NormeTra.UaBase
{
    #region VariantCollection Class

    /// <summary>
    /// A collection of Variants.
    /// </summary>
    /// <remarks>
    /// This object can be used to encode arrays with dimensions
    /// other than 1. In this case all Variants in the collection
    /// need to have the same data type.
    /// </remarks>
    [CollectionDataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd", Name = "ListOfVariant", ItemName = "Variant")]
    public class VariantCollection : List<Variant>, ICloneable
    {
        /// <summary>
        ///Initializes the collection with the default
        ///</summary>
        public VariantCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified list of values.
        /// </summary>
        public VariantCollection(IEnumerable<Variant> values)
            : base(values)
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public VariantCollection(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
        public static implicit operator VariantCollection(Variant[] values)
        {
            // A null array becomes an empty collection rather than null, so callers can always
            // enumerate the result.
            if (values != null)
            {
                // The constructor copies the elements, so later changes to the array do not reach
                // the collection.
                return new VariantCollection(values);
            }

            return new VariantCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        /// <param name="values">The values.</param>
        public static explicit operator Variant[](VariantCollection values)
        {
            // A null collection converts to an empty array, so the conversion never hands back
            // null.
            if (values != null)
            {
                return values.ToArray();
            }

            return new Variant[0];
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // The clone is pre-sized to the current count to avoid regrowth while it is filled.
            VariantCollection clone = new VariantCollection(Count);

            foreach (Variant value in this)
            {
                // Each Variant is cloned on its own, so changing an element of the clone leaves
                // the source unchanged.
                clone.Add((Variant)value.Clone());
            }

            return clone;
        }
    }
    #endregion
}
