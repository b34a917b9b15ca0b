using JetBrains.Annotations;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO.Abstractions;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components.DataSource.ConfigurationSource
{
    /// <summary>
    /// Variable writer of the configuration source.
    /// </summary>
    [UsedImplicitly]
    public class ConfigurationWriter : IVariableWriter<ConfigurationSourceProfile>
    {
        /// <summary>
        /// Get the specialization object of this writer.
        /// </summary>
        /// <returns>Returns the instance of the profile.</returns>
        /// <inheritdoc />
        public ConfigurationSourceProfile Profile => Framework.SourceProfiles.ConfigurationSourceProfile.Instance;

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="writeParameter">The variable which should be written.</param>
        /// <inheritdoc />
        /// <returns>Returns a completed task.</returns>
        public Task WriteAsync(WriteParameter writeParameter)
        {
            // The write is dropped, and the task completes successfully without any data changing.
            return Task.CompletedTask;
        }


        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="writeParameters">The variables which should be written.</param>
        /// <inheritdoc />
        /// <returns>Returns a completed task.</returns>
        public Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
        {
            // Every parameter in the batch is ignored, and the sequence is never enumerated.
            return Task.CompletedTask;
        }
    }
}
