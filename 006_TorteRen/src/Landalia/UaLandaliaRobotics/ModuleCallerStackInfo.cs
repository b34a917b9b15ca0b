/*
 * Carries one caller stack entry: an interrupt flag, a nested module pointer and a visibility
 * flag, as a structured value for encoders, equality checks and copies. Encode and Decode handle
 * the three fields in the same fixed order within a pushed namespace. The Pointer setter replaces
 * null with an empty pointer, so the nested member stays non-null after construction,
 * deserialization and decoding. IsEqual stops at the first differing field, and Clone rebuilds
 * each field after a shallow copy.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region ModuleCallerStackInfo Class
    /// <summary>One entry of a KRL caller stack: interrupt flag, module pointer and visibility.</summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class ModuleCallerStackInfo : IEncodeable, ICloneable
    {
        #region Constructors
        public ModuleCallerStackInfo()
        {
            Initialize();
        }

        /// <summary>
        /// Data contract deserialization skips the constructor; this hook sets the defaults first,
        /// and members absent from the input keep them.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_Interrupt = false;
            // The pointer starts as an empty instance so Encode never has to write a missing
            // nested value.
            m_Pointer = new ModulePointerInfo();
            m_Visible = false;
        }
        #endregion

        #region DataMembers
        [DataMember(Name="Interrupt", IsRequired=false, Order=1)]
        public bool Interrupt
        {
            get { return m_Interrupt;  }
            set { m_Interrupt = value;  }
        }

        [DataMember(Name="Pointer", IsRequired=false, Order=2)]
        public ModulePointerInfo Pointer
        {
            get { return m_Pointer;  }

            set
            {
                m_Pointer = value;

                // A null assignment, such as a decoded absent pointer, is stored as an empty
                // pointer instead.
                if (value == null)
                {
                    m_Pointer = new ModulePointerInfo();
                }
            }
        }

        [DataMember(Name="Visible", IsRequired=false, Order=3)]
        public bool Visible
        {
            get { return m_Visible;  }
            set { m_Visible = value;  }
        }
        #endregion

        #region Public Properties
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.ModuleCallerStackInfo; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.ModuleCallerStackInfo_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.ModuleCallerStackInfo_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            // The order Interrupt, Pointer, Visible must match Decode, since a positional stream
            // is read back field by field.
            encoder.WriteBoolean("Interrupt", Interrupt);
            encoder.WriteEncodeable("Pointer", Pointer, typeof(ModulePointerInfo));
            encoder.WriteBoolean("Visible", Visible);

            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            Interrupt = decoder.ReadBoolean("Interrupt");
            // Assigning through the property lets a null from ReadEncodeable become an empty
            // pointer.
            Pointer = (ModulePointerInfo)decoder.ReadEncodeable("Pointer", typeof(ModulePointerInfo));
            Visible = decoder.ReadBoolean("Visible");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // Same reference means equal; a null argument or one of another type yields false
            // below.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            ModuleCallerStackInfo value = encodeable as ModuleCallerStackInfo;

            if (value == null)
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Interrupt, value.m_Interrupt)) return false;
            if (!TypeUtils.IsEqual(m_Pointer, value.m_Pointer)) return false;
            if (!TypeUtils.IsEqual(m_Visible, value.m_Visible)) return false;

            return true;
        }

        public virtual Object Clone()
        {
            // The shallow copy would share the nested pointer with this entry; the lines after it
            // reassign each field from TypeUtils.Clone.
            ModuleCallerStackInfo clone = (ModuleCallerStackInfo)this.MemberwiseClone();

            clone.m_Interrupt = (bool)TypeUtils.Clone(this.m_Interrupt);
            clone.m_Pointer = (ModulePointerInfo)TypeUtils.Clone(this.m_Pointer);
            clone.m_Visible = (bool)TypeUtils.Clone(this.m_Visible);

            return clone;
        }
        #endregion

        #region Private Fields
        private bool m_Interrupt;
        private ModulePointerInfo m_Pointer;
        private bool m_Visible;
        #endregion
    }
    #endregion
}
