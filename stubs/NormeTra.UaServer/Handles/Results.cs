// Stand-in for the OPC UA server SDK (NormeTra.UaServer): results, node metadata and continuation points of the node-manager dispatch.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    /// <summary>
    /// Declares result and metadata holders and the continuation points of browsing; a
    /// ContinuationPoint filters references by direction and reference type, and once a page
    /// reaches MaxReferencesToReturn it makes a fresh point with the same settings but without the
    /// unprocessed references or position.
    /// </summary>
    public class DataMonitoringResult
    {
        public StatusCode StatusCode { get; set; }
        public double RevisedSamplingInterval { get; set; }
        public uint RevisedQueueSize { get; set; }
        public ExtensionObject FilterResult { get; set; }
    }

    public class EventMonitoringResult
    {
        public StatusCode StatusCode { get; set; }
        public uint RevisedQueueSize { get; set; }
        public ExtensionObject FilterResult { get; set; }
    }

    public class NodeMetadata
    {
        public NodeId NodeId { get; set; }
        public NodeClass NodeClass { get; set; }
        public QualifiedName BrowseName { get; set; }
        public LocalizedText DisplayName { get; set; }
        public LocalizedText Description { get; set; }
        public ExpandedNodeId TypeDefinitionId { get; set; }
        public NodeId DataTypeId { get; set; }
        public int ValueRank { get; set; }
        public UInt32Collection ArrayDimensions { get; set; }
        public byte AccessLevel { get; set; }
        public byte EventNotifier { get; set; }
        public bool Executable { get; set; }
    }

    /// The state of a browse that is continued page by page (BrowseNext) or step by step (Translate).
    public class ContinuationPoint : IDisposable
    {
        public ContinuationPoint()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; private set; }
        public INodeManager NodeManager { get; set; }
        public BrowseHandle NodeToBrowse { get; set; }
        public ViewHandle View { get; set; }
        public BrowseDescription Settings { get; set; }
        public QualifiedName TargetName { get; set; }
        public uint MaxReferencesToReturn { get; set; }
        public List<ReferenceNode> UnprocessedReferences { get; set; }
        internal ServerManager Server { get; set; }
        internal int Position { get; set; }
        internal bool Disposed { get; private set; }

        /// True when a reference of the type (or a subtype, if asked) in the direction is part of the browse.
        public bool IsReferenceSelected(RequestContext context, NodeId referenceTypeId, bool isForward)
        {
            if (Settings == null)
            {
                return true;
            }

            switch (Settings.BrowseDirection)
            {
                case BrowseDirection.Forward:
                    if (!isForward) return false;
                    break;
                case BrowseDirection.Inverse:
                    if (isForward) return false;
                    break;
            }

            if (NodeId.IsNull(Settings.ReferenceTypeId) || Settings.ReferenceTypeId == referenceTypeId)
            {
                return true;
            }

            if (!Settings.IncludeSubtypes)
            {
                return false;
            }

            ServerManager server = Server ?? context?.Server;
            return server != null && server.TypeManager.IsTypeOf(referenceTypeId, Settings.ReferenceTypeId);
        }

        /// Returns a new continuation point to continue from when the page is full, else null.
        public ContinuationPoint CheckMaxReferences(List<ReferenceDescription> results)
        {
            if (MaxReferencesToReturn == 0 || results == null || results.Count < MaxReferencesToReturn)
            {
                return null;
            }

            return new ContinuationPoint
            {
                NodeManager = NodeManager,
                NodeToBrowse = NodeToBrowse,
                View = View,
                Settings = Settings,
                TargetName = TargetName,
                MaxReferencesToReturn = MaxReferencesToReturn,
                Server = Server
            };
        }

        public void Dispose()
        {
            Disposed = true;
            UnprocessedReferences = null;
        }
    }

    public class HistoryContinuationPoint
    {
        public HistoryContinuationPoint()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; private set; }
    }
}
