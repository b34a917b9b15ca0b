namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    #region ProModeEnumCollection Class

    /// <summary>
    /// A collection of ProModeEnum objects.
    /// </summary>
    [CollectionDataContract]
    public class ProModeEnumCollection : List<ProModeEnum>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public ProModeEnumCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ProModeEnumCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ProModeEnumCollection(IEnumerable<ProModeEnum> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProModeEnumCollection(ProModeEnum[] values)
        {
            // A null array becomes an empty collection, never null, so callers of this implicit
            // conversion can iterate the result without a null check.
            if (values != null)
            {
                return new ProModeEnumCollection(values);
            }
            
            return new ProModeEnumCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProModeEnum[](ProModeEnumCollection values)
        {
            // This direction keeps null as null; it is not the mirror of the implicit conversion,
            // which turns a null array into an empty collection.
            if (values != null)
            {                
                // ToArray copies the items into a new array, so resizing that array does not
                // change this collection.
                return values.ToArray();
            }
            
            return null;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // The capacity is preset to Count, so the adds below never grow the backing list; an
            // empty source gives an empty clone.
            ProModeEnumCollection clone = new ProModeEnumCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // Each element is copied through TypeUtils.Clone, and the object it returns is
                // cast back to ProModeEnum; the clone keeps the source order.
                clone.Add((ProModeEnum)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
