using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region CounterValueDataTypeCollection Class

    /// <summary>
    /// A collection of CounterValueDataType objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfCounterValueDataType", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "CounterValueDataType")]
    public class CounterValueDataTypeCollection : List<CounterValueDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public CounterValueDataTypeCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public CounterValueDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public CounterValueDataTypeCollection(IEnumerable<CounterValueDataType> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator CounterValueDataTypeCollection(CounterValueDataType[] values)
        {
            if (values != null)
            {
                return new CounterValueDataTypeCollection(values);
            }

            return new CounterValueDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator CounterValueDataType[](CounterValueDataTypeCollection values)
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
            CounterValueDataTypeCollection clone = new CounterValueDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((CounterValueDataType)Utils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
}
