using TorteRen.Framework.UserAccess;

namespace TorteRen.Framework.Components.UserAccess
{
    /// <summary>
    /// Roles of server clients by their scope: the publisher logs on with the LandaliaConnect scope.
    /// </summary>
    public static class TelbeliaRole
    {
        public const AdditionalScopes Publisher = AdditionalScopes.LandaliaConnect;
    }
}
