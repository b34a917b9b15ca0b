/*
 * Reads the Windows "Process" performance counters for a set of process instances and returns them
 * as one array-valued DataValue of ProcessResource records. It works in one of two modes: a fixed
 * list of names given at construction, or a dynamic mode that adds every instance the category
 * reports each time a sample is taken. GetNextSample asks each ProcessSamples entry for its next
 * value, keeps only those with a Good status, and wraps their ProcessResource bodies together with
 * the latest source timestamp. Each ProcessSamples holds six counters plus a chain of PerfSample
 * values and optionally a System.Diagnostics.Process used for file-version, start-time and module
 * details. The lockObj field serialises access to processSamplesMap across ProcessNames,
 * UpdateCounterList and GetNextSample.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.Windows.PerformanceMonitor;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.NullObjects;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.Windows.Process
{
  /// <summary>
  ///   The WinProcessVariableDataInfo defines the basic variable information for a windows process variable.
  /// </summary>
  public class WinProcessVariableDataInfo : VariableDataInfo<WinProcessInfoSourceProfile>
  {
    /// <summary>
    /// Shared by every instance: its CategoryName feeds each PerformanceCounter in ProcessSamples,
    /// and UpdateCounterList enumerates its instance names.
    /// </summary>
    private static readonly PerformanceCounterCategory ProcessCategory =
      new PerformanceCounterCategory("Process");

    private readonly object lockObj = new object();

    /// <summary>
    /// Keyed by counter instance name; being a SortedDictionary, both ProcessNames and the output
    /// array come out in key order.
    /// </summary>
    private readonly IDictionary<string, ProcessSamples> processSamplesMap =
      new SortedDictionary<string, ProcessSamples>();

    /// <summary>
    ///   Initializes a new instance of the <see cref="WinProcessVariableDataInfo" /> class for the given processes.
    /// </summary>
    /// <param name="address">Data access info.</param>
    /// <param name="browseName">Unified access info.</param>
    /// <param name="reader">The variable reader.</param>
    /// <param name="processNames">The process name, that will be observed. </param>
    public WinProcessVariableDataInfo(DataAddress address, string browseName,
                                      IVariableReader<WinProcessInfoSourceProfile> reader,
                                      IList<string> processNames) : base(address,
                                                                         WinProcessInfoSourceProfile.Instance, reader,
                                                                         new NullVariableWriter
                                                                           <WinProcessInfoSourceProfile>(),
                                                                         AccessLevels.CurrentRead, Variant.Null)
    {
      // An empty name list switches to dynamic mode, so passing no names behaves like the
      // all-processes constructor.
      AllDynamic = !processNames.Any();
      AbsoluteName = new AbsoluteName(browseName);
      SourceDataType = typeof(ProcessResource[]);
      // The array length equals the number of requested names, e.g. ["a","b"] gives [2]; an empty
      // list gives [0].
      Dimensions = new[] { (uint)processNames.Count };
      if (!AllDynamic)
      {
        // Replaces the field's initial empty map; ToDictionary throws ArgumentException if
        // processNames contains a duplicate name. Each entry is created with addProcess true, so
        // it also looks up a running process.
        processSamplesMap = new SortedDictionary<string, ProcessSamples>(
          processNames.ToDictionary(n => n, n => new ProcessSamples(n, true)));
      }
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="WinProcessVariableDataInfo" /> class for all processes.
    /// </summary>
    /// <param name="address">Data access info.</param>
    /// <param name="browseName">Unified access info.</param>
    /// <param name="reader">The variable reader.</param>
    public WinProcessVariableDataInfo(DataAddress address, string browseName,
                                      IVariableReader<WinProcessInfoSourceProfile> reader) : base(address,
                                                                                                  WinProcessInfoSourceProfile
                                                                                                    .Instance, reader,
                                                                                                  new NullVariableWriter
                                                                                                    <
                                                                                                      WinProcessInfoSourceProfile
                                                                                                    >(),
                                                                                                  AccessLevels
                                                                                                    .CurrentRead,
                                                                                                  Variant.Null)
    {
      AllDynamic = true;
      AbsoluteName = new AbsoluteName(browseName);
      SourceDataType = typeof(ProcessResource[]);
      // A single dimension of length 0, since the number of processes is not known up front.
      Dimensions = new uint[1];
    }

    /// <summary>
    ///   Gets whether all processes should be monitored or only those in <see cref="ProcessNames" />.
    /// </summary>
    public bool AllDynamic { get; }

    /// <summary>
    ///   Gets the names of all monitored processes.
    /// </summary>
    public IList<string> ProcessNames
    {
      get
      {
        lock (lockObj)
        {
          // Returns a snapshot copy taken under the lock, so callers never enumerate the live map
          // while UpdateCounterList adds to it.
          return new ReadOnlyCollection<string>(processSamplesMap.Keys.ToList());
        }
      }
    }

    /// <summary>
    ///   Creates the binding.
    /// </summary>
    /// <returns>
    ///   The <see cref="VariableBinding" /> is based on this instance.
    /// </returns>
    public override VariableBinding CreateBinding()
    {
      // Passes true only in fixed-name mode.
      return new ProcessArrayBinding(this, !AllDynamic);
    }

    /// <summary>
    ///   Gets the next sample.
    /// </summary>
    /// <returns>
    ///   The result of the next sample.
    /// </returns>
    public DataValue GetNextSample()
    {
      if (AllDynamic)
      {
        // Runs before the sampling lock is taken; UpdateCounterList takes the same lock itself.
        UpdateCounterList();
      }
      DataValue[] values;
      DateTime timeStamp;
      StatusCode status;
      lock (lockObj)
      {
        var valueList = new List<DataValue>();
        // Entries whose counters have failed stay in the map but now return BadInternalError, so
        // the IsGood check below drops them.
        foreach (ProcessSamples optionsSample in processSamplesMap.Values)
        {
          try
          {
            DataValue unboxedValue = optionsSample.GetNextValue();
            if (unboxedValue.StatusCode.IsGood())
            {
              valueList.Add(unboxedValue);
            }
          }
          catch (InvalidOperationException)
          {
          }
        }
        values = valueList.ToArray();
      }
      // No usable process at all, including an empty map, produces a single bad value instead of
      // an empty array.
      if (values.Length == 0)
      {
        return new DataValue(StatusCodes.BadInternalError);
      }
      // The newest timestamp among the kept samples becomes the array's timestamp, e.g. samples at
      // t1 and t2 with t2 later give t2.
      timeStamp = values.Max(d => d.SourceTimestamp);
      status = values.Max(d => d.StatusCode);
      // Each kept value holds a ProcessResource inside an extension object; its Body is unwrapped
      // and the bodies are re-wrapped as one IEncodeable array.
      return new DataValue(new Variant((IEnumerable<IEncodeable>)values.Select(value =>
                             ((ProcessResource)value.WrappedValue.ToExtensionObject().Body)).ToArray()), timeStamp)
             { StatusCode = status };
    }

    /// <summary>
    /// Only adds entries, never removes them, so names seen once stay in the map for the life of
    /// the object.
    /// </summary>
    private void UpdateCounterList()
    {
      lock (lockObj)
      {
        foreach (string instance in PerformanceHelper.GetInstanceNames(ProcessCategory))
        {
          // Instances named "SearchProtocolHost" are never added to the map.
          if (instance == "SearchProtocolHost")
          {
            continue;
          }
          if (!processSamplesMap.ContainsKey(instance))
          {
            // Dynamic entries use addProcess false, so they have no Process or file-version data
            // and report only counter values.
            processSamplesMap.Add(instance, new ProcessSamples(instance, false));
          }
        }
      }
    }

    /// <summary>
    /// Per-process sampler: the counters are read through PerfSample values that are replaced on
    /// every call, and IsInvalid latches once a read fails.
    /// </summary>
    private class ProcessSamples : IDisposable
    {
      private readonly FileVersionInfo fileVersionInfo;

      private bool isAccessDenied;

      #region Counter

      /// <summary>
      /// When addProcess is true, the first running process with this name is attached; if none is
      /// running, Process stays null.
      /// </summary>
      public ProcessSamples(string processName, bool addProcess)
      {
        CounterPercentTime = new PerformanceCounter(ProcessCategory.CategoryName, "% Processor Time", processName);
        CounterElapsedTime = new PerformanceCounter(ProcessCategory.CategoryName, "Elapsed Time", processName);
        CounterProcessId = new PerformanceCounter(ProcessCategory.CategoryName, "ID Process", processName);
        CounterCreatingProcessId =
          new PerformanceCounter(ProcessCategory.CategoryName, "Creating Process ID", processName);
        CounterPrivateBytes = new PerformanceCounter(ProcessCategory.CategoryName, "Private Bytes", processName);
        CounterWorkingSet = new PerformanceCounter(ProcessCategory.CategoryName, "Working Set", processName);

        SamplePercentTime = new PerfSample(CounterPercentTime);
        SampleElapsedTime = new PerfSample(CounterElapsedTime);
        SampleProcessId = new PerfSample(CounterProcessId);
        SampleCreatingProcessId = new PerfSample(CounterCreatingProcessId);
        SamplePrivateBytes = new PerfSample(CounterPrivateBytes);
        SampleWorkingSet = new PerfSample(CounterWorkingSet);
        if (addProcess)
        {
          Process = global::System.Diagnostics.Process.GetProcessesByName(processName).FirstOrDefault();
          fileVersionInfo = GetFileVersionInfo();
        }
      }

      /// <summary>
      /// Builds the same counters from the given process's name and always attaches that process.
      /// </summary>
      public ProcessSamples(global::System.Diagnostics.Process process)
      {
        CounterPercentTime = new PerformanceCounter(ProcessCategory.CategoryName, "% Processor Time",
                                                    process.ProcessName);
        CounterElapsedTime = new PerformanceCounter(ProcessCategory.CategoryName, "Elapsed Time", process.ProcessName);
        CounterProcessId = new PerformanceCounter(ProcessCategory.CategoryName, "ID Process", process.ProcessName);
        CounterCreatingProcessId = new PerformanceCounter(ProcessCategory.CategoryName, "Creating Process ID",
                                                          process.ProcessName);
        CounterPrivateBytes = new PerformanceCounter(ProcessCategory.CategoryName, "Private Bytes", process.ProcessName);
        CounterWorkingSet = new PerformanceCounter(ProcessCategory.CategoryName, "Working Set", process.ProcessName);

        SamplePercentTime = new PerfSample(CounterPercentTime);
        SampleElapsedTime = new PerfSample(CounterElapsedTime);
        SampleProcessId = new PerfSample(CounterProcessId);
        SampleCreatingProcessId = new PerfSample(CounterCreatingProcessId);
        SamplePrivateBytes = new PerfSample(CounterPrivateBytes);
        SampleWorkingSet = new PerfSample(CounterWorkingSet);

        Process = process;
        fileVersionInfo = GetFileVersionInfo();
      }

      /// <summary>
      /// Releases the six counters and, if present, the attached process.
      /// </summary>
      public void Dispose()
      {
        CounterPercentTime.Dispose();
        CounterElapsedTime.Dispose();
        CounterProcessId.Dispose();
        CounterCreatingProcessId.Dispose();
        CounterPrivateBytes.Dispose();
        CounterWorkingSet.Dispose();
        Process?.Dispose();
      }

      /// <summary>
      /// Once true it never resets, so every later GetNextValue call returns BadInternalError
      /// without touching the counters.
      /// </summary>
      public bool IsInvalid { get; private set; }

      private PerformanceCounter CounterCreatingProcessId { get; }

      private PerformanceCounter CounterElapsedTime { get; }

      private PerformanceCounter CounterPercentTime { get; }

      private PerformanceCounter CounterPrivateBytes { get; }

      private PerformanceCounter CounterProcessId { get; }

      private PerformanceCounter CounterWorkingSet { get; }

      private global::System.Diagnostics.Process Process { get; }

      private PerfSample SampleCreatingProcessId { get; set; }

      private PerfSample SampleElapsedTime { get; }

      private PerfSample SamplePercentTime { get; set; }

      private PerfSample SamplePrivateBytes { get; }

      private PerfSample SampleProcessId { get; set; }

      private PerfSample SampleWorkingSet { get; set; }
      #endregion Counter

      [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
      public DataValue GetNextValue()
      {
        // Short-circuits entries whose counters have already failed.
        if (IsInvalid)
        {
          return new DataValue(StatusCodes.BadInternalError);
        }
        try
        {
          // Only four samples advance here; SampleElapsedTime and SamplePrivateBytes keep the
          // values created in the constructor.
          SamplePercentTime = SamplePercentTime.GetNextSample(CounterPercentTime);
          SampleProcessId = SampleProcessId.GetNextSample(CounterProcessId);
          SampleCreatingProcessId = SampleCreatingProcessId.GetNextSample(CounterCreatingProcessId);
          SampleWorkingSet = SampleWorkingSet.GetNextSample(CounterWorkingSet);
        }
        catch (InvalidOperationException)
        {
          // The first InvalidOperationException from any counter marks the entry as permanently
          // unusable.
          IsInvalid = true;
          return new DataValue(StatusCodes.BadInternalError);
        }

        // CPU usage, working-set memory, PID and parent PID come from the counter samples, and the
        // name is the counter instance name.
        var processResource = new ProcessResource
                              {
                                Name = CounterPercentTime.InstanceName,
                                CpuUsage = (double)SamplePercentTime.Value,
                                Memory = (ulong)SampleWorkingSet.Value,
                                PID = (uint)SampleProcessId.Value,
                                ParentPID = (uint)SampleCreatingProcessId.Value
                              };
        // fileVersionInfo is null for dynamic entries and whenever GetFileVersionInfo could not
        // read it, so these fields are then left unset.
        if (fileVersionInfo != null)
        {
          processResource.Description = fileVersionInfo.FileDescription;
          processResource.FileVersion = fileVersionInfo.FileVersion;
          processResource.ProductName = fileVersionInfo.ProductName;
          processResource.ProductVersion = fileVersionInfo.ProductVersion;
        }
        // Do not try to get Process-level properties if the process has already ended or access is denied.
        if (Process == null || isAccessDenied)
        {
          // The result still carries the counter data, stamped with the CPU sample's timestamp.
          return new DataValue(new Variant(processResource), SamplePercentTime.TimeStamp);
        }
        try
        {
          // A start time is copied only when it is later than DateTime.MinValue.
          if (Process.StartTime > DateTime.MinValue)
          {
            processResource.StartTime = Process.StartTime;
          }
          // A null MainModule leaves ModuleName null.
          processResource.ModuleName = Process.MainModule?.ModuleName;
        }
        catch (Win32Exception e)
        {
          // A Win32Exception is caught here, and only a NativeErrorCode different from
          // ProcessExtensions.AccessDenied sets isAccessDenied, which makes later calls skip this
          // block. The counter values are returned either way.
          if (e.NativeErrorCode != ProcessExtensions.AccessDenied)
          {
            isAccessDenied = true;
          }
        }
        return new DataValue(new Variant(processResource), SamplePercentTime.TimeStamp);
      }

      // ReSharper disable once AssignNullToNotNullAttribute
      // ReSharper disable once PossibleInvalidOperationException
      // ReSharper disable once AccessToDisposedClosure
      private FileVersionInfo GetFileVersionInfo()
      {
        try
        {
          // Returns null when there is no process, no main module, or a main module file name
          // starting with the "\??\" prefix; otherwise it returns that module's FileVersionInfo.
          return Process?.MainModule == null || Process.MainModule.FileName.StartsWith("\\??\\") ? null :
                                                                                                    Process.MainModule
                                                                                                           .
                                                                                                           FileVersionInfo;
        }
        catch (Win32Exception e)
        {
          // Mirrors the handling in GetNextValue: a code other than ProcessExtensions.AccessDenied
          // sets isAccessDenied, and every Win32Exception ends in a null result.
          if (e.NativeErrorCode != ProcessExtensions.AccessDenied)
          {
            isAccessDenied = true;
          }
        }
        catch (FileNotFoundException)
        {
        }
        // Reached after any caught exception, including FileNotFoundException, so the caller
        // receives no version data.
        return null;
      }
    }
  }
}
