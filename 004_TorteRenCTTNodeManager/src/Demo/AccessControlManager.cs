/*
 * Decides whether a request may write, read or execute a node by checking the node's settings
 * against group lists of user names. AddUser fills the groups, and HasAccess reads them. HasAccess
 * first grants access when there are no settings, for the default server context, for an
 * administrator identity, or for a user name in the Root group. Otherwise it tests permission
 * bits. One lock guards all the lists.
 */
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Demo
{
    public class AccessControlManager
    {
        private readonly object lockObj = new object();

        private readonly List<string> administrators;
        private readonly Dictionary<AccessControlGroup, List<string>> groups;

        public AccessControlManager()
        {
            // The Root group's list is the same object as the administrators list, so
            // AddUser(Root, name) makes that name an administrator.
            this.groups = new Dictionary<AccessControlGroup, List<string>>
            {
                [AccessControlGroup.Root] = this.administrators = new List<string>()
            };
        }

        public void AddUser(AccessControlGroup group, string userName)
        {
            lock (this.lockObj)
            {
                if (!this.groups.TryGetValue(group, out var users))
                {
                    // Names are not de-duplicated; adding one twice stores it twice.
                    this.groups[group] =  users = new List<string>();
                }

                users.Add(userName);
            }
        }
        
        public bool HasAccess(RequestContext context, AccessControlSettings settings, UserAccessMask accessMasks)
        {
            if (settings == null) return true;
            if (context.IsDefaultServerContext) return true;
            if (context.UserIdentity != null && context.UserIdentity.IsAdministrator) return true;

            lock (this.lockObj)
            {
                // Only user-name tokens are matched by name; other token types fall through to the
                // non-member bits.
                if (context.UserIdentity?.TokenType == UserTokenType.UserName
                    && this.administrators.Contains(context.UserIdentity.UserName))
                {
                    return true;
                }

                // Non-members get bits 3–5 and members get bits 0–2; for Permissions 0x2C,
                // non-members get 5 and members get 4.
                var permissions = ((uint) settings.Permissions & 0x38) >> 3;
                if (this.groups.TryGetValue(settings.Group, out var users))
                {
                    if (context.UserIdentity?.TokenType == UserTokenType.UserName
                        && users.Contains(context.UserIdentity.UserName))
                    {
                        permissions = (uint) settings.Permissions & 0x7;
                    }
                }

                if ((accessMasks & UserAccessMask.WriteAccess) != 0)
                {
                    if ((permissions & (uint) AccessPermissions.Write) == 0)
                    {
                        return false;
                    }
                }

                if ((accessMasks & UserAccessMask.ReadAccess) != 0)
                {
                    if ((permissions & (uint) AccessPermissions.Read) == 0)
                    {
                        return false;
                    }
                }

                if ((accessMasks & UserAccessMask.Execute) != 0)
                {
                    // Execute requests are checked against the Browse bit.
                    if ((permissions & (uint) AccessPermissions.Browse) == 0)
                    {
                        return false;
                    }
                }

                // An empty access mask passes every check.
                return true;
            }
        }
    }


    public class AccessControlSettings
    {
        public AccessControlGroup Group;
        public AccessPermissions Permissions;
    }
}
