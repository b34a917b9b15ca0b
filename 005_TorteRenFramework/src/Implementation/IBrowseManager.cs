/*
 * Node manager that answers browse and translate requests and exposes a virtual root folder.
 */
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    public interface IBrowseManager : INodeManager, IAdvancedNodeManager
    {
        VirtualRootFolder RootFolder { get; }

        /// <summary>
        /// Returns a continuation point and passes the references out through the list.
        /// </summary>
        ContinuationPoint Browse(
            RequestContext context,
            ContinuationPoint continuationPoint,
            out List<ReferenceDescription> results);

        StatusCode Translate(
            RequestContext context,
            BrowseHandle browseHandle,
            RelativePath path,
            uint index,
            BrowsePathResult result);
    }
}
