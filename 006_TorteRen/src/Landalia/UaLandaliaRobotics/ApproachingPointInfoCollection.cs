namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    #region ApproachingPointInfoCollection Class
    /// <summary>
    /// A collection of ApproachingPointInfo objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfApproachingPointInfo", Namespace = "http://landalia.com/UA/Robotics/", ItemName="ApproachingPointInfo")]
    public class ApproachingPointInfoCollection : List<ApproachingPointInfo>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public ApproachingPointInfoCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ApproachingPointInfoCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ApproachingPointInfoCollection(IEnumerable<ApproachingPointInfo> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ApproachingPointInfoCollection(ApproachingPointInfo[] values)
        {
            // Converting a null array gives an empty collection, not null, so the result of this
            // implicit conversion can be enumerated directly.
            if (values != null)
            {
                return new ApproachingPointInfoCollection(values);
            }
            
            return new ApproachingPointInfoCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ApproachingPointInfo[](ApproachingPointInfoCollection values)
        {
            // A null collection yields a null array here, whereas the implicit conversion maps a
            // null array to an empty collection; callers must check for null.
            if (values != null)
            {                
                // ToArray returns a new array holding the same item references.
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
            // The capacity equals the source Count, so adding the copies never grows the list.
            ApproachingPointInfoCollection clone = new ApproachingPointInfoCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // Each item is copied with TypeUtils.Clone, so the clone does not share an item
                // with this collection unless TypeUtils.Clone returns the same reference. Its
                // result is cast back to ApproachingPointInfo.
                clone.Add((ApproachingPointInfo)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
