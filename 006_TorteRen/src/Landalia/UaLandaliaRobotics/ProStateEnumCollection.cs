namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    #region ProStateEnumCollection Class

    /// <summary>
    /// A collection of ProStateEnum objects.
    /// </summary>
    [CollectionDataContract]
    public class ProStateEnumCollection : List<ProStateEnum>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public ProStateEnumCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ProStateEnumCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ProStateEnumCollection(IEnumerable<ProStateEnum> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProStateEnumCollection(ProStateEnum[] values)
        {
            // A null array becomes an empty collection rather than null, so code relying on the
            // implicit conversion always receives a usable list.
            if (values != null)
            {
                return new ProStateEnumCollection(values);
            }
            
            return new ProStateEnumCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProStateEnum[](ProStateEnumCollection values)
        {
            // A null collection converts to a null array, unlike the opposite conversion, which
            // turns null into an empty collection.
            if (values != null)
            {                
                // The array is a new copy of the items; later changes to this collection do not
                // show up in it.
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
            // Sizing the clone to Count up front avoids any reallocation while copying; an empty
            // source yields an empty clone.
            ProStateEnumCollection clone = new ProStateEnumCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // TypeUtils.Clone returns an object, so each result is cast back to ProStateEnum
                // before it is added; the order matches the source.
                clone.Add((ProStateEnum)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
