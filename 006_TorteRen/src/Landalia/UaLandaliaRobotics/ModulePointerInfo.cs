/*
 * Carries a position in a module, a line number and a module name, as a structured value for
 * encoders, equality checks and copies. Encode and Decode take Line before Module in a pushed
 * namespace. Unlike the nested members of the types that hold it, Module starts as null and its
 * setter keeps null as given.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region ModulePointerInfo Class
    /// <summary>A position in a KRL module: the line and the module name.</summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class ModulePointerInfo : IEncodeable, ICloneable
    {
        #region Constructors
        public ModulePointerInfo()
        {
            Initialize();
        }

        /// <summary>
        /// Data contract deserialization skips the constructor, so this hook sets Line to 0 and
        /// Module to null before members are read.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_Line = (uint)0;
            // Module stays null until assigned; code reading it has to allow for that.
            m_Module = null;
        }
        #endregion

        #region DataMembers
        [DataMember(Name="Line", IsRequired=false, Order=1)]
        public uint Line
        {
            get { return m_Line;  }
            set { m_Line = value;  }
        }

        [DataMember(Name="Module", IsRequired=false, Order=2)]
        public string Module
        {
            get { return m_Module;  }
            set { m_Module = value;  }
        }
        #endregion

        #region Public Properties
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.ModulePointerInfo; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.ModulePointerInfo_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.ModulePointerInfo_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            // Line comes before Module here and in Decode; a positional stream depends on the two
            // orders agreeing.
            encoder.WriteUInt32("Line", Line);
            encoder.WriteString("Module", Module);

            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            Line = decoder.ReadUInt32("Line");
            Module = decoder.ReadString("Module");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            ModulePointerInfo value = encodeable as ModulePointerInfo;

            if (value == null)
            {
                return false;
            }

            // Line and Module are checked in turn; the first mismatch gives false.
            if (!TypeUtils.IsEqual(m_Line, value.m_Line)) return false;
            if (!TypeUtils.IsEqual(m_Module, value.m_Module)) return false;

            return true;
        }

        public virtual Object Clone()
        {
            // After the shallow copy both fields are reassigned from TypeUtils.Clone, the same way
            // as in the other types here.
            ModulePointerInfo clone = (ModulePointerInfo)this.MemberwiseClone();

            clone.m_Line = (uint)TypeUtils.Clone(this.m_Line);
            clone.m_Module = (string)TypeUtils.Clone(this.m_Module);

            return clone;
        }
        #endregion

        #region Private Fields
        private uint m_Line;
        private string m_Module;
        #endregion
    }
    #endregion
}
