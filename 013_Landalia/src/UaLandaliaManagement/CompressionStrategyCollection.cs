using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region CompressionStrategyCollection Class
    #if (!OPCUA_EXCLUDE_CompressionStrategy)
    /// <summary>
    /// A collection of CompressionStrategy objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfCompressionStrategy", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "CompressionStrategy")]
    public class CompressionStrategyCollection : List<CompressionStrategy>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public CompressionStrategyCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public CompressionStrategyCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public CompressionStrategyCollection(IEnumerable<CompressionStrategy> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator CompressionStrategyCollection(CompressionStrategy[] values)
        {
            if (values != null)
            {
                return new CompressionStrategyCollection(values);
            }

            return new CompressionStrategyCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator CompressionStrategy[](CompressionStrategyCollection values)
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
            CompressionStrategyCollection clone = new CompressionStrategyCollection(this.Count);
             
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((CompressionStrategy)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
