#region Using

using TorteRen.Framework.DataSource.Variable;

#endregion

namespace TorteRen.Profinet
{
    /// <summary>
    ///     The profinet variable source profile.
    /// </summary>
    public class ProfinetVariableSourceProfile : VariableSourceProfile
    {
        #region Fields

        /// <summary>
        ///     Gets the instance.
        /// </summary>
        public static readonly ProfinetVariableSourceProfile Instance = new ProfinetVariableSourceProfile();

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProfinetVariableSourceProfile"/> class.
        /// </summary>
        public ProfinetVariableSourceProfile() : base(new System.Uri("Profinet://"), "Profinet")
        {
            this.Application = AppDependency.None;
            this.OperatingSystem = OsDependency.None;
            // Sampling below 10 ms is not offered for this source.
            this.MinimumSamplingInterval = System.TimeSpan.FromMilliseconds(10);
            // The capability flags are combined bitwise, so the source reports all four abilities
            // at once.
            this.Capabilities = SourceCapabilities.Create |
                                SourceCapabilities.Read |
                                SourceCapabilities.Write |
                                SourceCapabilities.DataChangeNotify;
        }
    }
}
