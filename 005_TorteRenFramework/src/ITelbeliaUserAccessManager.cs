/*
 * Extends IUserAccessManager with node-level checks. Each check can be asked with a loaded Node or
 * with a NodeId plus its data info, covering sampling-rate limits and permission tests, and
 * UpdatePermissions returns a node's access info, with an optional force flag.
 */
using System;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.UserAccess;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework
{
    public interface ITelbeliaUserAccessManager : IUserAccessManager
    {
        Double BestAllowedSampleRate(RequestContext context, VariableNode variableNode);

        Double BestAllowedSampleRate(RequestContext context, NodeId nodeId, IVariableInfo variableInfo);

        Boolean HasAccess(RequestContext context, Node node, PermissionType type);

        Boolean HasAccess(RequestContext context, NodeId nodeId, IDataInfo dataInfo, PermissionType type);

        ITelbeliaNodeAccessInfo UpdatePermissions(Node node, Boolean force = false);
    }
}
