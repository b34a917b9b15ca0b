/*
 * Defines two immutable published dataset descriptions on top of PublishedDataSetDefinition. The
 * event definition holds a notifier node, a content filter, selected event fields paired by
 * position with message field names, and a look-back day count. The abstract file definition holds
 * a chunk size, a compression strategy and a hash algorithm. Both extend the base equality and
 * hash with their own values.
 */
namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    using JetBrains.Annotations;
    using Configuration;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using NormeTra.UaBase;

    public class PublishedEventsDefinition : PublishedDataSetDefinition, IEquatable<PublishedEventsDefinition>
    {
        /// <summary>
        /// Notifier, filter, selected fields and field names throw ArgumentNullException when null;
        /// daysToPast is stored as given and is 0 when omitted.
        /// </summary>
        public PublishedEventsDefinition([NotNull] Uri opcServerUri, [NotNull] NodeId id, [NotNull] string name, [NotNull] IEnumerable<PubSubConnectionDefinition> connections, [NotNull] NodeId notifier, [NotNull] ContentFilter filter, [NotNull] IEnumerable<SimpleAttributeOperand> selectedFields, [NotNull] IEnumerable<string> fieldNames, int daysToPast = 0)
        : base(opcServerUri, id, name, connections)
        {
            this.Notifier = notifier ?? throw new ArgumentNullException(nameof(notifier));
            this.Filter = filter ?? throw new ArgumentNullException(nameof(filter));
            this.SelectedFields = selectedFields ?? throw new ArgumentNullException(nameof(selectedFields));
            this.FieldNames = fieldNames ?? throw new ArgumentNullException(nameof(fieldNames));
            this.DaysToPast = daysToPast;
        }

        public bool Equals(PublishedEventsDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality requires matching base parts, day count and notifier, filters equal by
            // IsEqual, and the same field names in the same order.
            return base.Equals(other) && DaysToPast == other.DaysToPast && Notifier?.Equals(other.Notifier) == true && Filter?.IsEqual(other.Filter) == true && this.FieldNames?.SequenceEqual(other.FieldNames ?? Array.Empty<string>()) == true;
        }

        public int DaysToPast { get; }

        public IEnumerable<string> FieldNames { get; }
        public ContentFilter Filter { get; }
        public NodeId Notifier { get; }
        public IEnumerable<SimpleAttributeOperand> SelectedFields { get; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type check means an instance of a derived class never equals a
            // plain PublishedEventsDefinition through this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((PublishedEventsDefinition)obj);
        }

        /// <summary>
        /// Try to find the fieldname for a given browse path segment.
        /// </summary>
        /// <param name="browseName">The browse name to lookup.</param>
        /// <param name="defaultName">The default return value, in case the field could no be found.</param>
        /// <returns>The fieldname of the message.</returns>
        public string FindMessageFieldName(string browseName, string defaultName = null)
        {
            // Pairs each selected field with the field name at the same position; Zip stops at the
            // shorter sequence. Each pair's dotted browse path is compared exactly with
            // browseName, and the first match wins. With no match, or a null name in the match,
            // the result is defaultName, or browseName when that is null too. For example, a path
            // Severity paired with "sev" maps "Severity" to "sev", while an unmatched "Message"
            // with no default returns "Message".
            return this.SelectedFields
                .Zip(
                    this.FieldNames,
                    (selectedField, name) => new
                    {
                        Name = CreateBrowsePath(selectedField.BrowsePath),
                        FieldName = name
                    })
                .Where(arg => arg.Name == browseName)
                .Select(arg => arg.FieldName)
                .FirstOrDefault() ?? defaultName ?? browseName;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds with the day count, then mixes in the notifier hash, the filter's element
                // count, an order-dependent fold of each element's filter operator and an
                // order-dependent fold of the field names, treating null parts as 0. The result is
                // then combined with the base hash.
                var hashCode = this.DaysToPast;
                hashCode = (hashCode * 397) ^ (this.Notifier != null ? this.Notifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.Filter != null ? this.Filter.Elements.Count : 0);

                hashCode = (hashCode * 397) ^ (this.Filter != null ? this.Filter.Elements.Aggregate(0, (hc, s) => (hc * 397) ^ (s != null ? s.FilterOperator.GetHashCode() : 0)) : 0);
                hashCode = (hashCode * 397) ^ (this.FieldNames != null ? this.FieldNames.Aggregate(0, (hc, s) => (hc * 397) ^ (s != null ? s.GetHashCode() : 0)) : 0);
                return (base.GetHashCode() * 397) ^ hashCode;
            }
        }

        /// <summary>
        /// Joins segment names with dots, so segments Event and Time give "Event.Time", and an
        /// empty path gives an empty string. A dot is added only once the builder is non-empty, so
        /// "" followed by "Time" yields "Time".
        /// </summary>
        private static string CreateBrowsePath(QualifiedNameCollection browsePath)
        {
            if (browsePath.Count == 0)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            foreach (var segment in browsePath)
            {
                sb.Append(sb.Length == 0 ? segment.Name : "." + segment.Name);
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Base for file dataset definitions: chunk size, compression strategy and hash algorithm are
    /// set once here and are added to the base fields in equality and hashing.
    /// </summary>
    public abstract class PublishedFileDefinitionBase : PublishedDataSetDefinition, IEquatable<PublishedFileDefinitionBase>
    {
        protected PublishedFileDefinitionBase(
            Uri opcServerUri,
            NodeId nodeId,
            string name,
            IEnumerable<PubSubConnectionDefinition> connections,
            Landalia.UaLandaliaManagement.CompressionStrategy compress,
            Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm hashAlgorithm,
            int chunkSize)
            : base(opcServerUri, nodeId, name, connections)
        {
            this.CompressStrategy = compress;
            this.HashAlgorithm    = hashAlgorithm;
            this.ChunkSize        = chunkSize;
        }

        public int ChunkSize { get; }

        public Landalia.UaLandaliaManagement.CompressionStrategy CompressStrategy { get; }

        public HashAlgorithm HashAlgorithm { get; }

        public bool Equals(PublishedFileDefinitionBase other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return base.Equals(other) && this.ChunkSize == other.ChunkSize && this.CompressStrategy == other.CompressStrategy && this.HashAlgorithm == other.HashAlgorithm;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((PublishedFileDefinitionBase)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ChunkSize;
                // The compression strategy and hash algorithm are folded in by their integer
                // values, after the base hash and chunk size.
                hashCode = (hashCode * 397) ^ (int)this.CompressStrategy;
                hashCode = (hashCode * 397) ^ (int)this.HashAlgorithm;
                return hashCode;
            }
        }
    }
}
