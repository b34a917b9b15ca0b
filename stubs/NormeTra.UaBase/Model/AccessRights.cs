// Stand-in for the OPC UA SDK (NormeTra.UaBase): node permissions (PermissionType, scopes, INodeAccessInfo, NodeAccessInfo).
using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    // Ten rights, 0x3FF = all (the project seeds AdminAll with 0x3FF and other users with 9 = AttrReadable | Browseable).
    // The second family of names are the same bits under the names 006 uses; UserAccessMask (NormeTra.UaServer) shares them.
    [Flags]
    public enum PermissionType : uint
    {
        None = 0,
        AttrReadable = 0x1,
        Readable = 0x2,
        Writable = 0x4,
        Browseable = 0x8,
        HistoryReadable = 0x10,
        HistoryInsert = 0x20,
        HistoryModify = 0x40,
        HistoryDelete = 0x80,
        EventReadable = 0x100,
        AttrWritable = 0x200,
        Observation = AttrReadable | Readable | Browseable | HistoryReadable | EventReadable,
        Operation = Observation | Writable,
        AllPermissions = 0x3FF,

        Browse = Browseable,
        Read = Readable,
        Write = Writable,
        Call = Writable,
        CallMethod = Writable,
        ReadRolePermissions = AttrReadable,
        WriteRolePermissions = AttrWritable,
        SetAttribute = AttrWritable,
        ReadHistorized = HistoryReadable,
        WriteHistorized = HistoryInsert | HistoryModify | HistoryDelete
    }

    public enum WellKnownScopes : uint
    {
        AdminAll = 100
    }

    public interface INodeAccessInfo
    {
        bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds, MessageSecurityMode securityMode);
        bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds);
        bool HasAccess(MessageSecurityMode securityMode);
    }

    // Unix-like rights: the owner scope, the group scope and everybody else.
    public class NodeAccessInfo : INodeAccessInfo
    {
        public NodeAccessInfo(PermissionType ownerPermissions, PermissionType groupPermissions, PermissionType otherPermissions, uint ownerScope, uint groupScope)
        {
            OwnerPermissions = ownerPermissions;
            GroupPermissions = groupPermissions;
            OtherPermissions = otherPermissions;
            OwnerScope = ownerScope;
            GroupScope = groupScope;
            MinimumSecurityMode = MessageSecurityMode.None;
        }

        public PermissionType OwnerPermissions { get; set; }
        public PermissionType GroupPermissions { get; set; }
        public PermissionType OtherPermissions { get; set; }
        public uint OwnerScope { get; set; }
        public uint GroupScope { get; set; }
        public MessageSecurityMode MinimumSecurityMode { get; set; }

        public bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds, MessageSecurityMode securityMode)
        {
            if (!HasAccess(securityMode))
            {
                return false;
            }
            PermissionType granted = OtherPermissions;
            if (scopeIds != null)
            {
                if (scopeIds.Contains((uint)WellKnownScopes.AdminAll))
                {
                    return true;
                }
                if (scopeIds.Contains(OwnerScope))
                {
                    granted |= OwnerPermissions;
                }
                if (scopeIds.Contains(GroupScope))
                {
                    granted |= GroupPermissions;
                }
            }
            return (granted & requiredPermissions) == requiredPermissions;
        }

        public bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds)
        {
            return HasAccess(requiredPermissions, scopeIds, MinimumSecurityMode);
        }

        public bool HasAccess(MessageSecurityMode securityMode)
        {
            return securityMode >= MinimumSecurityMode;
        }
    }
}
