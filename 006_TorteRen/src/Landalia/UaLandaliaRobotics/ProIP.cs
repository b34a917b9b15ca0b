/*
 * Defines ProIP, a record holding three name/number pairs (Name/Snr, Name_C/Snr_C,
 * Name_C_Trl/Snr_C_Trl), an interrupt flag, an arrived byte, a point name and a CallerStack
 * collection. It can be serialized both as a data contract and through the IEncodeable
 * encoder/decoder pair. The constructor and the OnDeserializing hook both call one Initialize, so
 * every instance starts from the same defaults, including a non-null empty CallerStack. Encode and
 * Decode walk the ten fields in one fixed sequence inside a pushed namespace. IsEqual compares the
 * same ten fields one by one, and Clone starts from a memberwise copy and then reassigns each
 * field.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region ProIP Class

    /// <summary>
    /// Description for ProIP.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class ProIP : IEncodeable , ICloneable
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProIP()
        {
            Initialize();
        }
        
        /// <summary>
        /// The data-contract serializer builds objects without calling the constructor, so this
        /// hook runs the same Initialize before members are read. No member is required, so any
        /// member missing from the data keeps its default, and CallerStack in particular stays an
        /// empty collection instead of null.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// Sets private members to default values.
        /// </summary>
        private void Initialize()
        {
            // Reference fields start as null and numeric ones as zero. CallerStack is the only
            // field given a fresh object, which Encode depends on when it calls ToArray.
            m_Name = null;
            m_Snr = 0;
            m_Name_C = null;
            m_Snr_C = 0;
            m_Name_C_Trl = null;
            m_Snr_C_Trl = 0;
            m_InterruptExecuted = false;
            m_PointArrived = 0;
            m_PointName = null;
            m_CallerStack = new CallStackCollection();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Name.
        /// </summary>
        [DataMember(Name = "Name", IsRequired=false, Order=1)]
        public System.String Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Snr.
        /// </summary>
        [DataMember(Name = "Snr", IsRequired=false, Order=2)]
        public System.Int32 Snr
        {
            get
            {
                return m_Snr;
            }

            set
            {
                m_Snr = value;
            }
        }

        /// <summary>
        /// Name_C.
        /// </summary>
        [DataMember(Name = "Name_C", IsRequired=false, Order=3)]
        public System.String Name_C
        {
            get
            {
                return m_Name_C;
            }

            set
            {
                m_Name_C = value;
            }
        }

        /// <summary>
        /// Snr_C.
        /// </summary>
        [DataMember(Name = "Snr_C", IsRequired=false, Order=4)]
        public System.Int32 Snr_C
        {
            get
            {
                return m_Snr_C;
            }

            set
            {
                m_Snr_C = value;
            }
        }

        /// <summary>
        /// Name_C_Trl.
        /// </summary>
        [DataMember(Name = "Name_C_Trl", IsRequired=false, Order=5)]
        public System.String Name_C_Trl
        {
            get
            {
                return m_Name_C_Trl;
            }

            set
            {
                m_Name_C_Trl = value;
            }
        }

        /// <summary>
        /// Snr_C_Trl.
        /// </summary>
        [DataMember(Name = "Snr_C_Trl", IsRequired=false, Order=6)]
        public System.Int32 Snr_C_Trl
        {
            get
            {
                return m_Snr_C_Trl;
            }

            set
            {
                m_Snr_C_Trl = value;
            }
        }

        /// <summary>
        /// InterruptExecuted.
        /// </summary>
        [DataMember(Name = "InterruptExecuted", IsRequired=false, Order=7)]
        public System.Boolean InterruptExecuted
        {
            get
            {
                return m_InterruptExecuted;
            }

            set
            {
                m_InterruptExecuted = value;
            }
        }

        /// <summary>
        /// PointArrived.
        /// </summary>
        [DataMember(Name = "PointArrived", IsRequired=false, Order=8)]
        public System.Byte PointArrived
        {
            get
            {
                return m_PointArrived;
            }

            set
            {
                m_PointArrived = value;
            }
        }

        /// <summary>
        /// PointName.
        /// </summary>
        [DataMember(Name = "PointName", IsRequired=false, Order=9)]
        public System.String PointName
        {
            get
            {
                return m_PointName;
            }

            set
            {
                m_PointName = value;
            }
        }

        /// <summary>
        /// CallerStack.
        /// </summary>
        [DataMember(Name = "CallerStack", IsRequired=false, Order=10)]
        public CallStackCollection CallerStack
        {
            get
            {
                return m_CallerStack;
            }

            // A null assignment is replaced by a new empty collection, so after CallerStack = null
            // the getter returns an empty collection rather than null. Decode also assigns through
            // this setter, so a null converted decoder result ends up empty as well.
            set
            {
                m_CallerStack = value;

                if (value == null)
                {
                    m_CallerStack = new CallStackCollection();
                }
            }
        }

        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Get the local encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId TypeId => DataTypeIds.ProIP;

        /// <summary>
        /// Get the binary encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ProIP_Encoding_DefaultBinary;

        /// <summary>
        /// Get the xml encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ProIP_Encoding_DefaultXml;
        

        /// <summary>
        /// Encodes this object.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
        
            // Every field is written inside the pushed Types.xsd namespace, in the same order as
            // the DataMember Order values 1 to 10. Decode reads them back in this exact sequence,
            // so a new field has to be added at the matching position in both methods.
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
        
            encoder.WriteString("Name", Name);
            encoder.WriteInt32("Snr", Snr);
            encoder.WriteString("Name_C", Name_C);
            encoder.WriteInt32("Snr_C", Snr_C);
            encoder.WriteString("Name_C_Trl", Name_C_Trl);
            encoder.WriteInt32("Snr_C_Trl", Snr_C_Trl);
            encoder.WriteBoolean("InterruptExecuted", InterruptExecuted);
            encoder.WriteByte("PointArrived", PointArrived);
            encoder.WriteString("PointName", PointName);
            // CallerStack is turned into a CallStack array before writing. This relies on the
            // field never being null, which Initialize and the property setter maintain.
            encoder.WriteEncodeableArray("CallerStack", CallerStack.ToArray(), typeof(CallStack));
            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
        
            Name = decoder.ReadString("Name");
            Snr = decoder.ReadInt32("Snr");
            Name_C = decoder.ReadString("Name_C");
            Snr_C = decoder.ReadInt32("Snr_C");
            Name_C_Trl = decoder.ReadString("Name_C_Trl");
            Snr_C_Trl = decoder.ReadInt32("Snr_C_Trl");
            InterruptExecuted = decoder.ReadBoolean("InterruptExecuted");
            PointArrived = decoder.ReadByte("PointArrived");
            PointName = decoder.ReadString("PointName");
            // The decoder result is cast to CallStack[] and then converted to CallStackCollection.
            // An array cannot be cast to a collection class, so this step depends on a
            // user-defined conversion between the two types. The result then goes through the
            // CallerStack setter.
            CallerStack = (CallStackCollection)(CallStack[])decoder.ReadEncodeableArray("CallerStack", typeof(CallStack));

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the encodeables are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // Identical references return true at once. A null argument, or one that is not a
            // ProIP, fails the as-cast below and returns false. An instance of a subclass passes
            // the cast and is compared on these ten fields only.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }
        
            ProIP value = encodeable as ProIP;

            if (value == null)
            {
                return false;
            }

            // Fields are compared in declaration order, and the first mismatch returns false. For
            // example, two objects that differ only in Snr (3 versus 4) pass the Name check and
            // stop at the Snr check.
            if (!TypeUtils.IsEqual(m_Name, value.m_Name)) return false;
            if (!TypeUtils.IsEqual(m_Snr, value.m_Snr)) return false;
            if (!TypeUtils.IsEqual(m_Name_C, value.m_Name_C)) return false;
            if (!TypeUtils.IsEqual(m_Snr_C, value.m_Snr_C)) return false;
            if (!TypeUtils.IsEqual(m_Name_C_Trl, value.m_Name_C_Trl)) return false;
            if (!TypeUtils.IsEqual(m_Snr_C_Trl, value.m_Snr_C_Trl)) return false;
            if (!TypeUtils.IsEqual(m_InterruptExecuted, value.m_InterruptExecuted)) return false;
            if (!TypeUtils.IsEqual(m_PointArrived, value.m_PointArrived)) return false;
            if (!TypeUtils.IsEqual(m_PointName, value.m_PointName)) return false;
            if (!TypeUtils.IsEqual(m_CallerStack, value.m_CallerStack)) return false;

            return true;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Makes a copy of the object.
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies every field first, so the clone is already complete before
            // the reassignments. Each field is then replaced with what TypeUtils.Clone returns.
            // For value fields such as Snr or PointArrived, the unboxed result is the same number.
            ProIP clone = (ProIP)this.MemberwiseClone();
        
            clone.m_Name = (System.String)TypeUtils.Clone(m_Name);
            clone.m_Snr = (System.Int32)TypeUtils.Clone(m_Snr);
            clone.m_Name_C = (System.String)TypeUtils.Clone(m_Name_C);
            clone.m_Snr_C = (System.Int32)TypeUtils.Clone(m_Snr_C);
            clone.m_Name_C_Trl = (System.String)TypeUtils.Clone(m_Name_C_Trl);
            clone.m_Snr_C_Trl = (System.Int32)TypeUtils.Clone(m_Snr_C_Trl);
            clone.m_InterruptExecuted = (System.Boolean)TypeUtils.Clone(m_InterruptExecuted);
            clone.m_PointArrived = (System.Byte)TypeUtils.Clone(m_PointArrived);
            clone.m_PointName = (System.String)TypeUtils.Clone(m_PointName);
            clone.m_CallerStack = (CallStackCollection)TypeUtils.Clone(m_CallerStack);
            return clone;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing fields for the ten properties. Only m_CallerStack is guarded against null by its
        /// setter; the string fields may hold null.
        /// </summary>
        private System.String m_Name;
        private System.Int32 m_Snr;
        private System.String m_Name_C;
        private System.Int32 m_Snr_C;
        private System.String m_Name_C_Trl;
        private System.Int32 m_Snr_C_Trl;
        private System.Boolean m_InterruptExecuted;
        private System.Byte m_PointArrived;
        private System.String m_PointName;
        private CallStackCollection m_CallerStack;
        #endregion
    }

    #endregion

}
