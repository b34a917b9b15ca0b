using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Landalia.AccessConfigXml;
using TorteRen.Core.Cache;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.UserAccess
{
    /// <summary>
    /// This class handles the access to the  OPC server information model.
    /// The initial access rights are loaded from from *.AccessConfigXml files.
    /// </summary>
    public class TelbeliaUserAccessManager : IUserAccessManager, ITelbeliaUserAccessManager
    {
        #region Private Fields

        /// <summary>
        /// Holds one access info per virtual node id, so nodes without a real Node object are not
        /// rebuilt from the configuration files on every request.
        /// </summary>
        private readonly MemoryCache accessInfoCache;
        private readonly IUserRightsConfigurationManager configurationManager;
        private readonly NormeTra.UaServer.ServerManager serverManager;

        // Access lifetime is configured fixed to 20 seconds.
        private readonly MemoryCacheEntryOptions defaultEntryOptions =
            new MemoryCacheEntryOptions()
                .SetSize(1)
                .SetPriority(CacheItemPriority.Normal)
                .SetSlidingExpiration(TimeSpan.FromSeconds(20.0));

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelbeliaUserAccessManager"/> class.
        /// </summary>
        /// <param name="userRightsConfigurationManager">The configuration manager.</param>
        /// <param name="serverManager">The server manager.</param>
        /// <param name="clock">The clock.</param>
        /// <exception cref="ArgumentNullException">Thrown if one argument is null</exception>
        public TelbeliaUserAccessManager(IUserRightsConfigurationManager userRightsConfigurationManager,
            NormeTra.UaServer.ServerManager serverManager, IClock clock)
        {
            if (clock == null) throw new ArgumentNullException(nameof(clock));
            configurationManager = userRightsConfigurationManager ?? throw new ArgumentNullException(nameof(userRightsConfigurationManager));
            this.serverManager = serverManager ?? throw new ArgumentNullException(nameof(serverManager));

            // Each entry is added with size 1, so SizeLimit caps the cache at 500 node ids. Once
            // the limit is reached, new entries are not stored and their access info is rebuilt on
            // each call.
            accessInfoCache = new MemoryCache(
                new MemoryCacheOptions
                {
                    Clock = new SystemClock(clock),

                    // Fixed set to 500 with respect to ~200 variable tags
                    SizeLimit = 500,
                    ExpirationScanFrequency = TimeSpan.FromMinutes(1),
                }, SimpleLoggerFactory.Instance);
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Determines whether the specified context has access to the specified browse path.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="browseHandle">The browse handle.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, BrowseHandle browseHandle)
        {
            // The dispatch order matters. A real Node is checked first, a VirtualRootFolder is
            // checked through its object node, and an IDataInfo is checked through the cache keyed
            // by NodeId. Any other UserData is allowed.
            switch (browseHandle.UserData)
            {
                case Node node:
                    return HasAccess(context, node, PermissionType.Browse);

                case VirtualRootFolder virtualRootFolder:
                    return HasAccess(context, virtualRootFolder.ObjectNode, PermissionType.Browse);

                case IDataInfo dataInfo:
                    return HasAccess(context, browseHandle.NodeId, dataInfo, PermissionType.Browse);

                default:
                    return true;
            }
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified method handle.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="methodHandle">The method handle.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, MethodHandle methodHandle)
        {
            // Starts as allowed, so a method without a browse Node is judged only by the call node
            // check below.
            var hasExecutableAccess = true;
            if (methodHandle.BrowseHandle?.UserData is Node browseNode)
            {
                // The method itself is not mandatory to be set. It is the hierarchical node path to be checked.
                hasExecutableAccess = HasAccess(context, browseNode, PermissionType.CallMethod);
            }

            var hasCallAccess = methodHandle.UserData is Node callNode ?
                // The directly given node to be accessed is mandatory.
                HasAccess(context, callNode, PermissionType.CallMethod) : true;

            // Both checks must pass. Denying either the browse node or the call node denies the
            // call.
            return hasCallAccess && hasExecutableAccess;
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified node handle.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="nodeHandle">The node handle.</param>
        /// <param name="accessMasks">The access masks.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks)
        {
            // This cast relies on UserAccessMask and PermissionType sharing bit values. A mismatch
            // would grant or deny the wrong rights.
            var permissions = (PermissionType)accessMasks;
            switch (nodeHandle.BrowseHandle.UserData)
            {
                case Node node:
                    return HasAccess(context, node, permissions);

                case VirtualRootFolder virtualRootFolder:
                    return HasAccess(context, virtualRootFolder.ObjectNode, permissions);

                case IDataInfo dataInfo:
                    return HasAccess(context, nodeHandle.NodeId, dataInfo, permissions);

                default:
                    // Falls back to the handle's own UserData only when the browse handle carries
                    // nothing recognised.
                    switch (nodeHandle.UserData)
                    {
                        case Node node:
                            return HasAccess(context, node, permissions);

                        case VirtualRootFolder virtualRootFolder:
                            return HasAccess(context, virtualRootFolder.ObjectNode, permissions);

                        case IDataInfo dataInfo:
                            return HasAccess(context, nodeHandle.NodeId, dataInfo, permissions);

                        default:
                            return true;
                    }
            }
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="nodeHandle">The node handle.</param>
        /// <param name="accessMasks">The access masks.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks)
        {
            return nodeHandle.UserData is Node node
                ? HasAccess(context, node, (PermissionType)accessMasks)
                : true;
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="nodeHandle">The node handle.</param>
        /// <param name="accessMasks">The access masks.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks)
        {
            return nodeHandle.UserData is Node node
                ? HasAccess(context, node, (PermissionType)accessMasks)
                : true;
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="node">The node.</param>
        /// <param name="type">The type.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, Node node, PermissionType type)
        {
            // Requests made internally by the server bypass every rule.
            if (context.IsDefaultServerContext)
            {
                return true;
            }

            // Keep in mind that UA access rules are default deny and more grants are bound together by default.
            if (!(node.Permissions is ITelbeliaNodeAccessInfo))
            {
                // WmRootNode / WmVariablesNode / WmInterfacesNode / and alike for groups where the provider is NOT Landalia.WorkVisual
                return node.Permissions?.HasAccess(type, context.ScopeIds, context.SecurityMode) ?? true;
            }

            // Access for well known folders are set up from AccessConfigXml files for roles provided by the OPC UA server
            // Access for imposter nodes is set up at runtime from underlying xml content.
            var access = UpdatePermissions(node);

            // A null access means the node no longer exposes an ITelbeliaNodeAccessInfo. That case is
            // treated as allowed.
            return access == null || access.HasAccess(type, context.ScopeIds, context.SecurityMode);
        }

        /// <summary>
        /// Determines whether the specified context has access to the specified node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="nodeId">The node identifier.</param>
        /// <param name="dataInfo">The data information.</param>
        /// <param name="type">The type.</param>
        /// <returns>
        /// True indicates that access is allowed
        /// </returns>
        public bool HasAccess(RequestContext context, NodeId nodeId, IDataInfo dataInfo, PermissionType type)
        {
            // A missing dataInfo, or the server's own context, grants access without building any
            // rules.
            if (dataInfo == null || context.IsDefaultServerContext)
            {
                return true;
            }

            var access = GetTelbeliaNodeAccessInfo(nodeId, dataInfo);
            // A null result means no root node could be found for the id. That case is treated as
            // allowed.
            return access == null || access.HasAccess(type, context.ScopeIds, context.SecurityMode);
        }

        /// <summary>
        /// Retrieves the best fitting sample rate for the acquired scope permissions and the variable node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="variableNode">The variable node.</param>
        /// <returns>The maximum frequency the user is allowed to access.</returns>
        public double BestAllowedSampleRate(RequestContext context, VariableNode variableNode)
        {
            if (context.IsDefaultServerContext)
            {
                return variableNode.MinimumSamplingInterval;
            }

            // Nodes not governed by the access configuration keep their declared minimum interval.
            if (!(variableNode.Permissions is ITelbeliaNodeAccessInfo access))
            {
                return variableNode.MinimumSamplingInterval;
            }

            // Takes the same lock that UpdatePermissions holds while it writes, so the permissions
            // are never read half built.
            lock (access.Lock)
            {
                return access.BestAllowedSampleRate(context.ScopeIds, variableNode.MinimumSamplingInterval);
            }
        }

        /// <summary>
        /// Retrieves the best fitting sample rate for the acquired scope permissions and the variable node id.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="nodeId">The node identifier.</param>
        /// <param name="variableInfo">The variable information.</param>
        /// <returns>The maximum frequency the user is allowed to access.</returns>
        public double BestAllowedSampleRate(RequestContext context, NodeId nodeId, IVariableInfo variableInfo)
        {
            if (context.IsDefaultServerContext)
            {
                // MinimumSamplingInterval is a TimeSpan here but a plain double in milliseconds on
                // VariableNode. Both overloads return milliseconds.
                return variableInfo.MinimumSamplingInterval.TotalMilliseconds;
            }

            var access = GetTelbeliaNodeAccessInfo(nodeId, variableInfo);
            return access?.BestAllowedSampleRate(context.ScopeIds, variableInfo.MinimumSamplingInterval.TotalMilliseconds)
                ?? variableInfo.MinimumSamplingInterval.TotalMilliseconds;
        }

        /// <summary>
        /// Updates a nodes permission.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="force">Forces an update of the node permissions when true</param>
        /// <returns>The underlining <see cref="ITelbeliaNodeAccessInfo"/> or null.</returns>
        public ITelbeliaNodeAccessInfo UpdatePermissions(Node node, bool force = false)
        {
            // Only ITelbeliaNodeAccessInfo permissions can be rebuilt. Other permission types are left
            // untouched and null is returned.
            var access = node.Permissions as ITelbeliaNodeAccessInfo;
            if (access == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Permissions is not of type TelbeliaNodeAccessInfo {node.BrowseName.Name}");
                return null;
            }

            lock (access.Lock)
            {
                // Rebuilding happens only for default permissions, when the configuration version
                // has changed, or when forced. Otherwise the existing object is reused.
                if (!access.IsDefault &&
                    access.CurrentAccessConfigVersion == configurationManager.AccessConfigsVersion &&
                    !force)
                {
                    // The permission is already set up with the current configuration files.
                    return access;
                }

                // A node with no path back to RootFolder cannot be matched against browse-path
                // rules, so its current permissions are kept.
                var browsePaths = serverManager.GetReverseBrowsePaths(ObjectIds.RootFolder, node.NodeId);
                if (!browsePaths.Any())
                {
                    return access;
                }

                // A new object is built and swapped in at the end rather than changed in place.
                // The old object stays consistent for readers holding its lock.
                var result = new TelbeliaNodeAccessInfo
                {
                    // Access configuration might have changed since determining the permissions, so the
                    // version stored in the access info might be outdated.
                    CurrentAccessConfigVersion = configurationManager.AccessConfigsVersion
                };

                // Each reverse path becomes a name string such as "Objects/Folder/Var". Every path
                // is matched, so a rule on any path applies.
                var pathList = browsePaths.Select(nameCollection => string.Join("/", nameCollection.Select(d => d.Name)));
                InitializeBrowsePathPermissions(result, pathList);

                if (node.UserData is IVariableAccess variableAccess)
                {
                    InitializeDataAddressPermissions(result, variableAccess.Address);
                }

                // The swap happens inside the lock of the previous object.
                node.Permissions = result;

                return result;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Browse is always granted. Each letter adds a group of rights independently, so "rw"
        /// gives Browse, Read and Write rights, and "" gives Browse alone. The match is
        /// case-sensitive.
        /// </summary>
        private static PermissionType ToPermissionType(string grantedPermissions)
        {
            var permissionType = PermissionType.Browse;
            if (grantedPermissions.Contains("w"))
            {
                permissionType = permissionType | PermissionType.WriteRolePermissions |
                                 PermissionType.Write | PermissionType.WriteHistorized;
            }

            if (grantedPermissions.Contains("r"))
            {
                permissionType = permissionType | PermissionType.Read | PermissionType.ReadRolePermissions |
                                 PermissionType.ReadHistorized;
            }

            if (grantedPermissions.Contains("e"))
            {
                permissionType = permissionType | PermissionType.CallMethod;
            }

            return permissionType;
        }

        /// <summary>
        /// Maps group names from the configuration files to scope ids. Two spellings map to 3, and
        /// any unknown name maps to 1000.
        /// </summary>
        private static uint ToScopeId(string group)
        {
            uint result;
            switch (group)
            {
                case "Operator":
                    result = 4;
                    break;

                case "Observer":
                    result = 5;
                    break;

                case "Anonymous":
                    result = 0;
                    break;

                case "OpcRoleLandaliaTechPackage":
                    result = 102;
                    break;

                case "ConfigureAdmin":
                case "ConfigurationAdmin":
                    result = 3;
                    break;

                case "SecurityAdmin":
                    result = 2;
                    break;

                case "OpcRoleExternalTechPackage":
                    result = 103;
                    break;

                case "PubSubConfigAdmin":
                    result = 101;
                    break;

                default:
                    result = 1000;
                    break;
            }

            return result;
        }

        private ITelbeliaNodeAccessInfo CreateNodeAccessInfo(NodeId rootNodeId, DataAddress dataInfoAddress)
        {
            // For the "opcj" scheme the first element of the address's browse path is dropped
            // before it is appended under the root path.
            var address = dataInfoAddress.Scheme == "opcj"
                ? dataInfoAddress.GetBrowsePath(true).Skip(1).ToArray()
                : dataInfoAddress.GetBrowsePath(true);

            var addressPath = string.Join("/", address.Select(b => b));
            // Produces one path for each route to the root node, each ending with the same address
            // segments.
            List<string> browsePaths = serverManager.GetReverseBrowsePaths(ObjectIds.RootFolder, rootNodeId)
                .Select(root => string.Join("/", root.Select(d => d.Name)) + "/" + addressPath)
                .ToList();
            var result = InitializeBrowsePathPermissions(browsePaths);
            return InitializeDataAddressPermissions(result, dataInfoAddress);
        }

        private ITelbeliaNodeAccessInfo GetTelbeliaNodeAccessInfo(NodeId nodeId, IDataInfo variableInfo)
        {
            // A cached entry is reused only if it was built for the current configuration version.
            // Otherwise it is rebuilt and overwritten.
            if (accessInfoCache.TryGetValue(nodeId, out ITelbeliaNodeAccessInfo access))
            {
                if (access.CurrentAccessConfigVersion == configurationManager.AccessConfigsVersion)
                {
                    return access;
                }
            }

            // Both values are derived from the virtual node id. When no address can be taken from
            // the id, the IDataInfo address is used instead.
            var rootId = DataAddress.GetRootNodeId(nodeId);
            var dataInfoAddress = DataAddress.FromVirtualNodeId(nodeId);

            if (rootId == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"No root node found for {nodeId}!");
                return null;
            }

            if (dataInfoAddress == null)
            {
                dataInfoAddress = variableInfo.Address;
            }

            var nodeAccessInfo = CreateNodeAccessInfo(rootId, dataInfoAddress);
            // Set returns the stored value, so the fresh info is returned whether or not the cache
            // accepts it under its size limit.
            return accessInfoCache.Set(nodeId, nodeAccessInfo, this.defaultEntryOptions);
        }

        private ITelbeliaNodeAccessInfo InitializeBrowsePathPermissions(IEnumerable<string> browsePaths)
        {
            return InitializeBrowsePathPermissions(new TelbeliaNodeAccessInfo(), browsePaths);
        }

        private ITelbeliaNodeAccessInfo InitializeBrowsePathPermissions(ITelbeliaNodeAccessInfo accessInfo, IEnumerable<string> browsePaths)
        {
            lock (accessInfo.Lock)
            {
                // Every rule file is scanned, and every regex key that matches a path contributes
                // all of its pairs. Matching ignores case and is not anchored, so a key also
                // matches part of a path. A path matched by several keys adds their pairs
                // repeatedly.
                var paths =
                    from path in browsePaths
                    from regExPair in
                        from file in configurationManager.UserRightsList.Values
                        from regExPair in file.BrowsePathPermissions
                        where Regex.IsMatch(path, regExPair.Key, RegexOptions.IgnoreCase)
                        select regExPair
                    from pair in regExPair.Value
                    select pair;

                foreach (var (scopeId, type, samplingRate) in paths
                    .Select(p => Tuple.Create(
                        ToScopeId(p.Group),
                        ToPermissionType(p.GrantedPermission),
                        p.MinSamplingRate)))
                {
                    accessInfo.AddPermission(scopeId, type, samplingRate, configurationManager.AccessConfigsVersion);
                }

                // The version is stamped after all pairs are added, so a cache check will not see
                // the new version on a partly built object.
                accessInfo.CurrentAccessConfigVersion = configurationManager.AccessConfigsVersion;
                return accessInfo;
            }
        }

        private ITelbeliaNodeAccessInfo InitializeDataAddressPermissions(ITelbeliaNodeAccessInfo accessInfo, DataAddress address)
        {
            lock (accessInfo.Lock)
            {
                // Same matching as for browse paths, but against the absolute URI of the data
                // address.
                var paths =
                     from regExPair in
                         from file in configurationManager.UserRightsList.Values
                         from regExPair in file.DataAddressPermissions
                         where Regex.IsMatch(address.Uri.AbsoluteUri, regExPair.Key, RegexOptions.IgnoreCase)
                         select regExPair
                     from pair in regExPair.Value
                     select pair;

                foreach (var (scopeId, type, samplingRate) in paths
                    .Select(p => Tuple.Create(
                        ToScopeId(p.Group),
                        ToPermissionType(p.GrantedPermission),
                        p.MinSamplingRate)))
                {
                    accessInfo.AddPermission(scopeId, type, samplingRate, configurationManager.AccessConfigsVersion);
                }

                accessInfo.CurrentAccessConfigVersion = configurationManager.AccessConfigsVersion;
                return accessInfo;
            }
        }


        #endregion Private Methods
    }
}
