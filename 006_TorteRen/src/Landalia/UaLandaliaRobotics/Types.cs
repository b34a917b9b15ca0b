using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region E6PosCollection Class
    /// <summary>
    /// The element name "E6Pos" and the list name "ListOfE6Pos" must match the names the controller
    /// uses in its XML. The namespace here has no "Types.xsd" suffix, unlike the structure types
    /// below, so the two are not interchangeable.
    /// </summary>
    [CollectionDataContract(Name = "ListOfE6Pos", Namespace="http://landalia.com/UA/Robotics/", ItemName="E6Pos")]
    public class E6PosCollection : List<E6Pos>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public E6PosCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public E6PosCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public E6PosCollection(IEnumerable<E6Pos> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator E6PosCollection(E6Pos[] values)
        {
            // A null array becomes an empty collection, never null. Callers can iterate the result
            // without a null check.
            if (values != null)
            {
                // The elements are shared with the array, not cloned. A change to an E6Pos object
                // is seen through both the array and the collection.
                return new E6PosCollection(values);
            }

            // Going from null to an empty collection cannot be reversed. Casting this result back
            // gives an empty array, not null.
            return new E6PosCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator E6Pos[](E6PosCollection values)
        {
            // This goes the opposite way from the implicit cast: a null collection stays null. A
            // round trip array -> collection -> array turns null into an empty array.
            if (values != null)
            {
                // ToArray copies only the references, so the array and the collection still share
                // the same element objects.
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            // The capacity is set to Count so that adding the copies never has to grow the list.
            E6PosCollection clone = new E6PosCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // Each element is copied through TypeUtils.Clone, so the clone shares no element
                // objects with the source. The cast requires the copy to keep the element type.
                clone.Add((E6Pos)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region KrlAxisCollection Class
    /// <summary>
    /// This list uses the same naming pattern and namespace as ListOfE6Pos. It holds base-type
    /// references, so it may contain E3Axis or E6Axis items.
    /// </summary>
    [CollectionDataContract(Name = "ListOfKrlAxis", Namespace="http://landalia.com/UA/Robotics/", ItemName="KrlAxis")]
    public class KrlAxisCollection : List<KrlAxis>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public KrlAxisCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public KrlAxisCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public KrlAxisCollection(IEnumerable<KrlAxis> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator KrlAxisCollection(KrlAxis[] values)
        {
            if (values != null)
            {
                return new KrlAxisCollection(values);
            }

            return new KrlAxisCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator KrlAxis[](KrlAxisCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            KrlAxisCollection clone = new KrlAxisCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // The elements may be derived types such as E3Axis. Cloning each one keeps its
                // runtime type, because the overridden Clone is the one that runs.
                clone.Add((KrlAxis)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region E3Axis Class
    /// <summary>
    /// This data contract namespace ends in "Types.xsd". Encode and Decode push the same string, so
    /// the XML and data-contract forms agree.
    /// </summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class E3Axis : KrlAxis, IEncodeable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E3Axis()
        {
            // Running Initialize sets E1..E3 to 0. A new object therefore encodes zeros rather
            // than leftover state.
            Initialize();
        }
        
        /// <summary>
        /// DataContractSerializer does not call constructors. This callback resets the fields
        /// before the members are read, so a member missing from the input (IsRequired=false) stays
        /// 0. The base and derived classes each have their own private Initialize, and each resets
        /// only its own fields.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_E1 = (double)0;
            m_E2 = (double)0;
            m_E3 = (double)0;
        }
        #endregion
        
        #region DataMembers
        /// <summary>
        /// The member var for E1.
        /// </summary>
        [DataMember(Name="E1", IsRequired=false, Order=1)]
        public double E1
        {
            get { return m_E1;  }
            set { m_E1 = value;  }
        }
        
        /// <summary>
        /// The member var for E2.
        /// </summary>
        [DataMember(Name="E2", IsRequired=false, Order=2)]
        public double E2
        {
            get { return m_E2;  }
            set { m_E2 = value;  }
        }
        
        /// <summary>
        /// The member var for E3.
        /// </summary>
        [DataMember(Name="E3", IsRequired=false, Order=3)]
        public double E3
        {
            get { return m_E3;  }
            set { m_E3 = value;  }
        }
        #endregion
        #region Public Properties
        /// <remarks />
        public override ExpandedNodeId TypeId
        {
            // These three ids let a decoder find this concrete type. Each derived type must
            // override them, or it would be sent with its base class's ids.
            get { return DataTypeIds.E3Axis; }
        }
        
        /// <remarks />
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.E3Axis_Encoding_DefaultBinary; }
        }

        /// <remarks />
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.E3Axis_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        /// <remarks />
        public override void Encode(IEncoder encoder)
        {
            // Base fields are written first, then E1..E3. Decode must read in exactly the same
            // order, because the binary encoding is positional and does not use the field names.
            base.Encode(encoder);

            // The namespace is pushed only around this class's fields, so it does not affect the
            // base class's fields or a derived class's fields. Every push needs a matching pop,
            // even if more fields are added.
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("E1", E1);
            encoder.WriteDouble("E2", E2);
            encoder.WriteDouble("E3", E3);

            encoder.PopNamespace();
        }

        /// <remarks />
        public override void Decode(IDecoder decoder)
        {
            // The base fields are read first, mirroring Encode. Changing the order on only one
            // side would put values into the wrong fields.
            base.Decode(decoder);

            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            E1 = decoder.ReadDouble("E1");
            E2 = decoder.ReadDouble("E2");
            E3 = decoder.ReadDouble("E3");

            decoder.PopNamespace();
        }

        /// <remarks />
        public override bool IsEqual(IEncodeable encodeable)
        {
            // If both references are the same object, the result is true without comparing any
            // fields.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            // The "as" cast also accepts subclasses. An E6Axis passed here is compared only on the
            // base fields and E1..E3, so a.IsEqual(b) and b.IsEqual(a) can give different results
            // across types.
            E3Axis value = encodeable as E3Axis;

            // Null or an unrelated type is never equal.
            if (value == null)
            {
                return false;
            }

            // The base fields are checked first, and the method returns at the first field that
            // differs.
            if (!base.IsEqual(encodeable)) return false;
            if (!TypeUtils.IsEqual(m_E1, value.m_E1)) return false;
            if (!TypeUtils.IsEqual(m_E2, value.m_E2)) return false;
            if (!TypeUtils.IsEqual(m_E3, value.m_E3)) return false;

            return true;
        }
        
        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public override Object Clone()
        {
            // The cast relies on base.Clone returning an object of the runtime type. Each level
            // then copies only its own fields into that object.
            E3Axis clone = (E3Axis)base.Clone();

            // A double is a value type, so this is just a copy. It is written through
            // TypeUtils.Clone so that it follows the same pattern as reference fields.
            clone.m_E1 = (double)TypeUtils.Clone(this.m_E1);
            clone.m_E2 = (double)TypeUtils.Clone(this.m_E2);
            clone.m_E3 = (double)TypeUtils.Clone(this.m_E3);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_E1;
        private double m_E2;
        private double m_E3;
        #endregion
    }
    #endregion

    #region E3AxisCollection Class
    [CollectionDataContract(Name = "ListOfE3Axis", Namespace="http://landalia.com/UA/Robotics/", ItemName="E3Axis")]
    public class E3AxisCollection : List<E3Axis>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public E3AxisCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public E3AxisCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public E3AxisCollection(IEnumerable<E3Axis> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator E3AxisCollection(E3Axis[] values)
        {
            if (values != null)
            {
                return new E3AxisCollection(values);
            }

            return new E3AxisCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator E3Axis[](E3AxisCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            E3AxisCollection clone = new E3AxisCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((E3Axis)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region E6Axis Class
    /// <summary>
    /// E6Axis extends E3Axis. Its encoded form is the KrlAxis fields, then E1..E3, then E4..E6.
    /// </summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class E6Axis : E3Axis, IEncodeable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E6Axis()
        {
            Initialize();
        }
        
        /// <summary>
        /// The base class's OnDeserializing callback also runs and resets E1..E3. This one resets
        /// only E4..E6.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_E4 = (double)0;
            m_E5 = (double)0;
            m_E6 = (double)0;
        }
        #endregion
        
        #region DataMembers
        /// <summary>
        /// The member var for E4.
        /// </summary>
        [DataMember(Name="E4", IsRequired=false, Order=1)]
        public double E4
        {
            get { return m_E4;  }
            set { m_E4 = value;  }
        }
        
        /// <summary>
        /// The member var for E5.
        /// </summary>
        [DataMember(Name="E5", IsRequired=false, Order=2)]
        public double E5
        {
            get { return m_E5;  }
            set { m_E5 = value;  }
        }
        
        /// <summary>
        /// The member var for E6.
        /// </summary>
        [DataMember(Name="E6", IsRequired=false, Order=3)]
        public double E6
        {
            get { return m_E6;  }
            set { m_E6 = value;  }
        }
        #endregion
        #region Public Properties
        /// <remarks />
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.E6Axis; }
        }
        
        /// <remarks />
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.E6Axis_Encoding_DefaultBinary; }
        }

        /// <remarks />
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.E6Axis_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        /// <remarks />
        public override void Encode(IEncoder encoder)
        {
            // base.Encode writes everything from the base class up through E3 before E4..E6 are
            // written. Decode must follow the same order.
            base.Encode(encoder);

            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("E4", E4);
            encoder.WriteDouble("E5", E5);
            encoder.WriteDouble("E6", E6);

            encoder.PopNamespace();
        }

        /// <remarks />
        public override void Decode(IDecoder decoder)
        {
            // Decoding must read the base class first, mirroring Encode, so that E4..E6 are read
            // from the right position in the stream.
            base.Decode(decoder);

            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            E4 = decoder.ReadDouble("E4");
            E5 = decoder.ReadDouble("E5");
            E6 = decoder.ReadDouble("E6");

            decoder.PopNamespace();
        }

        /// <remarks />
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            // A plain E3Axis is rejected here, even if its E1..E3 match.
            E6Axis value = encodeable as E6Axis;

            if (value == null)
            {
                return false;
            }

            // The base comparison checks E1..E3 and the KrlAxis fields. Only E4..E6 are compared
            // after it.
            if (!base.IsEqual(encodeable)) return false;
            if (!TypeUtils.IsEqual(m_E4, value.m_E4)) return false;
            if (!TypeUtils.IsEqual(m_E5, value.m_E5)) return false;
            if (!TypeUtils.IsEqual(m_E6, value.m_E6)) return false;

            return true;
        }
        
        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public override Object Clone()
        {
            // The E3Axis.Clone call has already copied E1..E3 into the new object. Only E4..E6 are
            // left to copy here.
            E6Axis clone = (E6Axis)base.Clone();

            clone.m_E4 = (double)TypeUtils.Clone(this.m_E4);
            clone.m_E5 = (double)TypeUtils.Clone(this.m_E5);
            clone.m_E6 = (double)TypeUtils.Clone(this.m_E6);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_E4;
        private double m_E5;
        private double m_E6;
        #endregion
    }
    #endregion

    #region E6AxisCollection Class
    [CollectionDataContract(Name = "ListOfE6Axis", Namespace="http://landalia.com/UA/Robotics/", ItemName="E6Axis")]
    public class E6AxisCollection : List<E6Axis>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public E6AxisCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public E6AxisCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public E6AxisCollection(IEnumerable<E6Axis> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator E6AxisCollection(E6Axis[] values)
        {
            if (values != null)
            {
                return new E6AxisCollection(values);
            }

            return new E6AxisCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator E6Axis[](E6AxisCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            E6AxisCollection clone = new E6AxisCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((E6Axis)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region LoadDataCollection Class
    /// <summary>
    /// This list follows the same rules as the other lists: a null array becomes an empty
    /// collection, a null collection casts to a null array, and Clone copies each element.
    /// </summary>
    [CollectionDataContract(Name = "ListOfLoadData", Namespace="http://landalia.com/UA/Robotics/", ItemName="LoadData")]
    public class LoadDataCollection : List<LoadData>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public LoadDataCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public LoadDataCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public LoadDataCollection(IEnumerable<LoadData> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator LoadDataCollection(LoadData[] values)
        {
            if (values != null)
            {
                return new LoadDataCollection(values);
            }

            return new LoadDataCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator LoadData[](LoadDataCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            LoadDataCollection clone = new LoadDataCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((LoadData)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region ModuleCallerStackInfoCollection Class
    /// <summary>
    /// The collection keeps the order of the ModuleCallerStackInfo entries, and Clone preserves
    /// that order.
    /// </summary>
    [CollectionDataContract(Name = "ListOfModuleCallerStackInfo", Namespace="http://landalia.com/UA/Robotics/", ItemName="ModuleCallerStackInfo")]
    public class ModuleCallerStackInfoCollection : List<ModuleCallerStackInfo>, ICloneable
    {
        #region Consrtructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public ModuleCallerStackInfoCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public ModuleCallerStackInfoCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        /// <param name="collection">Another collection</param>
        public ModuleCallerStackInfoCollection(IEnumerable<ModuleCallerStackInfo> collection) : base(collection) {}
        #endregion

        #region Old OPC UA Type conversions

        #region Implicit Operators
        /// <summary>
        /// Implicit cast operator for type safety of built-ins
        /// </summary>
        public static implicit operator ModuleCallerStackInfoCollection(ModuleCallerStackInfo[] values)
        {
            if (values != null)
            {
                return new ModuleCallerStackInfoCollection(values);
            }

            return new ModuleCallerStackInfoCollection();
        }

        /// <summary>
        /// Explicit cast operator for type safety
        /// </summary>
        public static explicit operator ModuleCallerStackInfo[](ModuleCallerStackInfoCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion
        #endregion Old OPC UA Type conversions

        #region Clone Method
        /// <summary>
        /// Clones the collection by performing a deep copy.
        /// </summary>
        public object Clone()
        {
            ModuleCallerStackInfoCollection clone = new ModuleCallerStackInfoCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // The copies are added in index order, so the cloned stack has the same entry
                // order as the source.
                clone.Add((ModuleCallerStackInfo)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

}
