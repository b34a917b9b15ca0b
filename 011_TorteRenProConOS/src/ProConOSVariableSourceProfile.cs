/*
 * Describes the ProConOS variable source: its URI scheme and name, that it does not depend on a
 * particular application or OS, a minimum sampling interval of 10 ms, and read, write and
 * type-creation capabilities.
 */
using TorteRen.Framework.DataSource.Variable;
using System;

namespace TorteRen.ProConOS
{
    public class ProConOSVariableSourceProfile : VariableSourceProfile
    {
        /// <summary>
        /// Shared instance that the provider uses both to look up the source and as the query
        /// address.
        /// </summary>
        public static readonly ProConOSVariableSourceProfile Instance = new ProConOSVariableSourceProfile();

        public ProConOSVariableSourceProfile() : base(new Uri("ProConOS://"), "ProConOS")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            MinimumSamplingInterval = TimeSpan.FromMilliseconds(10);
            Capabilities = SourceCapabilities.Read |
                           SourceCapabilities.Write |
                           SourceCapabilities.CreateTypeInfo;
        }
    }
}
