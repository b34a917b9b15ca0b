namespace TorteRen.Framework.Components.KSS.SourceProfiles
{
    using System;
    using TorteRen.Framework.DataSource.Event;
    using JetBrains.Annotations;

    /// <summary>
    /// Event source profile for controller messages, addressed under the krcMessage scheme.
    /// </summary>
    public class KrcMessageSourceProfile : EventSourceProfile
    {
        public KrcMessageSourceProfile()
            : base(new Uri("krcMessage://"), "KrcMessage")
        {
            this.Application = AppDependency.None;
            this.OperatingSystem = OsDependency.None;
        }

        /// <summary>
        /// Shared instance, created when the type is first used.
        /// </summary>
        public static readonly KrcMessageSourceProfile Instance = new KrcMessageSourceProfile();
    }
}
