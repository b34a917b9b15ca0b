/*
 * Describes one disk partition as an encodeable structure with three strings and two unsigned
 * 64-bit byte counts. Initialize sets the strings to null and the sizes to zero, both from the
 * constructor and before data-contract deserialization. Encode and Decode move Name, VolumeLabel,
 * FileSystem, Size and FreeSpace in that order under the management types namespace. IsEqual and
 * Clone go through TypeUtils for each of the five fields.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaManagement
{
    #region PartitionInformation Class
    /// <summary>A disk partition: name, volume label, file system, size and free space in bytes.</summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class PartitionInformation : IEncodeable, ICloneable
    {
        #region Constructors
        public PartitionInformation()
        {
            Initialize();
        }

        /// <summary>
        /// Data-contract deserialization skips the constructor, so this hook restores the defaults
        /// before the members are read. A member absent from the input keeps null or zero.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The strings start as null rather than empty, so readers of Name, VolumeLabel and
            // FileSystem must allow null.
            m_Name = null;
            m_VolumeLabel = null;
            m_FileSystem = null;
            m_Size = (ulong)0;
            m_FreeSpace = (ulong)0;
        }
        #endregion

        #region Public Properties
        [DataMember(Name = "Name", IsRequired = false, Order = 1)]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [DataMember(Name = "VolumeLabel", IsRequired = false, Order = 2)]
        public string VolumeLabel
        {
            get { return m_VolumeLabel; }
            set { m_VolumeLabel = value; }
        }

        [DataMember(Name = "FileSystem", IsRequired = false, Order = 3)]
        public string FileSystem
        {
            get { return m_FileSystem; }
            set { m_FileSystem = value; }
        }

        /// <summary>
        /// Size and FreeSpace are byte counts held as ulong, so they range from 0 to
        /// 18446744073709551615 and cannot be negative.
        /// </summary>
        [DataMember(Name = "Size", IsRequired = false, Order = 4)]
        public ulong Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        [DataMember(Name = "FreeSpace", IsRequired = false, Order = 5)]
        public ulong FreeSpace
        {
            get { return m_FreeSpace; }
            set { m_FreeSpace = value; }
        }
        #endregion

        #region IEncodeable Members
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.PartitionInformation; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.PartitionInformation_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.PartitionInformation_Encoding_DefaultXml; }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteString("Name", Name);
            encoder.WriteString("VolumeLabel", VolumeLabel);
            encoder.WriteString("FileSystem", FileSystem);
            // The sizes are written as unsigned 64-bit integers. Decode reads them back with
            // ReadUInt64 in the same order, so the two methods must change together.
            encoder.WriteUInt64("Size", Size);
            encoder.WriteUInt64("FreeSpace", FreeSpace);

            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            // Each value is assigned through its property, in the order Encode wrote it.
            Name = decoder.ReadString("Name");
            VolumeLabel = decoder.ReadString("VolumeLabel");
            FileSystem = decoder.ReadString("FileSystem");
            Size = decoder.ReadUInt64("Size");
            FreeSpace = decoder.ReadUInt64("FreeSpace");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // The same instance is equal at once. A null argument, or one that is not a
            // PartitionInformation, is not equal.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PartitionInformation value = encodeable as PartitionInformation;

            if (value == null)
            {
                return false;
            }

            // The fields are checked in declaration order, and the first mismatch returns false.
            if (!TypeUtils.IsEqual(m_Name, value.m_Name)) return false;
            if (!TypeUtils.IsEqual(m_VolumeLabel, value.m_VolumeLabel)) return false;
            if (!TypeUtils.IsEqual(m_FileSystem, value.m_FileSystem)) return false;
            if (!TypeUtils.IsEqual(m_Size, value.m_Size)) return false;
            if (!TypeUtils.IsEqual(m_FreeSpace, value.m_FreeSpace)) return false;

            return true;
        }

        public virtual object Clone()
        {
            // MemberwiseClone copies the string references and the two sizes. The lines below
            // reassign each field from TypeUtils.Clone.
            PartitionInformation clone = (PartitionInformation)this.MemberwiseClone();

            clone.m_Name = (string)TypeUtils.Clone(m_Name);
            clone.m_VolumeLabel = (string)TypeUtils.Clone(m_VolumeLabel);
            clone.m_FileSystem = (string)TypeUtils.Clone(m_FileSystem);
            clone.m_Size = (ulong)TypeUtils.Clone(m_Size);
            clone.m_FreeSpace = (ulong)TypeUtils.Clone(m_FreeSpace);

            return clone;
        }
        #endregion

        #region Private Fields
        private string m_Name;
        private string m_VolumeLabel;
        private string m_FileSystem;
        private ulong m_Size;
        private ulong m_FreeSpace;
        #endregion
    }
    #endregion
}
