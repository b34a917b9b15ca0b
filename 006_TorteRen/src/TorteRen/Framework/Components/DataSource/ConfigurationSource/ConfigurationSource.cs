using System.Collections.Generic;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components.DataSource.ConfigurationSource
{
    /// <inheritdoc />
    /// <summary>
    /// Implementation of <see cref="T:TorteRen.Framework.DataSource.Variable.VariableSource`1" />
    /// </summary>
    [UsedImplicitly]
    public class ConfigurationSource : VariableSource<ConfigurationSourceProfile>
    {
        /// <inheritdoc />
        public ConfigurationSource(IMonitoringGroup<ConfigurationSourceProfile> monitoring,
            IVariableReader<ConfigurationSourceProfile> reader, IVariableWriter<ConfigurationSourceProfile> writer)
            : base(Framework.SourceProfiles.ConfigurationSourceProfile.Instance, monitoring, reader, writer)
        {
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="address">The address of the data.</param>
        /// <inheritdoc />
        /// <returns>Returns null.</returns>
        public override IDataInfo Get(DataAddress address)
        {
            // No address ever resolves to data info, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="startAddress">The start address, which is verified against the profile.</param>
        /// <param name="maxDepth">The maximal depth.</param>
        /// <returns>Returns empty list.</returns>
        /// <inheritdoc />
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // Because this is an iterator, the address check runs only when the result is first
            // enumerated, not when Query is called.
            Profile.VerifyAddress(startAddress);

            // The sequence is always empty, whatever maxDepth is.
            yield break;
        }
    }
}
