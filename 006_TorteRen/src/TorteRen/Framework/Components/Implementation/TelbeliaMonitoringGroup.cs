/*
 * Reads a monitoring group's variables through an injected reader within one sampling interval and
 * passes each value read to the base class through ReportDataChanges. ReadVariables chooses a
 * single batch read when the profile's capabilities include PreferParallelRead, and otherwise
 * reads the variables one at a time. Both paths set their deadline as startOfIteration plus
 * MinimumSamplingInterval, measured against the stopwatch. Both return how many values they
 * counted, and they log errors instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    using JetBrains.Annotations;

    [UsedImplicitly]
    public class TelbeliaMonitoringGroup<TProfile> : MonitoringGroup<TProfile>
        where TProfile : VariableSourceProfile
    {
        /// <summary>
        /// The profile comes from the reader itself, so the base class and the reader always share
        /// one profile.
        /// </summary>
        public TelbeliaMonitoringGroup(IVariableReader<TProfile> variableReader, IClock clock)
            : base(clock, variableReader.Profile)
        {
            Reader = variableReader;
        }

        private IVariableReader<TProfile> Reader { get; }

        /// <inheritdoc />
        protected override async Task<long> ReadVariables(IList<ReadParameter> readParameters, TimeSpan startOfIteration, IStopwatch stopwatch)
        {
            if (!readParameters.Any())
            {
                return 0;
            }

            // When the PreferParallelRead bit is absent, the masked value is zero and the
            // sequential path is taken.
            return await ((Profile.Capabilities & VariableSourceCapabilities.PreferParallelRead) == 0
               ? ReadVariablesSequential(readParameters, startOfIteration, stopwatch)
               : ReadVariablesParallel(readParameters, startOfIteration, stopwatch));
        }

        private async Task<long> ReadVariablesParallel(ICollection<ReadParameter> readParameters, TimeSpan startOfIteration, IStopwatch stopwatch)
        {
            if (!readParameters.Any())
            {
                return 0;
            }

            long readCounter = 0;
            // With startOfIteration at 2 s and a MinimumSamplingInterval of 500 ms, the deadline
            // is 2.5 s on the stopwatch.
            var absoluteDeadline = startOfIteration.Add(Profile.MinimumSamplingInterval);

            try
            {
                IEnumerable<DataSourceValue> results;
                try
                {
                    var remaining = absoluteDeadline - stopwatch.Elapsed;
                    // The remaining time is clamped at zero because the constructor rejects
                    // negative delays other than the infinite marker. If the deadline has already
                    // passed, the read gets no time at all.
                    using var tokenSource = new CancellationTokenSource(remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero);
                    results = await Reader.ReadAsync(readParameters, tokenSource.Token);
                }
                catch (TaskCanceledException cancellationException)
                {
                    // On cancellation the faulted task may still carry the values read so far;
                    // these are recovered, if the task ran to completion, for the three task types
                    // tried here, and otherwise the result is empty.
                    results = cancellationException.Task?.Status != TaskStatus.RanToCompletion
                        ? Array.Empty<DataSourceValue>()
                        : (cancellationException.Task as Task<IList<DataSourceValue>>)?.Result ??
                        (cancellationException.Task as Task<DataSourceValue[]>)?.Result ??
                        (cancellationException.Task as Task<IEnumerable<DataSourceValue>>)?.Result ??
                        Array.Empty<DataSourceValue>();

                    // Count() enumerates the recovered results, which is harmless for the array
                    // types tried above.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"In the monitoring group {Profile.DisplayName} a read operation of {readParameters.Count} values  was canceled after reading {results.Count()} values!");
                }

                foreach (var dataSourceValue in results)
                {
                    // The counter counts values actually returned, not parameters requested, so a
                    // canceled batch reports fewer.
                    readCounter += 1;
                    ReportDataChanges(dataSourceValue.VariableInfo.Address, dataSourceValue, stopwatch.Elapsed);
                }
            }
            catch (TaskCanceledException cancellationException)
            {
                // This catch handles a cancellation raised outside the inner read, for example
                // while reporting. Values already reported stay counted.
                var addresses = string.Join("\n   ", readParameters.Select(wrapper => wrapper.VariableInfo.Address));
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(cancellationException, $"In the monitoring group {Profile.DisplayName} a read operation was canceled! Reading: {addresses} \n---------------\n");
            }
            catch (Exception exception)
            {
                var addresses = string.Join("\n   ", readParameters.Select(wrapper => wrapper.VariableInfo.Address));
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, $"Fatal error!! In the monitoring group {Profile.DisplayName} an unhandled exception occurred reading: {addresses} \n---------------\n");
            }
            return readCounter;
        }

        private async Task<long> ReadVariablesSequential(IList<ReadParameter> readParameters, TimeSpan startOfIteration, IStopwatch stopwatch)
        {
            long readCounter = 0;
            // The deadline is the same one the parallel path uses.
            var absoluteDeadline = startOfIteration + Profile.MinimumSamplingInterval;

            foreach (var wrapper in readParameters)
            {
                try
                {
                    DataSourceValue dataSourceValue;
                    // The counter is incremented before the read, so reads that fail or throw
                    // still count toward the result.
                    readCounter += 1;
                    try
                    {
                        dataSourceValue = await Reader.ReadAsync(wrapper);
                    }
                    catch (NormeTra.UaBase.StatusException exception)
                    {
                        // A status error becomes a value carrying that status code, so it is
                        // reported like any other value and is not logged.
                        dataSourceValue = new DataSourceValue(wrapper.VariableInfo, new NormeTra.UaBase.DataValue(exception.StatusCode), wrapper.CallerState);
                    }

                    var elapsedTime = stopwatch.Elapsed;
                    ReportDataChanges(wrapper.VariableInfo.Address, dataSourceValue, elapsedTime);
                    // The deadline is checked after reporting, so the variable read when time runs
                    // out is still reported. Example: with a 2.5 s deadline and 2.6 s elapsed
                    // after the third of five variables, the fourth and fifth are skipped this
                    // iteration.
                    if (elapsedTime >= absoluteDeadline)
                    {
                        break;
                    }
                }
                catch (Exception exception)
                {
                    // Any other error is logged and the loop continues with the next variable.
                    // This path never checks the deadline.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, "Unhandled Read() Exception for: ({0}) {1}", wrapper.VariableInfo.BrowseName, wrapper.VariableInfo.Address);
                }
            }
            return readCounter;
        }
    }
}
