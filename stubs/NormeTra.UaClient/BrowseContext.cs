// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the filter of a browse call (view, direction, reference type, masks, limit).
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public class BrowseContext
    {
        public BrowseContext()
        {
            BrowseDirection = BrowseDirection.Forward;
            ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences;
            IncludeSubtypes = true;
            ResultMask = (uint)BrowseResultMask.All;
        }

        public ViewDescription View { get; set; }
        public BrowseDirection BrowseDirection { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public bool IncludeSubtypes { get; set; }
        public uint NodeClassMask { get; set; }
        public uint ResultMask { get; set; }
        public uint MaxReferencesToReturn { get; set; }
    }
}
