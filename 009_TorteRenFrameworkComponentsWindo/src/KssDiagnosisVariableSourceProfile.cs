using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>The KSS diagnosis variable source profile</summary>
    public class KssDiagnosisVariableSourceProfile : VariableSourceProfile
    {
        /// <summary>A static field for the diag source profile instance</summary>
        public static readonly KssDiagnosisVariableSourceProfile Instance = new KssDiagnosisVariableSourceProfile();

        /// <summary>Initializes a new instance of the <see cref="KssDiagnosisVariableSourceProfile" /> class.
        /// Base constructor that takes uri schemes and the associated module name.</summary>
        public KssDiagnosisVariableSourceProfile()
            : base(new System.Uri("diagVar://"), "KssDiagnosisManager")
        {
            this.Application = AppDependency.None;
            this.OperatingSystem = OsDependency.None;
            this.Capabilities = SourceCapabilities.Read;
        }
    }
}
