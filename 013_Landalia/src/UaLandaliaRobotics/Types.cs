using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Opc.Ua;

namespace Landalia.UaLandaliaRobotics
{
    #region E3AxisCollection Class

    /// <summary>
    /// A collection of E3Axis objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfE3Axis", Namespace = Namespaces.RoboticsXsd, ItemName = "E3Axis")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class E3AxisCollection : List<Landalia.UaLandaliaRobotics.E3Axis>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public E3AxisCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public E3AxisCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public E3AxisCollection(IEnumerable<Landalia.UaLandaliaRobotics.E3Axis> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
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
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator E3Axis[](E3AxisCollection values)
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
		public new object MemberwiseClone()
		{
            E3AxisCollection clone = new E3AxisCollection(this.Count);
            
			foreach (Landalia.UaLandaliaRobotics.E3Axis element in this)
			{
				clone.Add((Landalia.UaLandaliaRobotics.E3Axis)Utils.Clone(element));
			}

			return clone;		
		}
    }
    #endregion

    #region E6Axis Class
    #if (!OPCUA_EXCLUDE_E6Axis)
    /// <summary>
    /// Stores an instance of the E6Axis DataType.
    /// </summary>
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class E6Axis : Landalia.UaLandaliaRobotics.E3Axis
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E6Axis()
        {
            Initialize();
        }

        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_e4 = 0;
            m_e5 = 0;
            m_e6 = 0;
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Gets or sets the E4 value for the E6Axis.
        /// </summary>
        [DataMember(Name = "E4", IsRequired = false, Order = 1)]
        public double E4
        {
            get { return m_e4;  }
            set { m_e4 = value; }
        }

        /// <summary>
        /// Gets or sets the E5 value for the E6Axis.
        /// </summary>
        [DataMember(Name = "E5", IsRequired = false, Order = 2)]
        public double E5
        {
            get { return m_e5;  }
            set { m_e5 = value; }
        }

        /// <summary>
        /// Gets or sets the E6 value for the E6Axis.
        /// </summary>
        [DataMember(Name = "E6", IsRequired = false, Order = 3)]
        public double E6
        {
            get { return m_e6;  }
            set { m_e6 = value; }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// Gets the ExpandedNodeId of the DataType encoding used when the type inherits from DataTypeDefinition.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.E6Axis; }
        }

        /// <summary>
        /// Gets the BinaryEncodingId for the type.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.E6Axis_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the XmlEncodingId for the type.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.E6Axis_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes this object using an IEncoder.
        /// </summary>
        public override void Encode(Opc.Ua.IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);

            encoder.WriteDouble("E4", E4);
            encoder.WriteDouble("E5", E5);
            encoder.WriteDouble("E6", E6);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using an IDecoder.
        /// </summary>
        public override void Decode(Opc.Ua.IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace(Namespaces.RoboticsXsd);

            E4 = decoder.ReadDouble("E4");
            E5 = decoder.ReadDouble("E5");
            E6 = decoder.ReadDouble("E6");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            E6Axis value = encodeable as E6Axis;

            if (value == null)
            {
                return false;
            }
            
            if (!base.IsEqual(encodeable)) return false;
            if (!Utils.IsEqual(m_e4, value.m_e4)) return false;
            if (!Utils.IsEqual(m_e5, value.m_e5)) return false;
            if (!Utils.IsEqual(m_e6, value.m_e6)) return false;

            return true;
        }
        #endregion
        
        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            E6Axis clone = (E6Axis)base.MemberwiseClone();
            
			clone.m_e4 = (double)Opc.Ua.Utils.Clone(this.m_e4);
            
			clone.m_e5 = (double)Opc.Ua.Utils.Clone(this.m_e5);
            
			clone.m_e6 = (double)Opc.Ua.Utils.Clone(this.m_e6);
            
            return clone;
        }
        #endregion
        
        #region Private Fields
        private double m_e4;
        private double m_e5;
        private double m_e6;
        #endregion
    }
    #endif
    #endregion

    #region E6AxisCollection Class
    #if (!OPCUA_EXCLUDE_E6AxisCollection)
    /// <summary>
    /// A collection of E6Axis objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfE6Axis", Namespace = Namespaces.RoboticsXsd, ItemName = "E6Axis")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class E6AxisCollection : List<Landalia.UaLandaliaRobotics.E6Axis>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public E6AxisCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public E6AxisCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public E6AxisCollection(IEnumerable<Landalia.UaLandaliaRobotics.E6Axis> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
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
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator E6Axis[](E6AxisCollection values)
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
		public new object MemberwiseClone()
		{
            E6AxisCollection clone = new E6AxisCollection(this.Count);
            
			foreach (Landalia.UaLandaliaRobotics.E6Axis element in this)
			{
				clone.Add((Landalia.UaLandaliaRobotics.E6Axis)Utils.Clone(element));
			}

			return clone;		
		}
    }
    #endif
    #endregion

    #region AxisPos Class
    #if (!OPCUA_EXCLUDE_AxisPos)
    /// <summary>
    /// Stores an instance of the AxisPos DataType.
    /// </summary>
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class AxisPos : Landalia.UaLandaliaRobotics.Pos
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public AxisPos()
        {
            Initialize();
        }

        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_axis = new DoubleCollection();
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Gets or sets the Axis value for the AxisPos.
        /// </summary>
        [DataMember(Name = "Axis", IsRequired = false, Order = 1)]
        public DoubleCollection Axis
        {
            get { return m_axis;  }
            set 
            { 
                m_axis = value;

                if (value == null)
                {
                    m_axis = new DoubleCollection();
                }
            }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// Gets the ExpandedNodeId of the DataType encoding used when the type inherits from DataTypeDefinition.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.AxisPos; }
        }

        /// <summary>
        /// Gets the BinaryEncodingId for the type.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.AxisPos_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the XmlEncodingId for the type.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.AxisPos_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes this object using an IEncoder.
        /// </summary>
        public override void Encode(Opc.Ua.IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);

            encoder.WriteDoubleArray("Axis", Axis);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using an IDecoder.
        /// </summary>
        public override void Decode(Opc.Ua.IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace(Namespaces.RoboticsXsd);

            Axis = decoder.ReadDoubleArray("Axis");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            AxisPos value = encodeable as AxisPos;

            if (value == null)
            {
                return false;
            }
            
            if (!base.IsEqual(encodeable)) return false;
            if (!Utils.IsEqual(m_axis, value.m_axis)) return false;

            return true;
        }
        #endregion
        
        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            AxisPos clone = (AxisPos)base.MemberwiseClone();
            
			clone.m_axis = (DoubleCollection)Opc.Ua.Utils.Clone(this.m_axis);
            
            return clone;
        }
        #endregion
        
        #region Private Fields
        private DoubleCollection m_axis;
        #endregion
    }
    #endif
    #endregion

    #region AxisPosCollection Class
    #if (!OPCUA_EXCLUDE_AxisPosCollection)
    /// <summary>
    /// A collection of AxisPos objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfAxisPos", Namespace = Namespaces.RoboticsXsd, ItemName = "AxisPos")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class AxisPosCollection : List<Landalia.UaLandaliaRobotics.AxisPos>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public AxisPosCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public AxisPosCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public AxisPosCollection(IEnumerable<Landalia.UaLandaliaRobotics.AxisPos> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator AxisPosCollection(AxisPos[] values)
        {
            if (values != null)
            {
                return new AxisPosCollection(values);
            }

            return new AxisPosCollection();
        }        

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator AxisPos[](AxisPosCollection values)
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
		public new object MemberwiseClone()
		{
            AxisPosCollection clone = new AxisPosCollection(this.Count);
            
			foreach (Landalia.UaLandaliaRobotics.AxisPos element in this)
			{
				clone.Add((Landalia.UaLandaliaRobotics.AxisPos)Utils.Clone(element));
			}

			return clone;		
		}
    }
    #endif
    #endregion

    #region LoadData Class
    #if (!OPCUA_EXCLUDE_LoadData)
    /// <summary>
    /// Stores an instance of the LoadData DataType.
    /// </summary>
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class LoadData : IEncodeable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public LoadData()
        {
            Initialize();
        }

        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_mass = 0;
            m_centerOfMass = new Opc.Ua.ThreeDFrame();
            m_inertia = new Opc.Ua.ThreeDVector();
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Gets or sets the Mass value for the LoadData.
        /// </summary>
        [DataMember(Name = "Mass", IsRequired = false, Order = 1)]
        public double Mass
        {
            get { return m_mass;  }
            set { m_mass = value; }
        }

        /// <summary>
        /// Gets or sets the CenterOfMass value for the LoadData.
        /// </summary>
        [DataMember(Name = "CenterOfMass", IsRequired = false, Order = 2)]
        public Opc.Ua.ThreeDFrame CenterOfMass
        {
            get { return m_centerOfMass;  }
            set 
            { 
                m_centerOfMass = value;

                if (value == null)
                {
                    m_centerOfMass = new Opc.Ua.ThreeDFrame();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Inertia value for the LoadData.
        /// </summary>
        [DataMember(Name = "Inertia", IsRequired = false, Order = 3)]
        public Opc.Ua.ThreeDVector Inertia
        {
            get { return m_inertia;  }
            set 
            { 
                m_inertia = value;

                if (value == null)
                {
                    m_inertia = new Opc.Ua.ThreeDVector();
                }
            }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// Gets the ExpandedNodeId of the DataType encoding used when the type inherits from DataTypeDefinition.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.LoadData; }
        }

        /// <summary>
        /// Gets the BinaryEncodingId for the type.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.LoadData_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the XmlEncodingId for the type.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.LoadData_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes this object using an IEncoder.
        /// </summary>
        public virtual void Encode(Opc.Ua.IEncoder encoder)
        {
            encoder.PushNamespace(Namespaces.RoboticsXsd);

            encoder.WriteDouble("Mass", Mass);
            encoder.WriteEncodeable("CenterOfMass", CenterOfMass, typeof(Opc.Ua.ThreeDFrame));
            encoder.WriteEncodeable("Inertia", Inertia, typeof(Opc.Ua.ThreeDVector));

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using an IDecoder.
        /// </summary>
        public virtual void Decode(Opc.Ua.IDecoder decoder)
        {
            decoder.PushNamespace(Namespaces.RoboticsXsd);

            Mass = decoder.ReadDouble("Mass");
            CenterOfMass = (Opc.Ua.ThreeDFrame)decoder.ReadEncodeable("CenterOfMass", typeof(Opc.Ua.ThreeDFrame));
            Inertia = (Opc.Ua.ThreeDVector)decoder.ReadEncodeable("Inertia", typeof(Opc.Ua.ThreeDVector));

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            LoadData value = encodeable as LoadData;

            if (value == null)
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_mass, value.m_mass)) return false;
            if (!Utils.IsEqual(m_centerOfMass, value.m_centerOfMass)) return false;
            if (!Utils.IsEqual(m_inertia, value.m_inertia)) return false;

            return true;
        }
        #endregion
        
        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            LoadData clone = (LoadData)base.MemberwiseClone();
            
			clone.m_mass = (double)Opc.Ua.Utils.Clone(this.m_mass);
            
			clone.m_centerOfMass = (Opc.Ua.ThreeDFrame)Opc.Ua.Utils.Clone(this.m_centerOfMass);
            
			clone.m_inertia = (Opc.Ua.ThreeDVector)Opc.Ua.Utils.Clone(this.m_inertia);
            
            return clone;
        }
        #endregion
        
        #region Private Fields
        private double m_mass;
        private Opc.Ua.ThreeDFrame m_centerOfMass;
        private Opc.Ua.ThreeDVector m_inertia;
        #endregion
    }
    #endif
    #endregion

    #region LoadDataCollection Class
    #if (!OPCUA_EXCLUDE_LoadDataCollection)
    /// <summary>
    /// A collection of LoadData objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfLoadData", Namespace = Namespaces.RoboticsXsd, ItemName = "LoadData")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class LoadDataCollection : List<Landalia.UaLandaliaRobotics.LoadData>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public LoadDataCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public LoadDataCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public LoadDataCollection(IEnumerable<Landalia.UaLandaliaRobotics.LoadData> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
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
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator LoadData[](LoadDataCollection values)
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
		public new object MemberwiseClone()
		{
            LoadDataCollection clone = new LoadDataCollection(this.Count);
            
			foreach (Landalia.UaLandaliaRobotics.LoadData element in this)
			{
				clone.Add((Landalia.UaLandaliaRobotics.LoadData)Utils.Clone(element));
			}

			return clone;		
		}
    }
    #endif
    #endregion

    #region ProgInfo Class
    /// <summary>
    /// Stores an instance of the ProgInfo DataType.
    /// </summary>
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class ProgInfo : IEncodeable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public ProgInfo()
        {
            Initialize();
        }

        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_selName = null;
            m_proState = Landalia.UaLandaliaRobotics.ProStateEnum.Unknown;
            m_proMode = Landalia.UaLandaliaRobotics.ProModeEnum.Unknown;
            m_proIpName = null;
            m_proIpSnr = 0;
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Gets or sets the SelName value for the ProgInfo.
        /// </summary>
        [DataMember(Name = "SelName", IsRequired = false, Order = 1)]
        public string SelName
        {
            get { return m_selName;  }
            set { m_selName = value; }
        }

        /// <summary>
        /// Gets or sets the ProState value for the ProgInfo.
        /// </summary>
        [DataMember(Name = "ProState", IsRequired = false, Order = 2)]
        public ProStateEnum ProState
        {
            get { return m_proState;  }
            set { m_proState = value; }
        }

        /// <summary>
        /// Gets or sets the ProMode value for the ProgInfo.
        /// </summary>
        [DataMember(Name = "ProMode", IsRequired = false, Order = 3)]
        public ProModeEnum ProMode
        {
            get { return m_proMode;  }
            set { m_proMode = value; }
        }

        /// <summary>
        /// Gets or sets the ProIpName value for the ProgInfo.
        /// </summary>
        [DataMember(Name = "ProIpName", IsRequired = false, Order = 4)]
        public string ProIpName
        {
            get { return m_proIpName;  }
            set { m_proIpName = value; }
        }

        /// <summary>
        /// Gets or sets the ProIpSnr value for the ProgInfo.
        /// </summary>
        [DataMember(Name = "ProIpSnr", IsRequired = false, Order = 5)]
        public int ProIpSnr
        {
            get { return m_proIpSnr;  }
            set { m_proIpSnr = value; }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// Gets the ExpandedNodeId of the DataType encoding used when the type inherits from DataTypeDefinition.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.ProgInfo; }
        }

        /// <summary>
        /// Gets the BinaryEncodingId for the type.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.ProgInfo_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the XmlEncodingId for the type.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.ProgInfo_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes this object using an IEncoder.
        /// </summary>
        public virtual void Encode(Opc.Ua.IEncoder encoder)
        {
            encoder.PushNamespace(Namespaces.RoboticsXsd);

            encoder.WriteString("SelName", SelName);
            encoder.WriteEnumerated("ProState", ProState);
            encoder.WriteEnumerated("ProMode", ProMode);
            encoder.WriteString("ProIpName", ProIpName);
            encoder.WriteInt32("ProIpSnr", ProIpSnr);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using an IDecoder.
        /// </summary>
        public virtual void Decode(Opc.Ua.IDecoder decoder)
        {
            decoder.PushNamespace(Namespaces.RoboticsXsd);

            SelName = decoder.ReadString("SelName");
            ProState = (Landalia.UaLandaliaRobotics.ProStateEnum)decoder.ReadEnumerated("ProState", typeof(ProStateEnum));
            ProMode = (Landalia.UaLandaliaRobotics.ProModeEnum)decoder.ReadEnumerated("ProMode", typeof(ProModeEnum));
            ProIpName = decoder.ReadString("ProIpName");
            ProIpSnr = decoder.ReadInt32("ProIpSnr");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            ProgInfo value = encodeable as ProgInfo;

            if (value == null)
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_selName, value.m_selName)) return false;
            if (!Utils.IsEqual(m_proState, value.m_proState)) return false;
            if (!Utils.IsEqual(m_proMode, value.m_proMode)) return false;
            if (!Utils.IsEqual(m_proIpName, value.m_proIpName)) return false;
            if (!Utils.IsEqual(m_proIpSnr, value.m_proIpSnr)) return false;

            return true;
        }
        #endregion
        
        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            ProgInfo clone = (ProgInfo)base.MemberwiseClone();
            
			clone.m_selName = (string)Opc.Ua.Utils.Clone(this.m_selName);
            
			clone.m_proState = (Landalia.UaLandaliaRobotics.ProStateEnum)Opc.Ua.Utils.Clone(this.m_proState);
            
			clone.m_proMode = (Landalia.UaLandaliaRobotics.ProModeEnum)Opc.Ua.Utils.Clone(this.m_proMode);
            
			clone.m_proIpName = (string)Opc.Ua.Utils.Clone(this.m_proIpName);
            
			clone.m_proIpSnr = (int)Opc.Ua.Utils.Clone(this.m_proIpSnr);
            
            return clone;
        }
        #endregion
        
        #region Private Fields
        private string m_selName;
        private ProStateEnum m_proState;
        private ProModeEnum m_proMode;
        private string m_proIpName;
        private int m_proIpSnr;
        #endregion
    }
    #endregion

    #region ProgInfoCollection Class
    #if (!OPCUA_EXCLUDE_ProgInfoCollection)
    /// <summary>
    /// A collection of ProgInfo objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProgInfo", Namespace = Namespaces.RoboticsXsd, ItemName = "ProgInfo")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class ProgInfoCollection : List<Landalia.UaLandaliaRobotics.ProgInfo>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public ProgInfoCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ProgInfoCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public ProgInfoCollection(IEnumerable<Landalia.UaLandaliaRobotics.ProgInfo> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProgInfoCollection(ProgInfo[] values)
        {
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
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }

	   	/// <summary>
		/// Creates a deep copy of the collection.
		/// </summary>
		public new object MemberwiseClone()
		{
            ProgInfoCollection clone = new ProgInfoCollection(this.Count);
            
			foreach (Landalia.UaLandaliaRobotics.ProgInfo element in this)
			{
				clone.Add((Landalia.UaLandaliaRobotics.ProgInfo)Utils.Clone(element));
			}

			return clone;		
		}
    }
    #endif
    #endregion

    #region ProStateEnumCollection Class
    /// <summary>
    /// A collection of ProStateEnum objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProStateEnum", Namespace = Namespaces.RoboticsXsd, ItemName = "ProStateEnum")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class ProStateEnumCollection : List<Landalia.UaLandaliaRobotics.ProStateEnum>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public ProStateEnumCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ProStateEnumCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public ProStateEnumCollection(IEnumerable<Landalia.UaLandaliaRobotics.ProStateEnum> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProStateEnumCollection(ProStateEnum[] values)
        {
            if (values != null)
            {
                return new ProStateEnumCollection(values);
            }

            return new ProStateEnumCollection();
        }        

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProStateEnum[](ProStateEnumCollection values)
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
		public new object MemberwiseClone()
		{
            ProStateEnumCollection clone = new ProStateEnumCollection(this.Count);
            
			for (int ii = 0; ii < this.Count; ii++)
			{
				clone.Add((Landalia.UaLandaliaRobotics.ProStateEnum)Opc.Ua.Utils.Clone(this[ii]));
			}
			
			return clone;
		}
    }
    #endregion

    #region ProModeEnumCollection Class
    /// <summary>
    /// A collection of ProModeEnum objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProModeEnum", Namespace = Namespaces.RoboticsXsd, ItemName = "ProModeEnum")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class ProModeEnumCollection : List<Landalia.UaLandaliaRobotics.ProModeEnum>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public ProModeEnumCollection() {}

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ProModeEnumCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with the values from another collection.
        /// </summary>
        public ProModeEnumCollection(IEnumerable<Landalia.UaLandaliaRobotics.ProModeEnum> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ProModeEnumCollection(ProModeEnum[] values)
        {
            if (values != null)
            {
                return new ProModeEnumCollection(values);
            }

            return new ProModeEnumCollection();
        }        

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator ProModeEnum[](ProModeEnumCollection values)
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
		public new object MemberwiseClone()
		{
            ProModeEnumCollection clone = new ProModeEnumCollection(this.Count);
            
			for (int ii = 0; ii < this.Count; ii++)
			{
				clone.Add((Landalia.UaLandaliaRobotics.ProModeEnum)Opc.Ua.Utils.Clone(this[ii]));
			}
			
			return clone;
		}
    }
    #endregion
}
