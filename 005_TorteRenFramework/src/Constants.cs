using TorteRen.Core.Configuration;

namespace TorteRen.Framework
{
    /// <summary>Platform masks that select the application a source depends on.</summary>
    internal static class Constants
    {
        internal static class PlatformFlags
        {
            public const KrcPlatformType Kss = KrcPlatformType.KssWin | KrcPlatformType.KssLx;
            public const KrcPlatformType Gx2 = KrcPlatformType.RoX;
        }
    }
}
