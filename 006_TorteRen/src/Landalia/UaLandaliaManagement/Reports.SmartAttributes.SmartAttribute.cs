using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;
namespace Landalia.UaLandaliaManagement
{
    #region SmartAttributeCollection Class

    /// <summary>
    /// A collection of SmartAttribute objects.
    /// </summary>
#if (!OPCUA_EXCLUDE_SmartAttributeCollection)
    [CollectionDataContract(Name = "ListOfSmartAttribute", Namespace = "http://landalia.com/UA/Management/", ItemName = "SmartAttribute")]
#endif
    public class SmartAttributeCollection : System.Collections.Generic.List<SmartAttribute>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public SmartAttributeCollection() { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public SmartAttributeCollection(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public SmartAttributeCollection(System.Collections.Generic.IEnumerable<SmartAttribute> collection) : base(collection) { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implements an implicit conversion of an array to a collection.
        /// </summary>
        public static implicit operator SmartAttributeCollection(SmartAttribute[] values)
        {
            if (values != null)
            {
                return new SmartAttributeCollection(values);
            }

            return new SmartAttributeCollection();
        }

        /// <summary>
        /// Implements an explicit conversion of a collection to an array.
        /// </summary>
        public static explicit operator SmartAttribute[](SmartAttributeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            SmartAttributeCollection clone = new SmartAttributeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((SmartAttribute)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
