/*
 * Wraps one PerformanceCounter as a read-only float variable whose value is taken on demand. Each
 * GetNextSample replaces the held PerfSample with a fresh reading and returns that reading with
 * its own timestamp.
 */
using System.Diagnostics;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    /// <summary>
    /// A performance counter as a read-only float variable.
    /// </summary>
    public class WinPerfVariableDataInfo : VariableDataInfo<WinPerfMonVariableSourceProfile>
    {
        /// <summary>
        /// Starts as the empty first sample, so building this info does not read the counter.
        /// </summary>
        private PerfSample sample;

        public WinPerfVariableDataInfo(DataAddress address, IVariableReader reader, IVariableWriter writer, PerformanceCounter counter)
            : base(address, WinPerfMonVariableSourceProfile.Instance, (IVariableReader<WinPerfMonVariableSourceProfile>)reader,
                (IVariableWriter<WinPerfMonVariableSourceProfile>)writer, AccessLevels.CurrentRead, Variant.Null)
        {
            Counter = counter;
            sample = new PerfSample(counter);
            SourceDataType = typeof(float);
        }

        public PerformanceCounter Counter { get; }

        /// <summary>Samples the counter; throws InvalidOperationException when its instance does not exist.</summary>
        public DataValue GetNextSample()
        {
            // The lock keeps concurrent reads from interleaving the replacement of sample with the
            // reading of its value.
            lock (Counter)
            {
                sample = sample.GetNextSample(Counter);
                // A sample made by GetNextSample holds a reading, so GetValueOrDefault returns the
                // counter value here.
                return new DataValue(new Variant(sample.Value.GetValueOrDefault()), sample.TimeStamp);
            }
        }
    }
}
