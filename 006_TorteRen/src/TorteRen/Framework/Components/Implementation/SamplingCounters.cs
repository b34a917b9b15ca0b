/*
 * Records sampling statistics for one variable source: how long each sample takes, the interval
 * between consecutive sample starts, and how many samples each iteration yields. Each statistic is
 * fed to a pair of deviation counters, one total and one running. CountSampleRate stores the start
 * time that CountSampleDuration subtracts, so within one sample it has to be called first. Both
 * the constructor and InitCounter fill all six counters with NullDeviationCounter instances.
 */
using System;
using TorteRen.Core.Time;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.NullObjects;

namespace TorteRen.Framework.Components.Implementation
{
    public sealed class SamplingCounters
    {
        /// <summary>
        /// Set on the first InitCounter call so that later calls return without replacing the
        /// counters.
        /// </summary>
        private bool initCounter;
        /// <summary>
        /// Start of the most recent sample, written by CountSampleRate and read by
        /// CountSampleDuration; while it is zero or negative, no previous start is known.
        /// </summary>
        private TimeSpan lastStart;

        public SamplingCounters(VariableSourceProfile sourceProfile)
        {
            this.SourceProfile = sourceProfile;

            this.SamplingRateTotal = new NullDeviationCounter();
            this.SamplingRateRunning = new NullDeviationCounter();
            this.SamplingDurationRunning = new NullDeviationCounter();
            this.SamplingDurationTotal = new NullDeviationCounter();
            this.SampleCountPerIterationRunning = new NullDeviationCounter();
            this.SampleCountPerIterationTotal = new NullDeviationCounter();
        }

        public VariableSourceProfile SourceProfile { get; }


        private Diagnostic.IDeviationCounter SampleCountPerIterationRunning { get; set; }

        private Diagnostic.IDeviationCounter SampleCountPerIterationTotal { get; set; }

        private Diagnostic.IDeviationCounter SamplingDurationRunning { get; set; }

        private Diagnostic.IDeviationCounter SamplingDurationTotal { get; set; }

        private Diagnostic.IDeviationCounter SamplingRateRunning { get; set; }

        private Diagnostic.IDeviationCounter SamplingRateTotal { get; set; }

        public void CountSampleCountPerIteration(long count)
        {
            // Iterations that produced no samples are left out of both counters.
            if (count == 0)
            {
                return;
            }

            this.SampleCountPerIterationTotal.NextValue(count);
            this.SampleCountPerIterationRunning.NextValue(count);
        }

        public TimeSpan CountSampleDuration(IStopwatch sw)
        {
            var sampleDuration = sw.Elapsed.TotalMilliseconds - this.lastStart.TotalMilliseconds;
            // Milliseconds are scaled to whole microseconds; for example Elapsed 12.3456 ms with
            // lastStart 10 ms records 2346 µs, and the method returns 2 ms.
            var sampleDurationInUs = (long)Math.Round(sampleDuration * 1000);
            this.SamplingDurationTotal.NextValue(sampleDurationInUs);
            this.SamplingDurationRunning.NextValue(sampleDurationInUs);

            return TimeSpan.FromMilliseconds((long)Math.Round(sampleDuration));
        }

        public TimeSpan CountSampleRate(TimeSpan current)
        {
            // With no positive earlier start there is no interval to measure, so only the time is
            // stored.
            if (this.lastStart <= TimeSpan.Zero)
            {
                /*
                    wir speichern den Zeitpunkt vom letzten Durchlauf und zählen nicht beim Start der Consumer
                */
                return this.lastStart = current;
            }

            // Interval between consecutive starts in microseconds; for example 100 ms followed by
            // 150.5 ms gives 50500.
            var sampleRate = (long)Math.Round((current.TotalMilliseconds - this.lastStart.TotalMilliseconds) * 1000);
            this.SamplingRateTotal.NextValue(sampleRate);
            this.SamplingRateRunning.NextValue(sampleRate);

            return this.lastStart = current;
        }

        public void InitCounter()
        {
            if (this.initCounter)
            {
                return;
            }

            this.initCounter = true;

            this.SamplingRateTotal = new NullDeviationCounter();
            this.SamplingRateRunning = new NullDeviationCounter();
            this.SamplingDurationRunning = new NullDeviationCounter();
            this.SamplingDurationTotal = new NullDeviationCounter();
            this.SampleCountPerIterationRunning = new NullDeviationCounter();
            this.SampleCountPerIterationTotal = new NullDeviationCounter();
        }
    }
}
