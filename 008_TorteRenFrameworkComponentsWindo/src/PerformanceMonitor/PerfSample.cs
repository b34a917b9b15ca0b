using System;
using System.Diagnostics;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    /// <summary>
    /// One reading of a performance counter. The first sample holds no value: it reads nothing, so a counter whose
    /// instance is gone fails only when sampled; GetNextSample takes the reading.
    /// </summary>
    public class PerfSample
    {
        public PerfSample(PerformanceCounter counter)
            : this((float?)null)
        {
        }

        private PerfSample(float? value)
        {
            Value = value;
            TimeStamp = DateTime.UtcNow;
        }

        public DateTime TimeStamp { get; }

        public float? Value { get; }

        /// <summary>Reads the counter; throws InvalidOperationException when its instance does not exist.</summary>
        public PerfSample GetNextSample(PerformanceCounter counter)
        {
            return new PerfSample(counter.NextValue());
        }
    }
}
