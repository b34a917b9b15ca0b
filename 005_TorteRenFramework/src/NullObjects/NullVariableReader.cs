/*
 * Answers variable reads without any device: WatchChanges returns an observable that never emits
 * and never completes, and ReadAsync builds each result from the variable's InitialValue. The
 * batch ReadAsync runs the single-read overload once per parameter. Instance is one shared object
 * per TProfile, while Profile creates a new TProfile on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// The NullObjectPattern for an <see cref="IVariableReader{TProfile}"/>.
    /// </summary>
    /// <typeparam name="TProfile">The profile type.</typeparam>
    public sealed class NullVariableReader<TProfile> : IVariableReader<TProfile> where TProfile : VariableSourceProfile, new()
    {
        /// <summary>
        /// The instance of the null-object. 
        /// </summary>
        public static IVariableReader<TProfile> Instance { get; } = new NullVariableReader<TProfile>();

        /// <inheritdoc />
        public TProfile Profile => new TProfile();

        /// <inheritdoc />
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Subscribers get no values, no error and no completion, so a subscription stays open
            // until it is disposed.
            return Observable.Never<DataSourceValue>();
        }

        /// <inheritdoc />
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // With a null InitialValue, the result carries BadWaitingForInitialData and no value;
            // otherwise it carries the initial value marked UncertainInitialValue. For example, an
            // InitialValue of 5 reads back as 5 with an uncertain status.
            var dataValue = readParameter.VariableInfo.InitialValue.IsNull ? new DataValue(StatusCodes.BadWaitingForInitialData) : new DataValue(readParameter.VariableInfo.InitialValue) { StatusCode = StatusCodes.UncertainInitialValue };

            // CallerState is passed through unchanged so the caller can match each result to its
            // request.
            return Task.FromResult(new DataSourceValue(readParameter.VariableInfo, dataValue, readParameter.CallerState));
        }

        /// <inheritdoc />
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            // Task.WhenAll keeps results in input order, and an empty sequence gives an empty
            // result; the cancellation token is not observed.
            return await Task.WhenAll(readParameters.Select(async parameter => await ReadAsync(parameter))) ?? Array.Empty<DataSourceValue>();
        }
    }
}
