using System;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    public class KrlVariableSourceProfile : VariableSourceProfile
    {
        public KrlVariableSourceProfile()
            : base(new Uri("krlVar://"), "KrlVariable")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            MinimumSamplingInterval = TimeSpan.FromMilliseconds(10.0);
            Capabilities = SourceCapabilities.Read | SourceCapabilities.Write | SourceCapabilities.CreateTypeInfo;
        }

        /// <summary>
        /// Shared instance used by the variable source.
        /// </summary>
        public static readonly KrlVariableSourceProfile Instance = new KrlVariableSourceProfile();
    }
}
