#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Opc.Ua;
    
    
    /// <summary>
    /// A class that declares constants and method for VariableTypes defined in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class VariableTypeIds
    {
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId ModuleCallerStackInfoType = new ExpandedNodeId(16473u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the ModulePointerInfoType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId ModulePointerInfoType = new ExpandedNodeId(16479u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the LoadDataType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId LoadDataType = new ExpandedNodeId(16482u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the PosType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId PosType = new ExpandedNodeId(16503u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the AxisPosType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId AxisPosType = new ExpandedNodeId(16506u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the KrlAxisType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId KrlAxisType = new ExpandedNodeId(15132u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the E3AxisType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId E3AxisType = new ExpandedNodeId(15093u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the E6AxisType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId E6AxisType = new ExpandedNodeId(15103u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the E3PosType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId E3PosType = new ExpandedNodeId(15116u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the E6PosType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId E6PosType = new ExpandedNodeId(16508u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the ApproachingPointInfoType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId ApproachingPointInfoType = new ExpandedNodeId(16515u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the SignalVariableType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId SignalVariableType = new ExpandedNodeId(16524u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the SignalDigitalVariableType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId SignalDigitalVariableType = new ExpandedNodeId(16527u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the SignalBinaryVariableType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId SignalBinaryVariableType = new ExpandedNodeId(16531u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);

        /// <summary>
        /// The identifier for the SignalAnalogVariableType VariableType.
        /// </summary>
        public static readonly ExpandedNodeId SignalAnalogVariableType = new ExpandedNodeId(16534u, Landalia.UaLandaliaRobotics.Namespaces.Robotics);
    }
}

namespace Landalia.UaLandaliaRobotics
{
    #region ApproachingPointInfo Class
    #if (!OPCUA_EXCLUDE_ApproachingPointInfo)
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class ApproachingPointInfo : IEncodeable
    {
        #region Private Fields
        private string m_name;
        private string m_state;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public ApproachingPointInfo()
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
            m_name = null;
            m_state = null;
        }
        #endregion
        
        //============================================================================
        // Properties
        
        [DataMember(Name = "Name", IsRequired = false, Order = 1)]
        public string Name
        {
            get { return m_name;  }
            set { m_name = value; }
        }

        [DataMember(Name = "State", IsRequired = false, Order = 2)]
        public string State
        {
            get { return m_state;  }
            set { m_state = value; }
        }

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the ApproachingPointInfo data type.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.ApproachingPointInfo; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the ApproachingPointInfo structure.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.ApproachingPointInfo_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the ApproachingPointInfo structure.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.ApproachingPointInfo_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteString("Name", Name);
            encoder.WriteString("State", State);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(Namespaces.RoboticsXsd);
            
            Name = decoder.ReadString("Name");
            State = decoder.ReadString("State");
            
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
            
            ApproachingPointInfo value = encodeable as ApproachingPointInfo;
            
            if (value == null)
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_name, value.m_name)) return false;
            if (!Utils.IsEqual(m_state, value.m_state)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            ApproachingPointInfo clone = (ApproachingPointInfo)base.MemberwiseClone();
            
            clone.m_name = (string)Utils.Clone(this.m_name);
            clone.m_state = (string)Utils.Clone(this.m_state);
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region ApproachingPointInfoCollection Class
    /// <summary>
    /// A collection of ApproachingPointInfo objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfApproachingPointInfo", Namespace = Namespaces.RoboticsXsd, ItemName = "ApproachingPointInfo")]
    public class ApproachingPointInfoCollection : List<ApproachingPointInfo>
    {
        #region Public Methods
        /// <summary>
        /// Initializes the collection with the default values.
        /// </summary>
        public ApproachingPointInfoCollection() {}
        
        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public ApproachingPointInfoCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Initializes the collection with the specified collection.
        /// </summary>
        public ApproachingPointInfoCollection(IEnumerable<ApproachingPointInfo> collection) : base(collection) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator ApproachingPointInfoCollection(ApproachingPointInfo[] values)
        {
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
            ApproachingPointInfoCollection clone = new ApproachingPointInfoCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((ApproachingPointInfo)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region Pos Class
    #if (!OPCUA_EXCLUDE_Pos)
    /// <summary>
    /// A cartesian position
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class Pos : Opc.Ua.ThreeDFrame
    {
        #region Private Fields
        private byte m_status;
        private byte m_turn;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public Pos()
        {
            Initialize();
        }
        
        [OnDeserializing]
        private new void Initialize(StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_status = 0;
            m_turn = 0;
        }
        #endregion
        
        //============================================================================
        // Properties
        
        [DataMember(Name = "Status", IsRequired = false, Order = 1)]
        public byte Status
        {
            get { return m_status;  }
            set { m_status = value; }
        }
        
        [DataMember(Name = "Turn", IsRequired = false, Order = 2)]
        public byte Turn
        {
            get { return m_turn;  }
            set { m_turn = value; }
        }
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the Pos data type.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.Pos; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the Pos structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.Pos_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the Pos structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.Pos_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteByte("Status", Status);
            encoder.WriteByte("Turn", Turn);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace(Namespaces.RoboticsXsd);
            
            Status = decoder.ReadByte("Status");
            Turn = decoder.ReadByte("Turn");
            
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
            
            Pos value = encodeable as Pos;
            
            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_status, value.m_status)) return false;
            if (!Utils.IsEqual(m_turn, value.m_turn)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            Pos clone = (Pos)base.MemberwiseClone();
            
            clone.m_status = (byte)Utils.Clone(this.m_status);
            clone.m_turn = (byte)Utils.Clone(this.m_turn);
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region PosCollection Class
    /// <summary>
    /// A collection of Pos objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfPos", Namespace = Namespaces.RoboticsXsd, ItemName = "Pos")]
    public class PosCollection : List<Pos>
    {
        #region Public Methods
        /// <summary>
        /// Initializes the collection with the default values.
        /// </summary>
        public PosCollection() {}
        
        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public PosCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Initializes the collection with the specified collection.
        /// </summary>
        public PosCollection(IEnumerable<Pos> collection) : base(collection) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator PosCollection(Pos[] values)
        {
            if (values != null)
            {
                return new PosCollection(values);
            }
            
            return new PosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Pos[](PosCollection values)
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
            PosCollection clone = new PosCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Pos)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region E3Pos Class
    #if (!OPCUA_EXCLUDE_E3Pos)
    /// <summary>
    /// Additional position data
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class E3Pos : Landalia.UaLandaliaRobotics.Pos
    {
        #region Private Fields
        private double m_e1;
        private double m_e2;
        private double m_e3;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E3Pos()
        {
            Initialize();
        }
        
        [OnDeserializing]
        private new void Initialize(StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_e1 = 0;
            m_e2 = 0;
            m_e3 = 0;
        }
        #endregion
        
        //============================================================================
        // Properties
        
        /// <summary>
        /// Additional axis 1
        /// </summary>
        [DataMember(Name = "E1", IsRequired = false, Order = 1)]
        public double E1
        {
            get { return m_e1;  }
            set { m_e1 = value; }
        }
        
        /// <summary>
        /// Additional axis 2
        /// </summary>
        [DataMember(Name = "E2", IsRequired = false, Order = 2)]
        public double E2
        {
            get { return m_e2;  }
            set { m_e2 = value; }
        }
        
        /// <summary>
        /// Additional axis 3
        /// </summary>
        [DataMember(Name = "E3", IsRequired = false, Order = 3)]
        public double E3
        {
            get { return m_e3;  }
            set { m_e3 = value; }
        }
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the E3Pos data type.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.E3Pos; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the E3Pos structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E3Pos_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the E3Pos structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E3Pos_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteDouble("E1", E1);
            encoder.WriteDouble("E2", E2);
            encoder.WriteDouble("E3", E3);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace(Namespaces.RoboticsXsd);
            
            E1 = decoder.ReadDouble("E1");
            E2 = decoder.ReadDouble("E2");
            E3 = decoder.ReadDouble("E3");
            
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
            
            E3Pos value = encodeable as E3Pos;
            
            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_e1, value.m_e1)) return false;
            if (!Utils.IsEqual(m_e2, value.m_e2)) return false;
            if (!Utils.IsEqual(m_e3, value.m_e3)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            E3Pos clone = (E3Pos)base.MemberwiseClone();
            
            clone.m_e1 = (double)Utils.Clone(this.m_e1);
            clone.m_e2 = (double)Utils.Clone(this.m_e2);
            clone.m_e3 = (double)Utils.Clone(this.m_e3);
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region E3PosCollection Class
    /// <summary>
    /// A collection of E3Pos objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfE3Pos", Namespace = Namespaces.RoboticsXsd, ItemName = "E3Pos")]
    public class E3PosCollection : List<E3Pos>
    {
        #region Public Methods
        /// <summary>
        /// Initializes the collection with the default values.
        /// </summary>
        public E3PosCollection() {}
        
        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public E3PosCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Initializes the collection with the specified collection.
        /// </summary>
        public E3PosCollection(IEnumerable<E3Pos> collection) : base(collection) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator E3PosCollection(E3Pos[] values)
        {
            if (values != null)
            {
                return new E3PosCollection(values);
            }
            
            return new E3PosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator E3Pos[](E3PosCollection values)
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
            E3PosCollection clone = new E3PosCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((E3Pos)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region E6Pos Class
    /// <summary>
    /// Additional position data for external axes E4, E5 and E6
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class E6Pos : Landalia.UaLandaliaRobotics.E3Pos
    {
        #region Private Fields
        private double m_e4;
        private double m_e5;
        private double m_e6;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E6Pos()
        {
            Initialize();
        }
        
        [OnDeserializing]
        private new void Initialize(StreamingContext context)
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
        
        //============================================================================
        // Properties
        
        /// <summary>
        /// additional axis 4
        /// </summary>
        [DataMember(Name = "E4", IsRequired = false, Order = 1)]
        public double E4
        {
            get { return m_e4;  }
            set { m_e4 = value; }
        }
        
        /// <summary>
        /// additional axis 5
        /// </summary>
        [DataMember(Name = "E5", IsRequired = false, Order = 2)]
        public double E5
        {
            get { return m_e5;  }
            set { m_e5 = value; }
        }
        
        /// <summary>
        /// additional axis 6
        /// </summary>
        [DataMember(Name = "E6", IsRequired = false, Order = 3)]
        public double E6
        {
            get { return m_e6;  }
            set { m_e6 = value; }
        }
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the E6Pos data type.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.E6Pos; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the E6Pos structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E6Pos_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the E6Pos structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E6Pos_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteDouble("E4", E4);
            encoder.WriteDouble("E5", E5);
            encoder.WriteDouble("E6", E6);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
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
            
            E6Pos value = encodeable as E6Pos;
            
            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_e4, value.m_e4)) return false;
            if (!Utils.IsEqual(m_e5, value.m_e5)) return false;
            if (!Utils.IsEqual(m_e6, value.m_e6)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            E6Pos clone = (E6Pos)base.MemberwiseClone();
            
            clone.m_e4 = (double)Utils.Clone(this.m_e4);
            clone.m_e5 = (double)Utils.Clone(this.m_e5);
            clone.m_e6 = (double)Utils.Clone(this.m_e6);
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region E6PosCollection Class
    /// <summary>
    /// A collection of E6Pos objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfE6Pos", Namespace = Namespaces.RoboticsXsd, ItemName = "E6Pos")]
    public class E6PosCollection : List<E6Pos>
    {
        #region Public Methods
        /// <summary>
        /// Initializes the collection with the default values.
        /// </summary>
        public E6PosCollection() {}
        
        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public E6PosCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Initializes the collection with the specified collection.
        /// </summary>
        public E6PosCollection(IEnumerable<E6Pos> collection) : base(collection) {}
        
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator E6PosCollection(E6Pos[] values)
        {
            if (values != null)
            {
                return new E6PosCollection(values);
            }
            
            return new E6PosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator E6Pos[](E6PosCollection values)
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
            E6PosCollection clone = new E6PosCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((E6Pos)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region KrlAxis Class
    #if (!OPCUA_EXCLUDE_KrlAxis)
    /// <summary>
    /// Axis position of an industrial robot
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class KrlAxis : IEncodeable
    {
        #region Private Fields
        private double m_a1;
        private double m_a2;
        private double m_a3;
        private double m_a4;
        private double m_a5;
        private double m_a6;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public KrlAxis()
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
            m_a1 = 0;
            m_a2 = 0;
            m_a3 = 0;
            m_a4 = 0;
            m_a5 = 0;
            m_a6 = 0;
        }
        #endregion
        
        //============================================================================
        // Properties
        
        /// <summary>
        /// Axis angle of arm 1
        /// </summary>
        [DataMember(Name = "A1", IsRequired = false, Order = 1)]
        public double A1
        {
            get { return m_a1;  }
            set { m_a1 = value; }
        }
        
        /// <summary>
        /// Axis angle of arm 2
        /// </summary>
        [DataMember(Name = "A2", IsRequired = false, Order = 2)]
        public double A2
        {
            get { return m_a2;  }
            set { m_a2 = value; }
        }
        
        /// <summary>
        /// Axis angle of arm 3
        /// </summary>
        [DataMember(Name = "A3", IsRequired = false, Order = 3)]
        public double A3
        {
            get { return m_a3;  }
            set { m_a3 = value; }
        }
        
        /// <summary>
        /// Axis angle of arm 4
        /// </summary>
        [DataMember(Name = "A4", IsRequired = false, Order = 4)]
        public double A4
        {
            get { return m_a4;  }
            set { m_a4 = value; }
        }
        
        /// <summary>
        /// Axis angle of arm 5
        /// </summary>
        [DataMember(Name = "A5", IsRequired = false, Order = 5)]
        public double A5
        {
            get { return m_a5;  }
            set { m_a5 = value; }
        }
        
        /// <summary>
        /// Axis angle of arm 6
        /// </summary>
        [DataMember(Name = "A6", IsRequired = false, Order = 6)]
        public double A6
        {
            get { return m_a6;  }
            set { m_a6 = value; }
        }
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the KrlAxis data type.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.KrlAxis; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the KrlAxis structure.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.KrlAxis_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the KrlAxis structure.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.KrlAxis_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteDouble("A1", A1);
            encoder.WriteDouble("A2", A2);
            encoder.WriteDouble("A3", A3);
            encoder.WriteDouble("A4", A4);
            encoder.WriteDouble("A5", A5);
            encoder.WriteDouble("A6", A6);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace(Namespaces.RoboticsXsd);
            
            A1 = decoder.ReadDouble("A1");
            A2 = decoder.ReadDouble("A2");
            A3 = decoder.ReadDouble("A3");
            A4 = decoder.ReadDouble("A4");
            A5 = decoder.ReadDouble("A5");
            A6 = decoder.ReadDouble("A6");
            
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
            
            KrlAxis value = encodeable as KrlAxis;
            
            if (value == null)
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_a1, value.m_a1)) return false;
            if (!Utils.IsEqual(m_a2, value.m_a2)) return false;
            if (!Utils.IsEqual(m_a3, value.m_a3)) return false;
            if (!Utils.IsEqual(m_a4, value.m_a4)) return false;
            if (!Utils.IsEqual(m_a5, value.m_a5)) return false;
            if (!Utils.IsEqual(m_a6, value.m_a6)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            KrlAxis clone = (KrlAxis)base.MemberwiseClone();
            
            clone.m_a1 = (double)Utils.Clone(this.m_a1);
            clone.m_a2 = (double)Utils.Clone(this.m_a2);
            clone.m_a3 = (double)Utils.Clone(this.m_a3);
            clone.m_a4 = (double)Utils.Clone(this.m_a4);
            clone.m_a5 = (double)Utils.Clone(this.m_a5);
            clone.m_a6 = (double)Utils.Clone(this.m_a6);
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region KrlAxisCollection Class
    /// <summary>
    /// A collection of KrlAxis objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfKrlAxis", Namespace = Namespaces.RoboticsXsd, ItemName = "KrlAxis")]
    public class KrlAxisCollection : List<KrlAxis>
    {
        #region Public Methods
        /// <summary>
        /// Initializes the collection with the default values.
        /// </summary>
        public KrlAxisCollection() {}
        
        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public KrlAxisCollection(int capacity) : base(capacity) {}
        
        /// <summary>
        /// Initializes the collection with the specified collection.
        /// </summary>
        public KrlAxisCollection(IEnumerable<KrlAxis> collection) : base(collection) {}
        
        /// <summary>
        /// Converts an array to a collection.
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
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator KrlAxis[](KrlAxisCollection values)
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
            KrlAxisCollection clone = new KrlAxisCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((KrlAxis)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endregion

    #region E3Axis Class
    #if (!OPCUA_EXCLUDE_E3Axis)
    /// <summary>
    /// Axis position of an industrial robot with external axes E1, E2 and E3
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = Namespaces.RoboticsXsd)]
    public class E3Axis : Landalia.UaLandaliaRobotics.KrlAxis
    {
        #region Private Fields
        private double m_e1;
        private double m_e2;
        private double m_e3;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E3Axis()
        {
            Initialize();
        }
        
        [OnDeserializing]
        private new void Initialize(StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_e1 = 0;
            m_e2 = 0;
            m_e3 = 0;
        }
        #endregion
        
        //============================================================================
        // Properties
        
        /// <summary>
        /// Axis angle of external axis 1
        /// </summary>
        [DataMember(Name = "E1", IsRequired = false, Order = 1)]
        public double E1
        {
            get { return m_e1;  }
            set { m_e1 = value; }
        }
        
        /// <summary>
        /// Axis angle of external axis 2
        /// </summary>
        [DataMember(Name = "E2", IsRequired = false, Order = 2)]
        public double E2
        {
            get { return m_e2;  }
            set { m_e2 = value; }
        }
        
        /// <summary>
        /// Axis angle of external axis 3
        /// </summary>
        [DataMember(Name = "E3", IsRequired = false, Order = 3)]
        public double E3
        {
            get { return m_e3;  }
            set { m_e3 = value; }
        }
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the E3Axis data type.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return Landalia.UaLandaliaRobotics.DataTypeIds.E3Axis; }
        }

        /// <summary>
        /// The identifier for the binary encoding of the E3Axis structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E3Axis_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the XML encoding of the E3Axis structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return Landalia.UaLandaliaRobotics.ObjectIds.E3Axis_Encoding_DefaultXml; }
        }
        
        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace(Namespaces.RoboticsXsd);
            
            encoder.WriteDouble("E1", E1);
            encoder.WriteDouble("E2", E2);
            encoder.WriteDouble("E3", E3);
            
            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace(Namespaces.RoboticsXsd);
            
            E1 = decoder.ReadDouble("E1");
            E2 = decoder.ReadDouble("E2");
            E3 = decoder.ReadDouble("E3");
            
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
            
            E3Axis value = encodeable as E3Axis;
            
            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            
            if (!Utils.IsEqual(m_e1, value.m_e1)) return false;
            if (!Utils.IsEqual(m_e2, value.m_e2)) return false;
            if (!Utils.IsEqual(m_e3, value.m_e3)) return false;
            return true;
        }
        
        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public new object MemberwiseClone()
        {
            E3Axis clone = (E3Axis)base.MemberwiseClone();
            
            clone.m_e1 = (double)Utils.Clone(this.m_e1);
            clone.m_e2 = (double)Utils.Clone(this.m_e2);
            clone.m_e3 = (double)Utils.Clone(this.m_e3);
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
#pragma warning restore 1591
