namespace TorteRen.Framework.Components.Windows.Process
{
  using System.Collections.Generic;
  using TorteRen.Framework.DataInfo;
  using TorteRen.Framework.DataSource;
  using TorteRen.Framework.DataSource.Variable;
  using TorteRen.Framework.Components.Windows.PerformanceMonitor;
  using JetBrains.Annotations;

  /// <summary>
  /// The WinProcessInfoVariableSource class is required to read the data from a windows process.
  /// </summary>
  [UsedImplicitly]
  public class WinProcessInfoVariableSource : VariableSource<WinProcessInfoSourceProfile>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WinProcessInfoVariableSource"/> class.
    /// </summary>
    /// <param name="monitoringGroup">The monitoring group.</param>
    /// <param name="reader">The data source reader.</param>
    /// <param name="writer">The data source writer.</param>
    public WinProcessInfoVariableSource(IMonitoringGroup<WinProcessInfoSourceProfile> monitoringGroup,
                                        IVariableReader<WinProcessInfoSourceProfile> reader,
                                        IVariableWriter<WinProcessInfoSourceProfile> writer) :
      base(WinProcessInfoSourceProfile.Instance, monitoringGroup, reader, writer)
    {
    }

    /// <summary>
    /// Gets data information about the specified address.
    /// </summary>
    /// <param name="address">The absolute address.</param>
    /// <returns>
    /// The requested property information or an empty info if no such property information could be found.
    /// </returns>
    /// <remarks>
    /// The caller is responsible to dispose the result.
    /// </remarks>
    public override IDataInfo Get(DataAddress address)
    {
      // The address is split into category, instance names and counter; the counter part becomes
      // the browse name.
      PerformanceHelper.ParseAddress(address, SourceProfile, out string category, out string names,
                                     out string counter);
      // Null means this source does not serve the address, because only the "Process" category is
      // handled.
      if (category != "Process")
      {
        return null;
      }
      // "*" or blank names watch every process; otherwise a comma list is split with empty entries
      // dropped, so "a,,b" gives two names.
      return names == "*" || string.IsNullOrWhiteSpace(names) ?
                 new WinProcessVariableDataInfo(address, counter, (IVariableReader<WinProcessInfoSourceProfile>)Reader) :
                 new WinProcessVariableDataInfo(address, counter, (IVariableReader<WinProcessInfoSourceProfile>)Reader, names.Split(new[] { ','},
                                                                                      System.StringSplitOptions.
                                                                                        RemoveEmptyEntries));
    }

    /// <summary>
    /// Queries properties beginning from the specified starting address.
    /// </summary>
    /// <param name="startAddress">The absolute start address.</param>
    /// <param name="maxDepth">The maximum depth.</param>
    /// <returns>
    /// The found items. If no such items could be found an empty enumeration is returned.
    /// </returns>
    /// <remarks>
    /// The caller is responsible to dispose the result and all elements.
    /// </remarks>
    public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
    {
      // The process source has no hierarchy, so a query yields at most the one item at the start
      // address and ignores maxDepth.
      IDataInfo item = Get(startAddress);
      if (item == null)
      {
        return System.Array.Empty<IDataInfo>();
      }
      return new[] { item };
    }
  }
}
