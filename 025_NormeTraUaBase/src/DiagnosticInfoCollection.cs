using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
namespace NormeTra.UaBase
{
    #region DiagnosticInfoCollection Class
    /// <summary>
    /// A collection of DiagnosticInfo objects.
    /// </summary>
    [CollectionDataContract(
        Name = "ListOfDiagnosticInfo",
        Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd",
        ItemName = "DiagnosticInfo")]
    public class DiagnosticInfoCollection : List<DiagnosticInfo>, ICloneable
    {
        #region Public Methods
        
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public DiagnosticInfoCollection() {}
        
        /// <summary>
        /// Initializes a collection from an array.
        /// </summary>
        public DiagnosticInfoCollection(IEnumerable<DiagnosticInfo> values) : base(values) {}

        /// <summary>
        /// Initializes an empty collection with a minimum capacity.
        /// </summary>
        public DiagnosticInfoCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator DiagnosticInfoCollection(DiagnosticInfo[] values)
        {
            if (values != null)
            {
                // A null array converts to an empty collection. The DiagnosticInfo objects are
                // shared, not copied.
                return new DiagnosticInfoCollection(values);
            }

            return new DiagnosticInfoCollection();
        }
                
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator DiagnosticInfo[](DiagnosticInfoCollection values)
        {
            if (values != null)
            {
                // The array holds the same DiagnosticInfo references as the collection.
                return values.ToArray();
            }

            return new DiagnosticInfo[0];
        }
        
        /// <summary>
        /// Makes a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            // Each element is copied through DiagnosticInfo.Clone, so the clone's entries can be
            // changed without touching the original. Null entries keep their positions, so indices
            // still line up.
            DiagnosticInfoCollection clone = new DiagnosticInfoCollection(this.Count);

            foreach (DiagnosticInfo value in this)
            {
                if (value == null)
                {
                    clone.Add(null);
                    continue;
                }

                clone.Add((DiagnosticInfo)value.Clone());
            }
            
            return clone;
        }
        #endregion
    }
    #endregion
}
