namespace TorteRen.Framework.Components.Windows.Process
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reactive.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using TorteRen.Framework.DataSource.Variable;
  using JetBrains.Annotations;
  using NormeTra.UaBase;

  /// <summary>
  /// The WinProcessInfoVariableReader class reads the value of a winprocess info.
  /// This type is used by the default <see cref="IVariableSource"/>.
  /// </summary>
  /// <seealso cref="WinProcessInfoSourceProfile"/>
  /// <seealso cref="IVariableReader{TProfile}"/>
  /// <seealso cref="VariableSource"/>
  [UsedImplicitly]
  public class WinProcessInfoVariableReader : IVariableReader<WinProcessInfoSourceProfile>
  {
    /// <summary>
    /// Reads the value of the process information.
    /// </summary>
    /// <param name="readParameter">The read parameter.</param>
    /// <returns>
    /// The task which is waiting for the value.
    /// </returns>
    public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
    {
      // Sampling performance counters blocks, so the read runs on a thread-pool task.
      return Task.Run(() => ReadIntern(readParameter));
    }

    /// <summary>
    /// Reads the values of the process information.
    /// </summary>
    /// <param name="readParameters">The read parameter.</param>
    /// <param name="cancellationToken">Propagates notification, that the operation should be cancelled.</param>
    /// <returns>
    /// The task which is waiting for the value.
    /// </returns>
    public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters,
                                                        CancellationToken cancellationToken)
    {
      // ToList forces every read inside the task; a lazy Select would run the reads on the
      // caller's thread when enumerated.
      return Task.Run<IEnumerable<DataSourceValue>>(() => readParameters.Select<ReadParameter, DataSourceValue>(ReadIntern).ToList(),
                                                    cancellationToken);
    }

    /// <summary>
    /// Watches for changes.
    /// </summary>
    /// <param name="variableInfos">The variable information to be watch.</param>
    /// <returns>
    /// The un-subscription token.
    /// </returns>
    public IObservable<DataSourceValue> WatchChanges(IEnumerable<Framework.DataInfo.IVariableInfo> variableInfos)
    {
      // Values are only read on demand, so the stream never pushes changes.
      return Observable.Never<DataSourceValue>();
    }

    /// <summary>
    /// Gets the target profile.
    /// </summary>
    /// <value>
    /// The process info source profile.
    /// </value>
    public WinProcessInfoSourceProfile Profile => WinProcessInfoSourceProfile.Instance;

    private static DataSourceValue ReadIntern(ReadParameter readParameter)
    {
      DataValue read;
      // Only WinProcessVariableDataInfo can be sampled; any other info gets a bad status instead
      // of an exception.
      var winProcessSource = readParameter.VariableInfo as WinProcessVariableDataInfo;
      if (winProcessSource != null)
      {
        read = winProcessSource.GetNextSample();
      }
      else
      {
        read = new DataValue(new StatusCode(0x809E0000));
      }
      return new DataSourceValue(readParameter.VariableInfo, read, readParameter.CallerState);
    }
  }
}
