using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;
using Landalia.UaLandaliaManagement;

namespace Landalia.UaLandaliaManagement
{
    #region ServiceResourceCollection Class

    /// <summary>
    /// A collection of ServiceResource objects.
    /// </summary>
#if (!OPCUA_EXCLUDE_ServiceResourceCollection)
    [CollectionDataContract(Name = "ListOfServiceResource", Namespace = "http://landalia.com/UA/Management/", ItemName = "ServiceResource")]
#endif
    public class ServiceResourceCollection : System.Collections.Generic.List<ServiceResource>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public ServiceResourceCollection() { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public ServiceResourceCollection(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public ServiceResourceCollection(System.Collections.Generic.IEnumerable<ServiceResource> collection) : base(collection) { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implements an implicit conversion of an array to a collection.
        /// </summary>
        public static implicit operator ServiceResourceCollection(ServiceResource[] values)
        {
            if (values != null)
            {
                return new ServiceResourceCollection(values);
            }

            return new ServiceResourceCollection();
        }

        /// <summary>
        /// Implements an explicit conversion of a collection to an array.
        /// </summary>
        public static explicit operator ServiceResource[](ServiceResourceCollection values)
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
            ServiceResourceCollection clone = new ServiceResourceCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((ServiceResource)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
