using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region SmartAttributeFlagsCollection Class
    #if (!OPCUA_EXCLUDE_SmartAttributeFlags)
    /// <summary>
    /// A collection of SmartAttributeFlags objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfSmartAttributeFlags", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "SmartAttributeFlags")]
    public class SmartAttributeFlagsCollection : List<SmartAttributeFlags>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public SmartAttributeFlagsCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public SmartAttributeFlagsCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public SmartAttributeFlagsCollection(IEnumerable<SmartAttributeFlags> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator SmartAttributeFlagsCollection(SmartAttributeFlags[] values)
        {
            if (values != null)
            {
                return new SmartAttributeFlagsCollection(values);
            }

            return new SmartAttributeFlagsCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator SmartAttributeFlags[](SmartAttributeFlagsCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object MemberwiseClone()
        {
            SmartAttributeFlagsCollection clone = new SmartAttributeFlagsCollection(this.Count);
             
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((SmartAttributeFlags)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
