#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    /// <summary cref="ModulePointerInfoCollection">
    /// A collection of ModulePointerInfo objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfModulePointerInfo", Namespace = "http://landalia.com/UA/Robotics/", ItemName = "ModulePointerInfo")]
    public class ModulePointerInfoCollection : List<ModulePointerInfo>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public ModulePointerInfoCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity
        /// </summary>
        public ModulePointerInfoCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ModulePointerInfoCollection(IEnumerable<ModulePointerInfo> collection) : base(collection) {}
        #endregion

        #region Public Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ModulePointerInfoCollection(ModulePointerInfo[] values)
        {
            // A null array becomes an empty collection rather than null, so callers holding the
            // result can always enumerate it.
            if (values != null)
            {
                return new ModulePointerInfoCollection(values);
            }

            return new ModulePointerInfoCollection();
        }
        
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ModulePointerInfo[](ModulePointerInfoCollection values)
        {
            // Unlike the array-to-collection direction, null maps back to null here, so the two
            // conversions do not round-trip a null.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        
        #region ICloneable Methods     
        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
			// Capacity is preset to the source count so adding the cloned items never triggers a
			// reallocation.
			ModulePointerInfoCollection clone = new ModulePointerInfoCollection(this.Count);
			
            for (int ii = 0; ii < Count; ii++)
            {
                // Each element is cloned through TypeUtils, so the copy shares no element
                // instances with the source; a null element stays null in the copy.
                clone.Add((ModulePointerInfo)TypeUtils.Clone(base[ii]));
            }
            
            return clone;
        }
        #endregion
    }

    /// <summary cref="ProgInfoCollection">
    /// A collection of ProgInfo objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProgInfo", Namespace = "http://landalia.com/UA/Robotics/", ItemName = "ProgInfo")]
    public class ProgInfoCollection : List<ProgInfo>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public ProgInfoCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity
        /// </summary>
        public ProgInfoCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ProgInfoCollection(IEnumerable<ProgInfo> collection) : base(collection) {}
        #endregion

        #region Public Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProgInfoCollection(ProgInfo[] values)
        {
            // A null array becomes an empty collection rather than null, matching the other
            // generated collections in this file.
            if (values != null)
            {
                return new ProgInfoCollection(values);
            }

            return new ProgInfoCollection();
        }
        
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProgInfo[](ProgInfoCollection values)
        {
            // Null maps back to null here, so converting null to a collection and back yields an
            // empty array only if the collection step came first.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        
        #region ICloneable Methods     
        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
			// Capacity is preset to the source count so adding the cloned items never triggers a
			// reallocation.
			ProgInfoCollection clone = new ProgInfoCollection(this.Count);
			
            for (int ii = 0; ii < Count; ii++)
            {
                // Elements are cloned one by one through TypeUtils, so changing an item in the
                // copy leaves the source untouched.
                clone.Add((ProgInfo)TypeUtils.Clone(base[ii]));
            }
            
            return clone;
        }
        #endregion
    }

    /// <summary cref="ProIPCollection">
    /// A collection of ProIP objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProIP", Namespace = "http://landalia.com/UA/Robotics/", ItemName = "ProIP")]
    public class ProIPCollection : List<ProIP>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public ProIPCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity
        /// </summary>
        public ProIPCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public ProIPCollection(IEnumerable<ProIP> collection) : base(collection) {}
        #endregion

        #region Public Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProIPCollection(ProIP[] values)
        {
            // A null array becomes an empty collection rather than null, matching the other
            // generated collections in this file.
            if (values != null)
            {
                return new ProIPCollection(values);
            }

            return new ProIPCollection();
        }
        
        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProIP[](ProIPCollection values)
        {
            // Null maps back to null, so the array conversion is asymmetric with the implicit one
            // above.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        
        #region ICloneable Methods     
        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
			// Capacity is preset to the source count so adding the cloned items never triggers a
			// reallocation.
			ProIPCollection clone = new ProIPCollection(this.Count);
			
            for (int ii = 0; ii < Count; ii++)
            {
                // Elements are cloned one by one through TypeUtils, so the copy shares no element
                // instances with the source.
                clone.Add((ProIP)TypeUtils.Clone(base[ii]));
            }
            
            return clone;
        }
        #endregion
    }


    #region EncodeableTypes
    /// <summary>
    /// Registers the server types defined in the Model Design.
    /// </summary>
    public class EncodeableTypes
    {
        #region Public Functions
        /// <summary>
        /// Registers the encodeable types defined in the Model Design.
        /// </summary>
        public static void RegisterEncodeableTypes(MessageContext context)
        {
            // Every structured type exchanged with clients must be registered here before use; a
            // type left out cannot be decoded from or encoded into messages through this context.
            context.Factory.AddEncodeableType(typeof(ApproachingPointInfo));
            context.Factory.AddEncodeableType(typeof(CallStack));
            context.Factory.AddEncodeableType(typeof(Pos));
            context.Factory.AddEncodeableType(typeof(AxisPos));
            context.Factory.AddEncodeableType(typeof(E3Pos));
            context.Factory.AddEncodeableType(typeof(E6Pos));
            context.Factory.AddEncodeableType(typeof(KrlAxis));
            context.Factory.AddEncodeableType(typeof(E3Axis));
            context.Factory.AddEncodeableType(typeof(E6Axis));
            context.Factory.AddEncodeableType(typeof(LoadData));
            context.Factory.AddEncodeableType(typeof(ModuleCallerStackInfo));
            context.Factory.AddEncodeableType(typeof(ModulePointerInfo));
            context.Factory.AddEncodeableType(typeof(ProgInfo));
            context.Factory.AddEncodeableType(typeof(ProIP));
        }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
