/*
 * Holds the settings of a triggered file: the state machine node, the trigger method node and its
 * string arguments, the trigger interval, a retry count and delay, and whether the file is deleted
 * after transfer. Compression, hash and chunk size pass to the base class. Instances are immutable
 * and compare by value, and Equals and GetHashCode cover the same seven fields on top of the base
 * class's equality. The input arguments are compared element by element, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    public class PublishedTriggeredFileDefinition : PublishedFileDefinitionBase, IEquatable<PublishedTriggeredFileDefinition>
    {
        public PublishedTriggeredFileDefinition(
            [NotNull] 
            Uri             opcServerUri,
            [NotNull] 
            NodeId          id,
            [NotNull] 
            string          name,
            [NotNull] 
            IEnumerable<PubSubConnectionDefinition> connections,
            [NotNull] 
            NodeId          stateMachineId,
            [NotNull] 
            NodeId          triggerMethodId,
            [NotNull] 
            string[]        inputArguments,
            bool     deleteAfterTransfer,
            HashAlgorithm   hashAlgorithm,
            CompressionStrategy  compress,
            int             chunkSize,
            TimeSpan        triggerInterval,
            int             retryCount,
            TimeSpan        retryDelay) : base(opcServerUri, id, name, connections, compress, hashAlgorithm, chunkSize)
        {
            // stateMachineId, triggerMethodId and inputArguments throw ArgumentNullException when
            // null, while retryCount and the TimeSpans are stored without range checks. The array
            // reference is stored as given, so later changes the caller makes to its elements show
            // through InputArguments and alter the results of Equals and GetHashCode.
            StateMachineId      = stateMachineId ?? throw new ArgumentNullException(nameof(stateMachineId));
            TriggerMethodId     = triggerMethodId ?? throw new ArgumentNullException(nameof(triggerMethodId));
            InputArguments      = inputArguments ?? throw new ArgumentNullException(nameof(inputArguments));
            DeleteAfterTransfer = deleteAfterTransfer;
            TriggerInterval     = triggerInterval;
            RetryCount          = retryCount;
            RetryDelay          = retryDelay;
        }

        /// <summary>
        /// Convenience overload: the file is kept after transfer, with MD5 hashing, Auto
        /// compression and 16 * 1024 = 16384-byte chunks. The hash and compression arguments come
        /// in the opposite order to the file definition's constructor.
        /// </summary>
        public PublishedTriggeredFileDefinition(
            [NotNull]
            Uri             opcServerUri,
            [NotNull]
            NodeId          id,
            [NotNull]
            string          name,
            [NotNull]
            IEnumerable<PubSubConnectionDefinition> connections,
            [NotNull]
            NodeId          stateMachineId, 
            [NotNull] 
            NodeId          triggerMethodId,
            [NotNull] 
            string[]        inputArguments,
            TimeSpan        triggerInterval,
            int             retryCount,
            TimeSpan        retryDelay) 
            : this(opcServerUri, id, name, connections, stateMachineId, triggerMethodId, inputArguments, false, HashAlgorithm.MD5, CompressionStrategy.Auto, 16*1024, triggerInterval, retryCount, retryDelay)
        {}

        public bool Equals(PublishedTriggeredFileDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            // Identity short-circuits before base.Equals. The constructors reject nulls, so
            // StateMachineId, TriggerMethodId and InputArguments are non-null here, and the direct
            // .Equals calls depend on that. InputArguments must match element by element in the
            // same order: ["a","b"] equals ["a","b"] but not ["b","a"]. Under the ?? fallbacks, a
            // null array on this side gives false, and a null array on the other side is compared
            // as empty.
            return ReferenceEquals(this, other) || (base.Equals(other)                                                    && 
                                                    StateMachineId.Equals(other.StateMachineId)                           &&
                                                    TriggerMethodId.Equals(other.TriggerMethodId)                         &&
                                                    (InputArguments?.SequenceEqual(other.InputArguments ?? Array.Empty<string>())??false) &&
                                                    DeleteAfterTransfer.Equals(other.DeleteAfterTransfer)                 &&
                                                    TriggerInterval == other.TriggerInterval                              &&
                                                    RetryCount == other.RetryCount && RetryDelay == other.RetryDelay);
        }

        public string[] InputArguments { get; }

        public int RetryCount { get; }

        public bool DeleteAfterTransfer { get; }

        public TimeSpan RetryDelay { get; }

        public NodeId StateMachineId { get; }

        public TimeSpan TriggerInterval { get; }

        public NodeId TriggerMethodId { get; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Requires the exact runtime type, so an instance of a derived type never equals this
            // one, which keeps Equals symmetric.
            return ReferenceEquals(this, obj) || (obj.GetType() == GetType() 
                                        && Equals((PublishedTriggeredFileDefinition)obj));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Fields are folded in by multiplying by 397 and then XORing, inside unchecked so
                // overflow wraps. Each NodeId falls back to 0 when null.
                int hashCode = StateMachineId != null ? StateMachineId.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (TriggerMethodId != null ? TriggerMethodId.GetHashCode() : 0);
                // The array is hashed by its own fold seeded with 0, so order matters. For
                // ["a","b"] the fold gives 0*397 ^ h(a) = h(a), then h(a)*397 ^ h(b). Null
                // elements contribute 0.
                hashCode = (hashCode * 397) ^ (InputArguments != null ? InputArguments.Aggregate(0, (hc, s) => hc *397 ^ (s != null ? s.GetHashCode() : 0)) : 0); 
                hashCode = (hashCode * 397) ^ DeleteAfterTransfer.GetHashCode();
                hashCode = (hashCode * 397) ^ TriggerInterval.GetHashCode();
                hashCode = (hashCode * 397) ^ RetryCount.GetHashCode();
                hashCode = (hashCode * 397) ^ RetryDelay.GetHashCode();
                return (base.GetHashCode() * 397) ^ hashCode;
            }
        }
    }
}
