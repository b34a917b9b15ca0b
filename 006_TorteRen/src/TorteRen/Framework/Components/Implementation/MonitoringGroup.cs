/*
 * Tracks monitored items per root variable address and runs one background polling loop that hands
 * the items due for sampling to a profile-specific ReadVariables in a subclass. StartMonitoring
 * registers an item, starts the loop if it is not running and, unless the item is disabled, issues
 * an initial read. ModifyMonitoring and SetMonitoringMode update registered entries, and
 * StopMonitoring removes them, stopping the loop once no address is left. Subclasses feed read
 * results back through ReportDataChanges, which passes the value to every item registered for that
 * address and schedules each item's next sample time. The item table and the poll cancellation
 * source are only changed while holding lockObj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
  /// <summary>
  ///   Base class to implement common monitoring functionality for profile specific monitoring groups.
  /// </summary>
  public abstract class MonitoringGroup<TProfile>: IMonitoringGroup<TProfile> where TProfile: VariableSourceProfile
  {
    /// <summary>
    /// Guards monitoredVariables and the creation and clearing of pollCancellation.
    /// </summary>
    private readonly object lockObj = new object();
    /// <summary>
    /// Outer key is the root variable address and inner key is the monitored item id, so several
    /// items on one address share a single read. StopMonitoring removes empty inner dictionaries,
    /// so the outer count equals the number of addresses still monitored.
    /// </summary>
    private readonly IDictionary<DataAddress, IDictionary< uint, MonitoredItemWrapper>> monitoredVariables = new Dictionary<DataAddress, IDictionary< uint, MonitoredItemWrapper>>();
    /// <summary>
    /// Non-null while a polling loop has been started; StartPolling and StopPolling use null to
    /// mean stopped.
    /// </summary>
    private CancellationTokenSource pollCancellation;

    protected MonitoringGroup(IClock clock, VariableSourceProfile profile)
    {
      Clock = clock ?? throw new ArgumentNullException(nameof(clock));
      Profile = profile;
      // Counters are built from the profile and initialized before any poll iteration can use
      // them.
      SamplingCounters = new SamplingCounters(Profile);
      SamplingCounters.InitCounter();
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Initialize Monitoring Group for {Profile.DisplayName}");
    }

    /// <summary>
    ///   See <see cref="IDisposable.Dispose()" /> for more details.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    ///   See <see cref="IMonitoringGroup{TProfile}.Profile" /> for more details.
    /// </summary>
    public VariableSourceProfile Profile { get; }

    /// <summary>
    ///   See <see cref="IMonitoringGroup.ModifyMonitoring" /> for more details.
    /// </summary>
    public bool ModifyMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemModifyRequest request)
    {
      // Items are stored under the root variable's address, the same key StartMonitoring uses, so
      // the lookup must go through GetRootVariableInfo as well.
      DataAddress variableAddress = variableAccess.GetRootVariableInfo().Address;
      lock (lockObj)
      {
        if (!monitoredVariables.TryGetValue(variableAddress, out IDictionary<uint, MonitoredItemWrapper> wrappers))
        {
          return false;
        }

        if (!wrappers.TryGetValue(handle.MonitoredItemId, out MonitoredItemWrapper itemWrapper))
        {
          return false;
        }

        // Storing the new handle makes later callbacks report with it.
        itemWrapper.ItemHandle = handle;
        itemWrapper.DataChangeTrigger = GetTrigger(request.RequestedParameters);
        // NextSampleTime is not recomputed here, so a changed interval is first used when the item
        // is next rescheduled after a report.
        itemWrapper.SamplingInterval = TimeSpan.FromMilliseconds(request.RequestedParameters.SamplingInterval);

        return true;
      }
    }

    /// <summary>
    ///   See <see cref="IMonitoringGroup.SetMonitoringMode" /> for more details.
    /// </summary>
    public bool SetMonitoringMode(IVariableAccess variableAccess1, MonitoredItemHandle handle, MonitoringMode monitoringMode)
    {
      // The address is resolved from the handle's node user data; if that is not an
      // IVariableAccess, the call returns false.
      if (!(handle.NodeHandle.UserData is IVariableAccess variableAccess))
      {
        return false;
      }

      DataAddress variableAddress = variableAccess.GetRootVariableInfo().Address;
      lock (lockObj)
      {
        if (!monitoredVariables.TryGetValue(variableAddress, out IDictionary<uint, MonitoredItemWrapper> wrappers))
        {
          return false;
        }

        if (!wrappers.TryGetValue(handle.MonitoredItemId, out MonitoredItemWrapper itemWrapper))
        {
          return false;
        }

        // Disabled items are skipped by NextVariablesToPoll and get no reports, but
        // ReportDataChanges still reschedules them.
        itemWrapper.MonitoringMode = monitoringMode;

        return true;
      }
    }

    /// <summary>
    ///   See <see cref="IMonitoringGroup.StopMonitoring" /> for more details.
    /// </summary>
    public bool StopMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle)
    {
      DataAddress variableAddress = variableAccess.GetRootVariableInfo().Address;
      lock (lockObj)
      {
        if (!monitoredVariables.TryGetValue(variableAddress, out IDictionary< uint, MonitoredItemWrapper> wrappers))
        {
          return false;
        }

        // Returns false when this item id was never registered for the address.
        if (!wrappers.Remove(handle.MonitoredItemId))
        {
          return false;
        }

        // Drops the empty inner table so monitoredVariables.Count reaches zero when the last item
        // goes.
        if (wrappers.Count == 0)
        {
          monitoredVariables.Remove(variableAddress);
        }

        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"StopMonitoring of {handle.NodeId} in monitoring group {Profile.DisplayName}. Variable {variableAddress} (now {wrappers.Count} time(s) monitored).");

        // The loop is stopped once nothing is monitored; a later StartMonitoring starts a new one.
        if (monitoredVariables.Count == 0)
        {
          StopPolling();
        }

        return true;
      }
    }

    /// <summary>
    ///   See <see cref="IMonitoringGroup{TProfile}.Shutdown()" /> for more details.
    /// </summary>
    public void Shutdown()
    {
      // Cancels the loop first, then empties the table under the lock.
      StopPolling();
      lock (lockObj)
      {
        monitoredVariables.Clear();
      }
    }

    /// <summary>
    ///   See <see cref="IMonitoringGroup.StartMonitoring" /> for more details.
    /// </summary>
    public void StartMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
    {
      // A binding from another profile belongs to a different monitoring group and is rejected.
      if (!variableAccess.Profile.Equals(Profile))
      {
        throw new ArgumentException($"The binding has an invalid address {variableAccess.Address}! Expected is {Profile.Uri}", nameof(variableAccess));
      }

      DataAddress variableAddress = variableAccess.GetRootVariableInfo().Address;
      MonitoredItemWrapper itemWrapper;
      int monitoredItembyAddress;
      lock (lockObj)
      {
        // The first item on an address creates that address's inner table.
        if (!monitoredVariables.TryGetValue(variableAddress, out IDictionary< uint, MonitoredItemWrapper> wrappers))
        {
          monitoredVariables[variableAddress] = wrappers = new Dictionary< uint, MonitoredItemWrapper>();
        }

        // The same item id twice on one address throws; ids are only checked within the address's
        // own table.
        if (wrappers.TryGetValue(handle.MonitoredItemId, out MonitoredItemWrapper existing))
        {
          throw new ArgumentException($"Try to add an existing MonitoredItemHandle {handle.NodeId} to the monitoring group! New address {variableAccess.Address}! Current address {existing.Binding.Address}",
                                      nameof(variableAccess));
        }

        itemWrapper = new MonitoredItemWrapper(variableAccess,
                                                callback,
                                                settings.ItemToMonitor.DataEncoding,
                                                settings.ItemToMonitor.IndexRange,
                                                GetTrigger(settings.RequestedParameters),
                                                handle,
                                                settings.MonitoringMode,
                                                TimeSpan.FromMilliseconds(settings.RequestedParameters.SamplingInterval));
        wrappers[handle.MonitoredItemId] = itemWrapper;
        // The count is captured under the lock so the log message below reads a consistent value.
        monitoredItembyAddress = wrappers.Count;
      } // lockObj

      // Called outside the lock; StartPolling takes lockObj itself and does nothing if a loop
      // already runs.
      StartPolling();
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"StartMonitoring of {handle.NodeId} with samplingInterval {itemWrapper.SamplingInterval} in monitoring group {Profile.DisplayName}. Variable {variableAddress} ({monitoredItembyAddress} time(s) monitored)");

      // An enabled item gets an immediate initial value instead of waiting for the first poll. Its
      // next sample time is set only after that report.
      if (itemWrapper.MonitoringMode != MonitoringMode.Disabled)
      {
        itemWrapper.Binding.GetRootVariableInfo()
                    .ReadAsync(itemWrapper, itemWrapper.SamplingInterval)
                    .ContinueWith(task =>
                                  {
                                    ReportDataChange(itemWrapper, task.Result);
                                    // Scheduled from zero, not from the current poll time: for a
                                    // 250 ms interval NextSampleTime becomes 250, so the item is
                                    // due once the poll clock passes 250 ms.
                                    itemWrapper.NextSampleTime = CalculateNextSampleTime(TimeSpan.Zero, itemWrapper.SamplingInterval);
                                  });
      }
      else
      {
        // A disabled item still gets a schedule, so it is ready to be polled if its mode is later
        // changed.
        itemWrapper.NextSampleTime = CalculateNextSampleTime(TimeSpan.Zero, itemWrapper.SamplingInterval);
      }
    }

    /// <summary>
    ///   Override in sub classes to implement profile specific reading methods.
    /// </summary>
    /// <param name="readParameters">The parameters to read.</param>
    /// <param name="startOfIteration">The time elapsed since the start of the monitoring group.</param>
    protected abstract Task<long> ReadVariables(IList<ReadParameter> readParameters, TimeSpan startOfIteration, IStopwatch stopwatch);

    protected IClock Clock { get; }

    private SamplingCounters SamplingCounters { get; }

    /// <summary>
    /// For each address, keeps only enabled items whose NextSampleTime is at or before the
    /// iteration start, picks the earliest of them, drops addresses with none due, and orders the
    /// picks by NextSampleTime. Example with start 1000: items at 900 and 950 give 900, and an item
    /// at 1200 is not due. So at most one read per address per iteration.
    /// </summary>
    public static IEnumerable<MonitoredItemWrapper> NextVariablesToPoll(TimeSpan startOfIteration, IEnumerable<IDictionary<uint, MonitoredItemWrapper>> monitoredWrappers)
    {
      double start = startOfIteration.TotalMilliseconds;
      // With the null seed, the lifted comparison is false and the current item is taken. On equal
      // times the later item replaces the earlier one.
      return monitoredWrappers.Select(itemWrappers => itemWrappers.Values.Where(wrapper => wrapper.MonitoringMode != MonitoringMode.Disabled)
                                      .Where(wrapper => wrapper.NextSampleTime - start <= 0)
                                      .Aggregate((MonitoredItemWrapper)null,
                                                  (fw, cw) => fw?.NextSampleTime < cw.NextSampleTime ? fw : cw))
                              .Where(wrapper => wrapper != null)
                              .OrderBy(wrapper => wrapper.NextSampleTime);
    }

    /// <summary>
    /// Same selection as NextVariablesToPoll, but each address's due items are sorted and the first
    /// is taken, so among equal NextSampleTime values the first item wins instead of the last.
    /// </summary>
    public static IEnumerable<MonitoredItemWrapper> NextVariablesToPoll1(TimeSpan startOfIteration, IEnumerable<IDictionary<uint, MonitoredItemWrapper>> monitoredWrappers)
    {
      double start = startOfIteration.TotalMilliseconds;
      return monitoredWrappers.Select(itemWrappers => itemWrappers.Values.Where(itemWrapper => itemWrapper.MonitoringMode != MonitoringMode.Disabled)
                                      .Where(itemWrapper => itemWrapper.NextSampleTime - start <= 0)
                                      .OrderBy(wrapper => wrapper.NextSampleTime)
                                      .ToArray())
                              .Select(itemWrappers => itemWrappers.FirstOrDefault())
                              .Where(itemWrapper => itemWrapper != null)
                              .OrderBy(wrapper => wrapper.NextSampleTime);
    }

    /// <summary>
    /// Only stops polling; the item table is left as is.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        StopPolling();
      }
    }

    /// <summary>
    /// Subclasses call this with the value read for a root address and the poll-clock time after
    /// the read, the same time base as startOfIteration.
    /// </summary>
    protected void ReportDataChanges(DataAddress variableAddress, DataSourceValue dataValue, TimeSpan afterRead)
    {
      MonitoredItemWrapper[] monitoredItemWrappers;
      lock (lockObj)
      {
        if (!monitoredVariables.TryGetValue(variableAddress, out IDictionary< uint, MonitoredItemWrapper> wrappers))
        {
          return;
        }

        // A snapshot is taken under the lock so the background task iterates an array and not the
        // live dictionary.
        monitoredItemWrappers = wrappers.Values.ToArray();
        // The task is queued while the lock is held but runs after it is released, so client
        // callbacks do not run under lockObj. Any exception is logged rather than lost in the
        // task.
        Task.Run(() =>
        {
          try
          {
            TimeSpan now = afterRead;
            // LastSampleTime is rounded while NextSampleTime is ceilinged: with afterRead 1000.4
            // ms and a 250 ms interval, last becomes 1000 and next ceil(1250.4) = 1251.
            long nowInMilliseconds = (long)Math.Round(now.TotalMilliseconds);
            foreach (MonitoredItemWrapper variableInfo in monitoredItemWrappers)
            {
              if (variableInfo.MonitoringMode != MonitoringMode.Disabled)
              {
                ReportDataChange(variableInfo, dataValue);
              }

              // Disabled items are rescheduled too, so enabling one does not make it due at once
              // with a stale time.
              variableInfo.LastSampleTime = nowInMilliseconds;
              variableInfo.NextSampleTime = CalculateNextSampleTime(now, variableInfo.SamplingInterval);
            }
          }
          catch (Exception ex)
          {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Unexpected error in monitoring group {Profile.DisplayName}!");
          }
        });
      }
    }

    // ReSharper disable once StyleCop.SA1203
    private static long CalculateNextSampleTime(TimeSpan current, TimeSpan samplingInterval) => (long)Math.Ceiling(current.Add(samplingInterval).TotalMilliseconds);

    /// <summary>
    /// Without a filter body the trigger defaults to StatusValue; otherwise the filter is decoded
    /// as a DataChangeFilter and its trigger is used.
    /// </summary>
    private static DataChangeTrigger GetTrigger(MonitoringParameters requestedParameters)
    {
      DataChangeTrigger trigger = DataChangeTrigger.StatusValue;
      if (requestedParameters.Filter?.Body != null)
      {
        trigger = ExtensionObject.GetObject<DataChangeFilter>(requestedParameters.Filter)
                                    .Trigger;
      }

      return trigger;
    }

    /// <summary>
    /// Runs on the dedicated polling thread until the token is cancelled. Each iteration selects
    /// due items, reads them, and then sleeps out the rest of the profile's minimum sampling
    /// interval.
    /// </summary>
    private void DoPoll(CancellationToken cancellationToken)
    {
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Started polling for '{Profile.DisplayName}'.");

      IStopwatch pollStopwatch = Clock.StartNewStopwatch();
      while (!cancellationToken.IsCancellationRequested)
      {
        TimeSpan started = SamplingCounters.CountSampleRate(pollStopwatch.Elapsed);

        TimeSpan pollDuration = TimeSpan.Zero;
        try
        {
          // GetNextVariablesToPoll takes lockObj, so the table is read consistently while other
          // threads register or remove items.
          IList<ReadParameter> nextVariablesToPoll = GetNextVariablesToPoll(started, monitoredVariables);
          if (nextVariablesToPoll.Any())
          {
            // Blocking on Result keeps iterations from overlapping. The token passed to the
            // continuation makes a cancelled stop surface as an AggregateException holding the
            // cancellation.
            pollDuration = ReadVariables(nextVariablesToPoll, started, pollStopwatch)
                            .ContinueWith(task =>
                                            {
                                              SamplingCounters.CountSampleCountPerIteration(task.Result);
                                              return SamplingCounters.CountSampleDuration(pollStopwatch);
                                            }, cancellationToken)
                            .Result;
          }
        }
        catch (AggregateException aggregateEx)
        {
          // A single cancellation exception means StopPolling was called, so the loop exits rather
          // than logging an error.
          if (aggregateEx.InnerExceptions.Count == 1 && aggregateEx.InnerExceptions[0] is OperationCanceledException)
          {
            break;
          }

          var builder = new System.Text.StringBuilder($"Error polling {Profile.DisplayName}!");
          // Returning true marks every inner exception as handled, so all messages are collected
          // and nothing is rethrown.
          aggregateEx.Handle(e =>
                              {
                                builder.Append($"\r\n      InnerError: {e.Message}");
                                return true;
                              });
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(builder.ToString());
        }
        catch (Exception ex)
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Unexpected error in monitoring group {Profile.DisplayName}!");
        }

        // pollDuration stays zero when nothing was due or the read failed. Example: a 100 ms
        // minimum interval and a 30 ms poll give 65 ms of sleep; a poll longer than the interval
        // gives 1 ms.
        int timeToWait = (int)(Profile.MinimumSamplingInterval - pollDuration).TotalMilliseconds - 5; // take some send duration into account
        Thread.Sleep(timeToWait <= 0 ? 1 : timeToWait);
      } // loop forever

      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Stopped polling for {Profile.DisplayName}.");
    }

    private IList<ReadParameter> GetNextVariablesToPoll(TimeSpan startOfIteration, IDictionary<DataAddress, IDictionary< uint, MonitoredItemWrapper>> monitoredWrappers)
    {
      lock (lockObj)
      {
        // Builds one ReadParameter per selected item, holding its root variable, binding and
        // sampling interval.
        return NextVariablesToPoll(startOfIteration, monitoredWrappers.Values)
              .Select(wrapper => new ReadParameter(wrapper.Binding.GetRootVariableInfo(), wrapper.Binding, wrapper.SamplingInterval)).ToArray();
      }
    }

    /// <summary>
    /// Converts the source value through the item's binding, applies any index range and data
    /// encoding, and invokes the client callback. Errors are logged and not rethrown, so one
    /// failing item does not stop reports to the others.
    /// </summary>
    private void ReportDataChange(MonitoredItemWrapper itemWrapper, DataSourceValue value)
    {
      try
      {
        DataValue data = itemWrapper.Binding.GetValueFromSource(value).DataValue;
        if (!string.IsNullOrEmpty(itemWrapper.IndexRange))
        {
          DataValueUtils.ApplyIndexRange(data, itemWrapper.IndexRange);
        }

        if (!QualifiedName.IsNull(itemWrapper.DataEncoding))
        {
          DataValueUtils.ApplyDataEncoding(data, itemWrapper.DataEncoding);
        }

        itemWrapper.Callback(null, itemWrapper.ItemHandle, data, false);
      }
      catch (Exception ex)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Unexpected error reporting data change for {itemWrapper.Binding.Address} in monitoring group {Profile.DisplayName}!");
      }
    }

    /// <summary>
    /// Checks without the lock first so callers skip locking when a loop already runs, then checks
    /// again under the lock so two concurrent starts cannot both create a loop.
    /// </summary>
    private void StartPolling()
    {
      if (pollCancellation != null)
      {
        return;
      }

      lock (lockObj)
      {
        if (pollCancellation != null)
        {
          return;
        }

        pollCancellation = new CancellationTokenSource();
        try
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Start polling for '{Profile.DisplayName}'.");
          // LongRunning gives the loop its own thread instead of a pool thread. The continuation
          // only logs once DoPoll has returned.
          Task.Factory.StartNew(() => DoPoll(pollCancellation.Token),
                                pollCancellation.Token,
                                TaskCreationOptions.LongRunning,
                                TaskScheduler.Default)
              .ContinueWith(task =>
                            {
                              LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"Monitoring group for {Profile.DisplayName}: shutdown ok");
                            })
              .ConfigureAwait(false);
        }
        catch (OperationCanceledException ex)
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Monitoring group for {Profile.DisplayName} join polling thread failed!");
        }
        catch (Exception ex)
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Monitoring group for {Profile.DisplayName} join polling thread failed!");
        }
      } // lock
    }

    /// <summary>
    /// Cancel, dispose and clear happen together under the lock; the loop sees the cancellation at
    /// the top of its next iteration or through the cancelled read continuation.
    /// </summary>
    private void StopPolling()
    {
      if (pollCancellation == null)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"Monitoring group for {Profile.DisplayName} is not active: shutdown ok");
        return;
      }

      lock (lockObj)
      {
        pollCancellation?.Cancel();
        pollCancellation?.Dispose();
        pollCancellation = null;
      }
    }
  }
}
