namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    #region CallStackCollection Class
    /// <summary>
    /// A collection of CallStack objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfCallStack", Namespace = "http://landalia.com/UA/Robotics/", ItemName="CallStack")]
    public class CallStackCollection : List<CallStack>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public CallStackCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public CallStackCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public CallStackCollection(IEnumerable<CallStack> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator CallStackCollection(CallStack[] values)
        {
            // A null array maps to an empty collection, so this implicit conversion never hands
            // back null.
            if (values != null)
            {
                return new CallStackCollection(values);
            }
            
            return new CallStackCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator CallStack[](CallStackCollection values)
        {
            // Null stays null in this direction, unlike the implicit conversion from an array;
            // callers must handle a null result.
            if (values != null)
            {                
                // The returned array is a fresh copy of the item references, in list order.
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
            // The clone is sized to Count, so copying never triggers a resize; an empty stack
            // clones to an empty collection.
            CallStackCollection clone = new CallStackCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // Every CallStack is copied through TypeUtils.Clone and cast back, keeping the
                // entries in the same order as the source.
                clone.Add((CallStack)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
