/*
 * Wraps another variable writer and records diagnostics for each write it passes through. Each
 * call is timed with a stopwatch from the injected clock, forwarded to the wrapped writer, and
 * then counted as a success or an error in four counters. The counters are registered with the
 * diagnostics repository once, during construction. A single write feeds its own duration into the
 * counters. A batch write feeds the per-item average duration and adds the batch size to the
 * counts. On failure the error is counted and the original exception is rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using ModuleInfo = TorteRen.Framework.Components.TraceModule.ModuleInfo;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.DataSource.Decorator
{
    /// <summary>
    /// The write operation performance counters can be enabled for any <see cref="IVariableWriter{TSource}"/> type by wrapping the writer into
    /// a <see cref="DiagnosticWriterDecorator{TSource}"/>.
    /// </summary>
    /// <typeparam name="TSource">The type of data source.</typeparam>
    [UsedImplicitly]
    public class DiagnosticWriterDecorator<TSource> : IVariableWriter<TSource>
        where TSource : VariableSourceProfile
    {
        private readonly IClock clock;
        private readonly IDiagnosticsCounterRepository counterRepository;
        private readonly IVariableWriter<TSource> decoratee;
        /// <summary>
        /// Lock object for Setup, so that concurrent callers cannot register the counters twice.
        /// </summary>
        private readonly object sync = new object();

        #region constructor

        /// <summary>
        /// Throws ArgumentNullException for any null dependency.
        /// </summary>
        public DiagnosticWriterDecorator(IDiagnosticsCounterRepository counterRepository, IClock clock,
            IVariableWriter<TSource> decoratee)
        {
            this.counterRepository = counterRepository ??
                throw new ArgumentNullException(nameof(counterRepository));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.decoratee = decoratee ?? throw new ArgumentNullException(nameof(decoratee));
            // Runs only after all fields are assigned, because Setup reads decoratee.Profile and
            // uses counterRepository.
            Setup();
        }

        #endregion
        
        #region methods

        /// <inheritdoc/>
        public TSource Profile => decoratee.Profile;

        /// <inheritdoc/>
        public async Task WriteAsync(WriteParameter writeParameter)
        {
            // The stopwatch is started before the await, so the measured duration covers the whole
            // asynchronous write.
            var sw = clock.StartNewStopwatch();
            try
            {
                // Wait for the write operation
                await decoratee.WriteAsync(writeParameter).ConfigureAwait(false);
                CountWrite(sw);
            }
            catch (Exception)
            {
                CountWriteError(sw);
                // A bare throw keeps the original exception and stack trace for the caller after
                // the error has been counted.
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
        {
            var sw = clock.StartNewStopwatch();
            // The input is turned into a list once, so the same items are passed on and counted
            // without enumerating the sequence twice.
            var count = writeParameters.ToList();
            try
            {
                // Wait for the write operation
                await decoratee.WriteAsync(count).ConfigureAwait(false);
                CountWrite(sw, count.Count);
            }
            catch (Exception)
            {
                // A failed batch counts every item in it as an error.
                CountWriteError(sw, count.Count, count.Count);
                throw;
            }
        }

        ///<inheritdoc/>
        public INumberOfOperationsCounter WriteCountRunning { get; set; }

        ///<inheritdoc/>
        public INumberOfOperationsCounter WriteCountTotal { get; set; }

        ///<inheritdoc/>
        public IDeviationCounter WriteDurationRunning { get; set; }

        ///<inheritdoc/>
        public IDeviationCounter WriteDurationTotal { get; set; }

        private void CountWrite(IStopwatch sw)
        {
            // Converts the elapsed milliseconds to rounded microseconds; for example, 2.5004 ms
            // becomes 2500.4, which is stored as 2500.
            var count = (long)Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            // The null-conditional calls skip any counter that was not set by Setup.
            WriteCountTotal?.Increment();
            WriteCountRunning?.Increment();
            WriteDurationTotal?.NextValue(count);
            WriteDurationRunning?.NextValue(count);
        }

        private void CountWrite(IStopwatch sw, int count)
        {
            // An empty batch records nothing, which also avoids dividing by zero below.
            if (count == 0) return;

            var value = (long)Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            // Integer division gives the average time per item; for example, 2500 µs over 3 writes
            // records 833.
            var avg = value / count;
            WriteCountTotal?.Increment(count);
            WriteCountRunning?.Increment(count);
            WriteDurationTotal?.NextValue(avg);
            WriteDurationRunning?.NextValue(avg);
        }

        private void CountWriteError(IStopwatch sw)
        {
            var count = (long)Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            WriteCountTotal?.IncrementError();
            WriteCountRunning?.IncrementError();
            WriteDurationTotal?.NextValue(count);
            WriteDurationRunning?.NextValue(count);
        }

        private void CountWriteError(IStopwatch sw, int count, int errorCount)
        {
            // Nothing is recorded when the batch is empty or has no errors.
            if (count == 0 || errorCount == 0) return;

            var value = (long)Math.Round(sw.Elapsed.TotalMilliseconds * 1000);
            var avg = value / count;
            WriteCountTotal?.IncrementError(errorCount);
            WriteCountRunning?.IncrementError(errorCount);
            WriteDurationTotal?.NextValue(avg);
            WriteDurationRunning?.NextValue(avg);
        }

        /// <summary>
        /// Uses double-checked locking: the first check avoids the lock, and the second check
        /// inside the lock stops a concurrent caller from registering the counters again.
        /// </summary>
        private void Setup()
        {
            // Speed up checks without lock
            if (WriteCountRunning != null ||
                WriteCountTotal != null ||
                WriteDurationRunning != null ||
                WriteDurationTotal != null) return;

            lock (sync)
            {
                if (WriteCountRunning != null ||
                    WriteCountTotal != null ||
                    WriteDurationRunning != null ||
                    WriteDurationTotal != null) return;

                LandaliaLoggerTemplate<ModuleInfo>.ProgramFlow($"Decorate {TraceHelper.GetFormattedName(decoratee.GetType())} with " +
                    $"{TraceHelper.GetFormattedName(GetType())}");

                // Registers four counter declarations under this writer's profile; the index
                // assignments below assume the results come back in this declared order.
                var generatedCounters = counterRepository.RegisterCounter(Profile,
                    $"Diagnostic Source for {Profile.DisplayName} writer counters.",
                    new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AverageNumberOfOperations,
                        nameof(WriteCountRunning),
                        "Count of write operations during the last time period. The value is normalized to the window size in seconds!"),
                    new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationNumberOfOperations,
                        nameof(WriteCountTotal),
                        "Total count of write operations since the last reset."),
                    new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AverageDeviations, nameof(WriteDurationRunning),
                        "Sliding statistic of the duration of a write operation in µs."),
                    new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationDeviations, nameof(WriteDurationTotal),
                        "Continuous statistics of the duration of a write operation in µs. The value can be reset."));

                // Each cast with "as" yields null when the returned counter has another type, and
                // the Count methods then skip that counter.
                WriteCountRunning = generatedCounters[0] as INumberOfOperationsCounter;
                WriteCountTotal = generatedCounters[1] as INumberOfOperationsCounter;
                WriteDurationRunning = generatedCounters[2] as IDeviationCounter;
                WriteDurationTotal = generatedCounters[3] as IDeviationCounter;
            }
        }
        #endregion
    }
}
