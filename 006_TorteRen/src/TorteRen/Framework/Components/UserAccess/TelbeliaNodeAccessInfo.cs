using TorteRen.Framework;
using TorteRen.Framework.UserAccess;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.UserAccess
{
    /// <summary>
    /// Implements <see cref="ITelbeliaNodeAccessInfo"/>.  Handles roles (and role-based sample rates) derived...
    /// </summary>
    public class TelbeliaNodeAccessInfo: ITelbeliaNodeAccessInfo, INodeAccessInfo
    {
        #region fields

        private readonly IDictionary<uint, PermissionType> permissions = new Dictionary<uint, PermissionType>();
        private readonly IDictionary<uint, int> sampleRates = new Dictionary<uint, int>();

        #endregion fields

        #region constructors

        /// <summary>Initializes a new instance of <see cref="TelbeliaNodeAccessInfo"/>.</summary>
        public TelbeliaNodeAccessInfo()
        {
            // The public constructor seeds the AdminAll entry, unlike the default instance.
            IsDefault = false;
            ResetPermissions();
            PermissionsOther = (PermissionType)9;
        }

        /// <summary>Initializes a new instance of <see cref="TelbeliaNodeAccessInfo"/>.</summary>
        /// <param name="isDefault">Specifies is this instance is the default one or not.</param>
        private TelbeliaNodeAccessInfo(bool isDefault)
        {
            // The default instance skips ResetPermissions, so its dictionaries start empty. Access
            // is then granted only through PermissionsOther or an AdminAll scope.
            IsDefault = isDefault;
            PermissionsOther = (PermissionType)9;
        }

        #endregion constructors

        #region members

        /// <summary>Returns whether the requested access is allowed using the >specified scopes.</summary>
        /// <param name="requiredPermissions">The permissions requested.</param>
        /// <param name="scopeIds">The scopes used to check the access.</param>
        /// <param name="securityMode">The securityMode (not used).</param>
        /// <returns>Is access allowed.</returns>
        public bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds, MessageSecurityMode securityMode)
        {
            lock (Lock)
            {
                // One scope whose flags contain every required bit is enough; scopes are not
                // combined. The loop returns on the first match.
                foreach (uint scopeId in scopeIds.Where(scopeId => permissions.ContainsKey(scopeId) && (permissions[scopeId] & requiredPermissions) == requiredPermissions))
                {
                    return true;
                }
            }
            // This fallback applies to every caller, whatever scopes they hold, and is read
            // outside the lock.
            if ((requiredPermissions & PermissionsOther) == requiredPermissions)
            {
                return true;
            }
            // AdminAll in the caller's scopes grants access even when this instance has no entry
            // for it, as with the default instance.
            return scopeIds.Contains((uint)WellKnownScopes.AdminAll);
        }

        /// <summary>Returns whether the requested access is allowed using the >specified scopes.</summary>
        /// <param name="requiredPermissions">The permissions requested.</param>
        /// <param name="scopeIds">The scopes used to check the access.</param>
        /// <returns>Is access allowed.</returns>
        public bool HasAccess(PermissionType requiredPermissions, IList<uint> scopeIds)
        {
            // The security mode is ignored by the three-argument overload, so None has no effect
            // on the result.
            return HasAccess(requiredPermissions, scopeIds, MessageSecurityMode.None);
        }

        /// <summary>Returns whether the requested security mode is allowed using the specified scopes.</summary>
        /// <param name="securityMode">The securit mode.</param>
        /// <returns>Is access allowed.</returns>
        public bool HasAccess(MessageSecurityMode securityMode)
        {
            // Every security mode is accepted; only permissions and scopes limit access.
            return true;
        }

        /// <summary>Returns whether this is the default instance.</summary>
        public bool IsDefault { get; }

        /// <summary>
        /// Gets a readonly dictionary containing the user's permissions by scope (e.g. for all OPC nodes).
        /// </summary>
        public IDictionary<uint, PermissionType> Permissions
        {
            get
            {
                lock (Lock)
                {
                    // ReadOnlyDictionary wraps the live dictionary rather than copying it, so
                    // later changes show through it. The lock covers only the creation of the
                    // wrapper.
                    return new ReadOnlyDictionary<uint, PermissionType>(permissions);
                }
            }
        }

        /// <summary>
        /// Gets a readonly dictionary containing the minimum sample rates (in ms) by scope (e.g. for all OPC nodes).
        /// </summary>
        public IDictionary<uint, int> SampleRates => new ReadOnlyDictionary<uint, int>(sampleRates);

        /// <summary>Get best sample rate (in ms) by scope (e.g. for all OPC nodes).</summary>
        /// <param name="scopeIds">Available scope IDs.</param>
        /// <param name="defaultMinSampleRate">Default sample rate (in ms) if no best rate found.</param>
        /// <returns>
        /// Returns best (smallest) sample rate (in ms) or defaultMinSampleRate if no sample rate
        /// found by scopeIds.
        /// </returns>
        public double BestAllowedSampleRate(IList<uint> scopeIds, double defaultMinSampleRate)
        {
            // The result is never faster than defaultMinSampleRate and never slower than 60000 ms
            // unless the default is higher. The 60000 entry keeps Min from throwing when no scope
            // matches. Example: matched rates 500 and 1000 with default 250 give max(500, 250) =
            // 500; no match with default 250 gives 60000.
            return System.Math.Max(
                scopeIds
                    .Where(id => SampleRates.ContainsKey(id))
                    .Select(u => (double)SampleRates[u])
                    .Concat(new[] { 60000d })
                    .Min(),
                defaultMinSampleRate);
        }

        /// <summary>Adds a permission for specified well known scope.</summary>
        /// <param name="scope">Scope.</param>
        /// <param name="permission">Permissions.</param>
        /// <param name="minSampleRate">Miniaml sample rate (in ms).</param>
        /// <param name="accessConfigVersion">Version of TelbeliaAccessManagement data.</param>
        public void AddPermission(WellKnownScopes scope, PermissionType permission, int minSampleRate, int accessConfigVersion)
        {
            AddPermission((uint)scope, permission, minSampleRate, accessConfigVersion);
        }

        /// <summary>Adds a permission for specified well additional scope.</summary>
        /// <param name="scope">Scope.</param>
        /// <param name="permission">Permissions.</param>
        /// <param name="minSampleRate">Miniaml sample rate in ms.</param>
        /// <param name="accessConfigVersion">Version of TelbeliaAccessManagement data.</param>
        public void AddPermission(AdditionalScopes scope, PermissionType permission, int minSampleRate, int accessConfigVersion)
        {
            AddPermission((uint)scope, permission, minSampleRate, accessConfigVersion);
        }

        /// <summary>Adds a permission for specified scope.</summary>
        /// <param name="scope">Scope.</param>
        /// <param name="permission">Permissions.</param>
        /// <param name="minSampleRate">Miniaml sample rate (in ms).</param>
        /// <param name="accessConfigVersion">Version of TelbeliaAccessManagement data.</param>
        public void AddPermission(uint scope, PermissionType permission, int minSampleRate, int accessConfigVersion)
        {
            lock (Lock)
            {
                if (permissions.ContainsKey(scope))
                {
                    // Flags for a scope are only ever added here; removing any requires
                    // ResetPermissions.
                    permissions[scope] |= permission;
                }
                else
                {
                    permissions[scope] = permission;
                }
                if (sampleRates.ContainsKey(scope))
                {
                    // The faster rate wins, so a later, slower entry cannot loosen a scope.
                    // Example: the stored rate is 200 and 1000 is added, so 200 stays.
                    sampleRates[scope] = System.Math.Min(sampleRates[scope], minSampleRate);
                }
                else
                {
                    sampleRates[scope] = minSampleRate;
                }
            }
            // This is set outside the lock, so the last caller wins.
            this.CurrentAccessConfigVersion = accessConfigVersion;
        }

        /// <summary>
        /// Resets permissions.
        /// <remarks>Default after reset: AdminAll (100) with all permissions (0x3FF).</remarks>
        /// </summary>
        public void ResetPermissions()
        {
            lock (Lock)
            {
                permissions.Clear();
                sampleRates.Clear();
                // Reset leaves AdminAll as the only entry, holding every flag in 0x3FF.
                permissions.Add((uint)WellKnownScopes.AdminAll, (PermissionType)0x3FF);
                // With rate 0, an AdminAll caller gets defaultMinSampleRate from
                // BestAllowedSampleRate, because the max with the default is taken.
                sampleRates.Add((uint)WellKnownScopes.AdminAll, 0);
            }
        }

        /// <summary>
        /// Permissions when no scopes are defined in definition file of SignXmlConfig.
        /// Default for OPC Router definition file: no scopes defined, so all access is granted.
        /// LANDALIA.OpcVariables definition file contains scopes, so default is no acess.
        /// </summary>
        public PermissionType PermissionsOther { get; set; }

        /// <summary>Gets a default instance of <see cref="TelbeliaNodeAccessInfo"></see>.</summary>
        public static ITelbeliaNodeAccessInfo Default { get; } = new TelbeliaNodeAccessInfo(true);

        /// <summary>Gets or sets actual LANDALIA Opc Merker Access version read at last permission cache refresh.</summary>
        public int CurrentAccessConfigVersion { get; set; }= -1;

        /// <summary>A locker to protect permission changes.</summary>
        public object Lock { get;  } = new object();

        #endregion members
    }
}
