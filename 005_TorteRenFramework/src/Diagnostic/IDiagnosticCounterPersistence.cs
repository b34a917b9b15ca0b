/*
 * Persists diagnostic counter settings for a source profile and counter name. GetCounter overloads
 * take the enable flag plus an optional histogram range, bin count or window size, and return the
 * counter's parameters. Each UpdateCounter overload changes one setting. Data sources and the
 * overall summary have their own getters and updaters, and Restore returns the summary.
 */
using TorteRen.Framework.Diagnostic.Json;
using NormeTra.UaBase;

namespace TorteRen.Framework.Diagnostic
{
    public interface IDiagnosticCounterPersistence
    {
        void Flush();
        CounterParameter GetCounter(SourceProfile source, string name, bool enabled);
        CounterParameter GetCounter(SourceProfile source, string name, bool enabled, Range range, byte binCount, double windowSize);
        CounterParameter GetCounter(SourceProfile source, string name, bool enabled, double windowSize);
        CounterParameter GetCounter(SourceProfile source, string name, bool enabled, Range range, byte binCount);
        DataSourceParameter GetDataSource(SourceProfile source, bool enabled);
        DataSourceSummaryParameter GetDataSourceSummery(bool enabled);
        DataSourceSummaryParameter Restore();
        void UpdateCounter(SourceProfile source, string name, bool enabled);
        void UpdateCounter(SourceProfile source, string name, Range histogramRange);
        void UpdateCounter(SourceProfile source, string name, byte binCount);
        void UpdateCounter(SourceProfile source, string name, double windowSize);
        void UpdateDataSource(SourceProfile source, bool enabled);
        void UpdateDataSourceSummary(bool enabled);
    }
}
