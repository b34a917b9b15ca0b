using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.DataSource.Decorator
{
    /// <summary>
    /// Decorator for adding diagnostic counters to the read operation.
    /// </summary>
    [UsedImplicitly]
    public class DiagnosticReaderDecorator<TSource> : IVariableReader<TSource> where TSource : VariableSourceProfile
    {
        private readonly IClock clock;
        private readonly IDiagnosticsCounterRepository counterRepository;
        private readonly IVariableReader<TSource> decoratee;
        /// <summary>
        /// Guards the counter registration in Setup.
        /// </summary>
        private readonly object sync = new object();

        /// <param name="counterRepository">Target for counter registration</param>
        /// <param name="clock">Clock for measuring read durations</param>
        /// <param name="decoratee">Decorator to wrap around</param>
        public DiagnosticReaderDecorator(IDiagnosticsCounterRepository counterRepository, IClock clock, IVariableReader<TSource> decoratee)
        {
            this.counterRepository = counterRepository ?? throw new ArgumentNullException(nameof(counterRepository));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.decoratee = decoratee ?? throw new ArgumentNullException(nameof(decoratee));
            this.Setup();
        }

        /// <inheritdoc />
        public TSource Profile => this.decoratee.Profile;

        /// <summary>
        /// Reads the <see cref="DataSourceValue"/> asynchronously specified by <see cref="ReadParameter"/>.
        /// Diagnostic counters will be called on success and errors.
        /// </summary>
        /// <param name="readParameter">Specification for a value to be read</param>
        /// <returns>The read value</returns>
        public async Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // The stopwatch is not stopped, so duration is read while it still runs and includes
            // time up to the counting call.
            var sw = this.clock.StartNewStopwatch();
            try
            {
                var result = await this.decoratee.ReadAsync(readParameter);
                // A completed read with a bad status code still counts as an error, not as a
                // success.
                if (result.DataValue.StatusCode.IsBad())
                    this.CountReadError(sw);
                else
                    this.CountRead(sw);
                return result;
            }
            catch 
            {
                // Exceptions count as a read error with the elapsed time and are then rethrown
                // unchanged.
                this.CountReadError(sw);
                throw;
            }
        }

        /// <summary>
        /// Reads the <see cref="DataSourceValue"/> asynchronously specified by <see cref="ReadParameter"/>.
        /// Diagnostic counters will be called on each success and error.
        /// </summary>
        /// <param name="readParameters">Specification for values to be read</param>
        /// <param name="cancellationToken">Token for cancelling the operation</param>
        /// <returns>The read values</returns>
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters,
                                                                  CancellationToken cancellationToken)
        {
            // An exception from the batch read is not caught here, so it leaves every counter
            // untouched.
            var sw = this.clock.StartNewStopwatch();
            var result = await this.decoratee.ReadAsync(readParameters, cancellationToken);
            sw.Stop();

            var dataSourceValues = result.ToList();
            // Null entries are counted as failures alongside values with a bad status code.
            var failed           = dataSourceValues.Count(value => value == null || value.DataValue.StatusCode.IsBad());
            var count            = dataSourceValues.Count;
            // Successes and errors both get the same per-item average duration; for example 3000
            // µs over 4 values with 1 failed gives 3 successes and 1 error, each recorded as 750
            // µs.
            this.CountRead(sw, count - failed);
            this.CountReadError(sw, count, failed);
            return dataSourceValues;
        }

        /// <summary>
        /// Subscribes to data changes and gives access to the subscribed values.
        /// Diagnostic counters are not considered! 
        /// </summary>
        /// <param name="variableInfos">Specification for values to be subscribed</param>
        /// <returns>A disposable tunnel to the subscribed values</returns>
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Subscribed values pass through without touching any counter.
            return this.decoratee.WatchChanges(variableInfos).Select(value => value);
        }

        /// <summary>
        /// Counter for successful and failed read operations in the last sliding window.
        /// </summary>
        /// <seealso cref="INumberOfOperationsCounter"/>
        public INumberOfOperationsCounter ReadCountRunning { get; set; }

        /// <summary>
        /// Counter for successful and failed read operations since last reset.
        /// </summary>
        /// <seealso cref="INumberOfOperationsCounter"/>
        public INumberOfOperationsCounter ReadCountTotal { get; set; }

        /// <summary>
        /// Counts the duration of a read operation in a time window in µs.
        /// </summary>
        /// <seealso cref="IDeviationCounter"/>
        public IDeviationCounter ReadDurationRunning { get; set; }

        /// <summary>
        /// Counts the duration of a read operation since last reset in µs.
        /// </summary>
        /// <seealso cref="IDeviationCounter"/>
        public IDeviationCounter ReadDurationTotal { get; set; }

        /// <summary>
        /// Durations are kept in microseconds: 1.2345 ms becomes 1235 µs after rounding.
        /// </summary>
        private void CountRead(IStopwatch sw)
        {
            var duration = (long) Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            // Counters may be null when registration returned another type, so each update is
            // skipped for a missing counter.
            this.ReadCountTotal?.Increment();
            this.ReadCountRunning?.Increment();
            this.ReadDurationTotal?.NextValue(duration);
            this.ReadDurationRunning?.NextValue(duration);
        }

        private void CountRead(IStopwatch sw, int count)
        {
            // Returns early on zero so the division below never divides by zero and no empty batch
            // is recorded.
            if (count == 0) return;
            // The rounded total is divided as a long, so the per-item average is truncated; 1001
            // µs over 2 gives 500.
            var duration = (long) Math.Round(sw.Elapsed.TotalMilliseconds * 1000) / count;
            this.ReadCountTotal?.Increment(count);
            this.ReadCountRunning?.Increment(count);
            this.ReadDurationTotal?.NextValue(duration);
            this.ReadDurationRunning?.NextValue(duration);
        }

        private void CountReadError(IStopwatch sw)
        {
            var duration = (long) Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            this.ReadCountTotal?.IncrementError();
            this.ReadCountRunning?.IncrementError();
            this.ReadDurationTotal?.NextValue(duration);
            this.ReadDurationRunning?.NextValue(duration);
        }

        private void CountReadError(IStopwatch sw, int count, int errorCount)
        {
            // Returns early when there were no errors, so a fully successful batch records its
            // duration only once through CountRead.
            if (count == 0 || errorCount == 0) return;
            var duration = (long) Math.Round(sw.Elapsed.TotalMilliseconds * 1000) / count;
            this.ReadCountTotal?.IncrementError(errorCount);
            this.ReadCountRunning?.IncrementError(errorCount);
            this.ReadDurationTotal?.NextValue(duration);
            this.ReadDurationRunning?.NextValue(duration);
        }

        /// <summary>
        /// Registers the four counters once, unless any of them is already set.
        /// </summary>
        private void Setup()
        {
            // Optimal synchronizing by checking for null without lock! 
            if (!(this.ReadCountRunning == null && this.ReadCountTotal == null && this.ReadDurationRunning == null && this.ReadDurationTotal == null))
                return;

            // Registration runs under the lock so that concurrent callers do not register counters
            // twice.
            lock (this.sync)
            {
                this.Log().ProgramFlow($"Decorate {TraceHelper.GetFormattedName(decoratee.GetType())} with {TraceHelper.GetFormattedName(GetType())}");
                var counters = this.counterRepository.RegisterCounter(this.Profile, $"Diagnostic Source for {this.Profile.DisplayName} reader counters.",
                                                                      new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AverageNumberOfOperations,
                                                                                                                           "ReadCountRunning",
                                                                                                                           "Count of read operations during the last time period. The value is normalized to the window size in seconds!"),
                                                                      new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationNumberOfOperations,
                                                                                                                           "ReadCountTotal",
                                                                                                                           "Total count of read operations since the last reset."),
                                                                      new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AverageDeviations,
                                                                                                                           "ReadDurationRunning",
                                                                                                                           "Sliding statistic of the duration of a read operation in µs."),
                                                                      new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationDeviations,
                                                                                                                           "ReadDurationTotal",
                                                                                                                           "Continuous statistics of the duration of a read operation in µs. The value can be reset."));
                // The result is assumed to follow the order of the declarations; a counter of
                // another type becomes null through the cast and is then skipped when counting.
                this.ReadCountRunning    = counters[0] as INumberOfOperationsCounter;
                this.ReadCountTotal      = counters[1] as INumberOfOperationsCounter;
                this.ReadDurationRunning = counters[2] as IDeviationCounter;
                this.ReadDurationTotal   = counters[3] as IDeviationCounter;
            }
        }
    }
}
