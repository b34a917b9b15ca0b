/*
 * Reads virtual variables one by one for a monitoring group, reporting each value as it arrives,
 * and stops early once an iteration has used up the profile's minimum sampling interval.
 * ReadVariables returns the number of reads attempted, failed ones included.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Implementation
{
    [UsedImplicitly]
    public class VirtualVariablesMonitoringGroup : MonitoringGroup<VirtualVariableSourceProfile>
    {
        public VirtualVariablesMonitoringGroup(IClock clock)
            : base(clock, VirtualVariableSourceProfile.Instance)
        {
        }

        protected override async Task<long> ReadVariables(IList<ReadParameter> readParameters, TimeSpan startOfIteration, IStopwatch stopwatch)
        {
            long sampleCount = 0;
            // The deadline is in stopwatch time: with a start at 2 s and a 500 ms interval, the
            // loop stops after the first read that finishes at or after 2.5 s, and the remaining
            // parameters go unread this pass.
            TimeSpan maxTime = startOfIteration.Add(Profile.MinimumSamplingInterval);
            foreach (var readParameter in readParameters)
            {
                try
                {
                    DataSourceValue result;
                    try
                    {
                        // Counted before the await, so a read that throws still counts as a
                        // sample.
                        sampleCount++;
                        result = await readParameter.VariableInfo.ReadAsync(null, readParameter.MaxAge);
                    }
                    catch (StatusException e)
                    {
                        // A status failure becomes a value carrying that status code, so it is
                        // reported like any other result.
                        result = new DataSourceValue(readParameter.VariableInfo, new DataValue(e.StatusCode), readParameter.CallerState);
                    }

                    var now = stopwatch.Elapsed;
                    ReportDataChanges(readParameter.VariableInfo.Address, result, now);

                    if (now >= maxTime)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // Any other failure is logged, and the loop moves on without the deadline
                    // check for that parameter.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"Unhandled Read() Exception for: ({readParameter.VariableInfo.BrowseName}) {readParameter.VariableInfo.Address}");
                }
            }

            return sampleCount;
        }
    }
}
