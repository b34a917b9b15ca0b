/*
 * Declares what the triggered-file state machine needs from its source: the dataset definition, a
 * call of the trigger method with per-argument errors, the last trigger time, and a stream of
 * event batches.
 */
namespace Landalia.OpcUaPublisher.DataSources.TriggeredFile
{
    using System;
    using System.Collections.Generic;
    using System.Reactive.Concurrency;
    using NormeTra.UaBase;
    using NormeTra.UaClient;

    /// <summary>
    /// This interface only exists to make unit tests possible.
    /// </summary>
    public interface ITriggeredFileSource
    {
        Core.PublishedDataSet.PublishedTriggeredFileDefinition DataSetDefinition { get; }

        StatusCode CallStart(out List<StatusCode> errors);

        DateTime GetLastTime(IScheduler scheduler);

        IObservable<IList<NewEvent>> ToEventsObservable(IScheduler scheduler);
    }
}
