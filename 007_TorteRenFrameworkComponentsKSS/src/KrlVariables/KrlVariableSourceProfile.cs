using System;
using TorteRen.Framework.DataInfo.Binding;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfile;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    public class KrlVariableSourceProfile : VariableSourceProfile
    {
        public KrlVariableSourceProfile()
            : base(new Uri("krlVar://"), "KrlVariable")
        {
            Application = AppDependency.Any;
            OperatingSystem = OsDependency.Independent;
            MinimumSamplingInterval = TimeSpan.FromMilliseconds(10.0);
            Capabilities = SourceCapabilities.ReadAccess | SourceCapabilities.WriteAccess | SourceCapabilities.AccessStructureInfo | SourceCapabilities.GenericTypeSystem;
        }

        /// <summary>
        /// Shared instance used both as the source's profile and to create addresses and folder
        /// infos.
        /// </summary>
        public static readonly KrlVariableSourceProfile Instance = new KrlVariableSourceProfile();
    }
}
