/*
 * Per-node access data: permissions and minimum sample rates held by uint scope id, a lock object,
 * a default marker and the access-configuration version. Permissions are added per scope from
 * either scope enum or a raw id, and can be reset.
 */
using System.Collections.Generic;
using NormeTra.UaBase;

namespace TorteRen.Framework.UserAccess
{
    public interface ITelbeliaNodeAccessInfo : INodeAccessInfo
    {
        int CurrentAccessConfigVersion { get; set; }
        bool IsDefault { get; }
        object Lock { get; }
        IDictionary<uint, PermissionType> Permissions { get; }
        IDictionary<uint, int> SampleRates { get; }

        void AddPermission(WellKnownScopes scope, PermissionType permission, int minSampleRate, int accessConfigVersion);
        void AddPermission(AdditionalScopes scope, PermissionType permission, int minSampleRate, int accessConfigVersion);
        void AddPermission(uint scope, PermissionType permission, int minSampleRate, int accessConfigVersion);
        double BestAllowedSampleRate(IList<uint> scopeIds, double defaultMinSampleRate);
        void ResetPermissions();
    }
}
