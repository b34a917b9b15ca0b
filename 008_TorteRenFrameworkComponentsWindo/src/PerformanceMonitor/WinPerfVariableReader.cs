/*
 * Serves reads of the performance monitor source on thread-pool tasks. Each ReadParameter goes
 * through ReadIntern, which samples the counter info and wraps the result with the caller's state.
 * WatchChanges returns an observable that never emits, so values reach clients only through reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    /// <summary>
    /// Reads performance counter variables by sampling them; the values are polled, never pushed.
    /// </summary>
    [UsedImplicitly]
    public class WinPerfVariableReader : IVariableReader<WinPerfMonVariableSourceProfile>
    {
        public WinPerfMonVariableSourceProfile Profile => WinPerfMonVariableSourceProfile.Instance;

        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            return Task.Run(() => ReadIntern(readParameter));
        }

        public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            // Results keep the order of the parameters; the token only cancels the task before it
            // starts, and once it runs every parameter is read.
            return Task.Run<IEnumerable<DataSourceValue>>(() => readParameters.Select(ReadIntern).ToList(), cancellationToken);
        }

        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            return Observable.Never<DataSourceValue>();
        }

        /// <summary>A counter whose instance is gone reads BadNotReadable; an info of another kind BadNodeIdUnknown.</summary>
        private static DataSourceValue ReadIntern(ReadParameter readParameter)
        {
            DataValue read;
            try
            {
                read = readParameter.VariableInfo is WinPerfVariableDataInfo counter
                    ? counter.GetNextSample()
                    : new DataValue(StatusCodes.BadNodeIdUnknown);
            }
            catch (InvalidOperationException)
            {
                // Raised when the counter's instance has gone away since the info was created,
                // e.g. a process that has exited.
                read = new DataValue(StatusCodes.BadNotReadable);
            }

            return new DataSourceValue(readParameter.VariableInfo, read, readParameter.CallerState);
        }
    }
}
