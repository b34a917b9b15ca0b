#region Using directives
using System;
using NormeTra.UaBase;
#endregion

namespace Landalia.UaLandaliaManagement
{
    #region Structure Definition
    /// <summary>
    /// Contains all resource parameters of a process.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://landalia.com/UA/Management/Types.xsd")]
    public class ProcessResource : IEncodeable, System.ICloneable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public ProcessResource()
        {
            // Construction and deserialization share one Initialize routine so that both start
            // from the same defaults.
            Initialize();
        }

        /// <summary>
        /// Sets private members to default values.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(System.Runtime.Serialization.StreamingContext context)
        {
            // DataContract deserialization does not run constructors, so this hook resets the
            // fields and clears the mask before any member is read.
            Initialize();
        }

        /// <summary>
        /// Sets private members to default values.
        /// </summary>
        private void Initialize()
        {
            // A new instance starts with no optional field flagged, so it encodes only the
            // mandatory fields until a setter marks one.
            m_encodingMask = 0;
            m_Name = null;
            m_CpuUsage = 0;
            m_Memory = 0;
            m_PID = 0;
            m_ParentPID = 0;
            m_StartTime = null;
            m_User = null;
            m_ModuleName = null;
            m_ProductName = null;
            m_ProductVersion = null;
            m_FileVersion = null;
            m_Description = null;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Only the optional property setters, the Unset methods and Decode change this mask. The
        /// mandatory properties never touch it.
        /// </summary>
        protected uint m_encodingMask;

        /// <summary>
        /// The encoding mask.
        /// </summary>
        #region EncodingMask Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="EncodingMask", IsRequired=false, Order=1)]
        private uint EncodingMask
        {
            get { return m_encodingMask;}
            set { m_encodingMask = value;}
        }
        #endregion

        /// <summary>
        /// The name of the process.
        /// </summary>
        #region Name Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="Name", IsRequired=false, Order=2)]
        public String Name
        {
            get { return m_Name;}
            set { m_Name = value;}
        }
        #endregion

        /// <summary>
        /// The CPU usage of the process.
        /// </summary>
        #region CpuUsage Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="CpuUsage", IsRequired=false, Order=3)]
        public double CpuUsage
        {
            get { return m_CpuUsage;}
            set { m_CpuUsage = value;}
        }
        #endregion

        /// <summary>
        /// The memory usage of the process in byte.
        /// </summary>
        #region Memory Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="Memory", IsRequired=false, Order=4)]
        public ulong Memory
        {
            get { return m_Memory;}
            set { m_Memory = value;}
        }
        #endregion

        /// <summary>
        /// The process identifier.
        /// </summary>
        #region PID Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="PID", IsRequired=false, Order=5)]
        public uint PID
        {
            get { return m_PID;}
            set { m_PID = value;}
        }
        #endregion

        /// <summary>
        /// The parent process identifier.
        /// </summary>
        #region ParentPID Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="ParentPID", IsRequired=false, Order=6)]
        public uint ParentPID
        {
            get { return m_ParentPID;}
            set { m_ParentPID = value;}
        }
        #endregion

        /// <summary>
        /// The time when process was launched.
        /// </summary>
        #region StartTime Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="StartTime", IsRequired=false, Order=7)]
        public DateTime? StartTime
        {
            get { return m_StartTime;}
            // Assigning any value, including null, sets the StartTime bit. Only UnsetStartTime
            // clears it again.
            set { m_StartTime = value; m_encodingMask |= (uint)ProcessResourceSet.StartTime; }
        }
        #endregion

        /// <summary>
        /// The user that started the process.
        /// </summary>
        #region User Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="User", IsRequired=false, Order=8)]
        public String User
        {
            get { return m_User;}
            // Optional string setters set their bit even when given null, so a null value is still
            // written when the mask says it is present.
            set { m_User = value; m_encodingMask |= (uint)ProcessResourceSet.User; }
        }
        #endregion

        /// <summary>
        /// The name of the module.
        /// </summary>
        #region ModuleName Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="ModuleName", IsRequired=false, Order=9)]
        public String ModuleName
        {
            get { return m_ModuleName;}
            set { m_ModuleName = value; m_encodingMask |= (uint)ProcessResourceSet.ModuleName; }
        }
        #endregion

        /// <summary>
        /// The product name.
        /// </summary>
        #region ProductName Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="ProductName", IsRequired=false, Order=10)]
        public String ProductName
        {
            get { return m_ProductName;}
            set { m_ProductName = value; m_encodingMask |= (uint)ProcessResourceSet.ProductName; }
        }
        #endregion

        /// <summary>
        /// The product version.
        /// </summary>
        #region ProductVersion Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="ProductVersion", IsRequired=false, Order=11)]
        public String ProductVersion
        {
            get { return m_ProductVersion;}
            set { m_ProductVersion = value; m_encodingMask |= (uint)ProcessResourceSet.ProductVersion; }
        }
        #endregion

        /// <summary>
        /// The file version.
        /// </summary>
        #region FileVersion Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="FileVersion", IsRequired=false, Order=12)]
        public String FileVersion
        {
            get { return m_FileVersion;}
            set { m_FileVersion = value; m_encodingMask |= (uint)ProcessResourceSet.FileVersion; }
        }
        #endregion

        /// <summary>
        /// The file description.
        /// </summary>
        #region Description Property
        [System.Runtime.Serialization.DataMemberAttribute(Name="Description", IsRequired=false, Order=13)]
        public String Description
        {
            get { return m_Description;}
            set { m_Description = value; m_encodingMask |= (uint)ProcessResourceSet.Description; }
        }
        #endregion

        /// <summary>
        /// Returns true if the StartTime property was set during an encode/decode operation.
        /// </summary>
        public bool IsStartTimeSet()
        {
            // The bit reports whether the field was marked present by a setter or by a decoded
            // mask. It does not report whether the value is non-null.
            return (m_encodingMask & (uint)ProcessResourceSet.StartTime) != 0;
        }

        /// <summary>
        /// Flags the StartTime property as unset.
        /// </summary>
        public void UnsetStartTime()
        {
            // The bit is cleared and the value is reset together, so a copy or comparison never
            // carries a stale value for a field that is flagged as absent.
            m_encodingMask &= ~(uint)ProcessResourceSet.StartTime;
            m_StartTime = null;
        }

        /// <summary>
        /// Returns true if the User property was set during an encode/decode operation.
        /// </summary>
        public bool IsUserSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.User) != 0;
        }

        /// <summary>
        /// Flags the User property as unset.
        /// </summary>
        public void UnsetUser()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.User;
            m_User = null;
        }

        /// <summary>
        /// Returns true if the ModuleName property was set during an encode/decode operation.
        /// </summary>
        public bool IsModuleNameSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.ModuleName) != 0;
        }

        /// <summary>
        /// Flags the ModuleName property as unset.
        /// </summary>
        public void UnsetModuleName()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.ModuleName;
            m_ModuleName = null;
        }

        /// <summary>
        /// Returns true if the ProductName property was set during an encode/decode operation.
        /// </summary>
        public bool IsProductNameSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.ProductName) != 0;
        }

        /// <summary>
        /// Flags the ProductName property as unset.
        /// </summary>
        public void UnsetProductName()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.ProductName;
            m_ProductName = null;
        }

        /// <summary>
        /// Returns true if the ProductVersion property was set during an encode/decode operation.
        /// </summary>
        public bool IsProductVersionSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.ProductVersion) != 0;
        }

        /// <summary>
        /// Flags the ProductVersion property as unset.
        /// </summary>
        public void UnsetProductVersion()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.ProductVersion;
            m_ProductVersion = null;
        }

        /// <summary>
        /// Returns true if the FileVersion property was set during an encode/decode operation.
        /// </summary>
        public bool IsFileVersionSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.FileVersion) != 0;
        }

        /// <summary>
        /// Flags the FileVersion property as unset.
        /// </summary>
        public void UnsetFileVersion()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.FileVersion;
            m_FileVersion = null;
        }

        /// <summary>
        /// Returns true if the Description property was set during an encode/decode operation.
        /// </summary>
        public bool IsDescriptionSet()
        {
            return (m_encodingMask & (uint)ProcessResourceSet.Description) != 0;
        }

        /// <summary>
        /// Flags the Description property as unset.
        /// </summary>
        public void UnsetDescription()
        {
            m_encodingMask &= ~(uint)ProcessResourceSet.Description;
            m_Description = null;
        }
        #endregion

        #region Public Overridden Members
        /// <summary>
        /// The identifier for the data type.
        /// </summary>
        public virtual ExpandedNodeId TypeId { get { return DataTypeIds.ProcessResource; } }

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId { get { return ObjectIds.ProcessResource_Encoding_DefaultBinary; } }

        /// <summary>
        /// The identifier for the default XML encoding.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId { get { return ObjectIds.ProcessResource_Encoding_DefaultXml; } }

        /// <summary>
        /// Encodes the object into a stream.
        /// </summary>
        /// <param name="encoder">The stream to encode the object into.</param>
        public virtual void Encode(IEncoder encoder)
        {
            // Field names are resolved against this namespace while it is pushed. Every Push must
            // be matched by the PopNamespace at the end.
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            // The mask goes out ahead of every field so the reader knows which optional fields
            // follow. The optional fields must stay in the same order as in Decode, or a reader
            // will take one field's bytes for another's.
            encoder.WriteUInt32("EncodingMask", m_encodingMask);
            // Name through ParentPID are always written and ignore the mask, so Decode always
            // reads them.
            encoder.WriteString("Name", Name);
            encoder.WriteDouble("CpuUsage", CpuUsage);
            encoder.WriteUInt64("Memory", Memory);
            encoder.WriteUInt32("PID", PID);
            encoder.WriteUInt32("ParentPID", ParentPID);
            // Optional fields are written only when their bit is set. With a mask of 5 (StartTime
            // | ModuleName), only StartTime and then ModuleName follow ParentPID.
            if (IsStartTimeSet())
            {
                encoder.WriteDateTime("StartTime", StartTime.GetValueOrDefault());
            }
            if (IsUserSet())
            {
                encoder.WriteString("User", User);
            }
            if (IsModuleNameSet())
            {
                encoder.WriteString("ModuleName", ModuleName);
            }
            if (IsProductNameSet())
            {
                encoder.WriteString("ProductName", ProductName);
            }
            if (IsProductVersionSet())
            {
                encoder.WriteString("ProductVersion", ProductVersion);
            }
            if (IsFileVersionSet())
            {
                encoder.WriteString("FileVersion", FileVersion);
            }
            if (IsDescriptionSet())
            {
                encoder.WriteString("Description", Description);
            }
            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object from a stream.
        /// </summary>
        /// <param name="decoder">The stream to decode the object from.</param>
        public virtual void Decode(IDecoder decoder)
        {
            // This must be the same namespace that Encode pushes, or named lookups such as XML
            // fields will not match.
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            // The mask has to be read before any optional field, because every IsXSet check below
            // tests it. Bits with no matching flag are kept as read and written back out by
            // Encode.
            m_encodingMask = decoder.ReadUInt32("EncodingMask");
            Name = decoder.ReadString("Name");
            CpuUsage = decoder.ReadDouble("CpuUsage");
            Memory = decoder.ReadUInt64("Memory");
            PID = decoder.ReadUInt32("PID");
            ParentPID = decoder.ReadUInt32("ParentPID");
            if (IsStartTimeSet())
            {
                // The setter ORs in a bit that is already set, so the mask read above stays
                // unchanged.
                StartTime = decoder.ReadDateTime("StartTime");
            }
            if (IsUserSet())
            {
                User = decoder.ReadString("User");
            }
            if (IsModuleNameSet())
            {
                ModuleName = decoder.ReadString("ModuleName");
            }
            if (IsProductNameSet())
            {
                ProductName = decoder.ReadString("ProductName");
            }
            if (IsProductVersionSet())
            {
                ProductVersion = decoder.ReadString("ProductVersion");
            }
            if (IsFileVersionSet())
            {
                FileVersion = decoder.ReadString("FileVersion");
            }
            if (IsDescriptionSet())
            {
                Description = decoder.ReadString("Description");
            }
            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if the object is equal to value.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // Returning early on the same reference skips the field-by-field checks.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }
            ProcessResource value = encodeable as ProcessResource;
            // Any null or any object that is not a ProcessResource compares unequal.
            if (value == null)
            {
                return false;
            }
            // The masks are compared first so that the optional checks below can rely on both
            // sides having the same fields set. The values of unset optional fields are never
            // compared.
            if (m_encodingMask != value.m_encodingMask) return false;
            if (!TypeUtils.IsEqual(m_Name, value.m_Name)) return false;
            if (!TypeUtils.IsEqual(m_CpuUsage, value.m_CpuUsage)) return false;
            if (!TypeUtils.IsEqual(m_Memory, value.m_Memory)) return false;
            if (!TypeUtils.IsEqual(m_PID, value.m_PID)) return false;
            if (!TypeUtils.IsEqual(m_ParentPID, value.m_ParentPID)) return false;
            // Only this object's mask is tested here, which is enough because the two masks were
            // found equal above.
            if (IsStartTimeSet() && !TypeUtils.IsEqual(m_StartTime, value.m_StartTime)) return false;
            if (IsUserSet() && !TypeUtils.IsEqual(m_User, value.m_User)) return false;
            if (IsModuleNameSet() && !TypeUtils.IsEqual(m_ModuleName, value.m_ModuleName)) return false;
            if (IsProductNameSet() && !TypeUtils.IsEqual(m_ProductName, value.m_ProductName)) return false;
            if (IsProductVersionSet() && !TypeUtils.IsEqual(m_ProductVersion, value.m_ProductVersion)) return false;
            if (IsFileVersionSet() && !TypeUtils.IsEqual(m_FileVersion, value.m_FileVersion)) return false;
            if (IsDescriptionSet() && !TypeUtils.IsEqual(m_Description, value.m_Description)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the object..
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone already copies every field. The assignments below replace each one
            // with the result of TypeUtils.Clone.
            ProcessResource clone = (ProcessResource)this.MemberwiseClone();
            clone.m_encodingMask = m_encodingMask;
            clone.m_Name = (String)TypeUtils.Clone(m_Name);
            clone.m_CpuUsage = (double)TypeUtils.Clone(m_CpuUsage);
            clone.m_Memory = (ulong)TypeUtils.Clone(m_Memory);
            clone.m_PID = (uint)TypeUtils.Clone(m_PID);
            clone.m_ParentPID = (uint)TypeUtils.Clone(m_ParentPID);
            // The clone takes the same mask as the original, so its optional fields report the
            // same set state.
            clone.m_StartTime = (DateTime?)TypeUtils.Clone(m_StartTime);
            clone.m_User = (String)TypeUtils.Clone(m_User);
            clone.m_ModuleName = (String)TypeUtils.Clone(m_ModuleName);
            clone.m_ProductName = (String)TypeUtils.Clone(m_ProductName);
            clone.m_ProductVersion = (String)TypeUtils.Clone(m_ProductVersion);
            clone.m_FileVersion = (String)TypeUtils.Clone(m_FileVersion);
            clone.m_Description = (String)TypeUtils.Clone(m_Description);
            return clone;
        }
        #endregion

        #region Private Fields
        private String m_Name;
        private double m_CpuUsage;
        private ulong m_Memory;
        private uint m_PID;
        private uint m_ParentPID;
        private DateTime? m_StartTime;
        private String m_User;
        private String m_ModuleName;
        private String m_ProductName;
        private String m_ProductVersion;
        private String m_FileVersion;
        private String m_Description;

        /// <summary>
        /// Each flag is a distinct bit, from 1 up to 64, so a mask with every optional field set is
        /// 127. A new optional field needs the next bit, 128, plus matching handling in Encode,
        /// Decode and IsEqual.
        /// </summary>
        [Flags]
        private enum ProcessResourceSet : int
        {
            StartTime = 1,
            User = 2,
            ModuleName = 4,
            ProductName = 8,
            ProductVersion = 16,
            FileVersion = 32,
            Description = 64,
        }
        #endregion
    }
    #endregion
}
