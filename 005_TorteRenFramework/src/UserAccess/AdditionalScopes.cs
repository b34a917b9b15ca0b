/*
 * Scope ids beyond the well-known ones, numbered from 100, with Unknown at 1000.
 */
namespace TorteRen.Framework.UserAccess
{
    public enum AdditionalScopes
    {
        LandaliaConnect = 100,
        PubSubConfigAdmin = 101,
        OpcRoleLandaliaTechPackage = 102,
        OpcRoleExternalTechPackage = 103,
        Unknown = 1000
    }
}
