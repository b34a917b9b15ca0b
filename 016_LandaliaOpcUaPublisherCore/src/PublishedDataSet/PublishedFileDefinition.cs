/*
 * Holds the settings of a published file: the directory node and file name that locate it, the
 * transmission interval and the two transmit flags. The URI, node id, name, connections,
 * compression, hash and chunk size go to the base class. Instances are immutable and compare by
 * value, and Equals and GetHashCode both layer these five fields on the base class's own equality
 * and hash.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    public class PublishedFileDefinition : PublishedFileDefinitionBase, IEquatable<PublishedFileDefinition>
    {
        /// <summary>
        /// Only dirId and fileName are null-checked here, each throwing ArgumentNullException with
        /// its parameter name. The interval is stored as given, so this constructor does not reject
        /// a zero or negative TimeSpan.
        /// </summary>
        public PublishedFileDefinition(
            [NotNull] Uri                                  opcServerUri,
            [NotNull] NodeId                               nodeId,
            [NotNull] string                               name,
            [NotNull] IEnumerable<PubSubConnectionDefinition> connections,
            [NotNull] NodeId                               dirId,
            [NotNull] string                               fileName,
            TimeSpan                                       interval,
            CompressionStrategy                            compress,
            HashAlgorithm                                  hashAlgorithm,
            int                                            chunkSize,
            bool                                           transmitOnce,
            bool                                           transmitChanges) 
            : base(opcServerUri, nodeId, name, connections, compress, hashAlgorithm, chunkSize)
        {
            DirectoryId           = dirId ?? throw new ArgumentNullException(nameof(dirId));
            FileName              = fileName ?? throw new ArgumentNullException(nameof(fileName));
            TransmissionInterval  = interval;
            TransmitAtLeastOnce   = transmitOnce;
            TransmitOnlyChanges   = transmitChanges;
        }

        /// <summary>
        /// Convenience overload with Auto compression, MD5 hashing and 16 * 1024 = 16384-byte
        /// chunks. Both transmit flags default to true.
        /// </summary>
        public PublishedFileDefinition(
            [NotNull] Uri  opcServerUri,
            [NotNull] NodeId nodeId,
            [NotNull] string name,
            [NotNull] IEnumerable<PubSubConnectionDefinition> connections,
            [NotNull] NodeId  dirId,
            [NotNull] string  fileName,
            TimeSpan          interval,
            bool              transmitOnce = true,
            bool              transmitChanges = true)
         : this(opcServerUri, nodeId, name, connections, dirId, fileName, interval, CompressionStrategy.Auto, HashAlgorithm.MD5, 16 * 1024, transmitOnce, transmitChanges)
        {}

        /// <summary>
        /// Checks run from cheapest to costliest: null, then identity, then the base class's
        /// Equals, then the fields added here. DirectoryId goes through static object.Equals, so
        /// two null ids would count as equal, although the constructor keeps it non-null.
        /// </summary>
        public bool Equals(PublishedFileDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return base.Equals(other) && FileName == other.FileName && TransmissionInterval.Equals(other.TransmissionInterval) && 
                Equals(DirectoryId, other.DirectoryId) && 
                TransmitAtLeastOnce == other.TransmitAtLeastOnce && 
                TransmitOnlyChanges == other.TransmitOnlyChanges;
        }

        public NodeId DirectoryId { get; }

        public string FileName { get; }

        public TimeSpan TransmissionInterval { get; }

        public bool TransmitAtLeastOnce { get; }

        public bool TransmitOnlyChanges { get; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Requires the exact runtime type, so an instance of a derived type never equals a
            // PublishedFileDefinition even when every field matches, which keeps Equals symmetric.
            return ReferenceEquals(this, obj) || (obj.GetType() == GetType() && Equals((PublishedFileDefinition)obj));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field, and
                // unchecked lets the multiplication wrap instead of throwing. For example, if two
                // definitions differ only in TransmitOnlyChanges, the last step XORs in 1 for true
                // and 0 for false, so the two results differ only in the lowest bit.
                int hashCode = FileName != null ? FileName.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ TransmissionInterval.GetHashCode();
                hashCode = (hashCode * 397) ^ (DirectoryId != null ? DirectoryId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TransmitAtLeastOnce.GetHashCode();
                hashCode = (hashCode * 397) ^ TransmitOnlyChanges.GetHashCode();
                return (base.GetHashCode() * 397) ^ hashCode;
            }
        }
    }
}
