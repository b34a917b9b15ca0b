using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.DataSource.ConfigurationSource
{
    /// <inheritdoc />
    /// <summary>
    /// Implementation of a <see cref="T:TorteRen.Framework.DataSource.Variable.IVariableReader`1" />
    /// </summary>
    [UsedImplicitly]
    public class ConfigurationReader : IVariableReader<ConfigurationSourceProfile>
    {
        /// <summary>
        /// Get the specialization object of this reader which specifies the allowed address space.
        /// </summary>
        /// <returns>Returns the instance of the profile.</returns>
        public ConfigurationSourceProfile Profile => Framework.SourceProfiles.ConfigurationSourceProfile.Instance;

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="variableInfos">The variable which should be watched.</param>
        /// <returns>Returns an observable that never produces a value.</returns>
        /// <inheritdoc />
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // The returned observable never emits and never completes, so subscribers get no
            // change notifications.
            return Observable.Never<DataSourceValue>();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="readParameter">The ReadParameter Object.</param>
        /// <returns>Returns a DataSourceValue with a bad status code.</returns>
        /// <inheritdoc />
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // Every single read returns the same fixed bad status code, together with the caller's
            // variable info and state. No data is ever read.
            return Task.FromResult(new DataSourceValue(readParameter.VariableInfo, new DataValue(new StatusCode(0x803A0000u)), readParameter.CallerState));
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="readParameters">The read parameters.</param>
        /// <returns>Returns an empty list.</returns>
        /// <inheritdoc />
        public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            // A batch read returns an empty result instead of one value per parameter, so callers
            // cannot pair the results with their inputs. The cancellation token is ignored.
            return Task.FromResult<IEnumerable<DataSourceValue>>(Array.Empty<DataSourceValue>());
        }
    }
}
