/*
 * Exposes Windows performance counters as a browsable tree: categories at the root, then instances
 * of multi-instance categories, then counters as leaf variables. Get resolves a single address,
 * answering the root itself with a folder and handing every other address to PerformanceHelper.
 * Query walks down from an address lazily. It combines categories from IterateCategories, instance
 * folders built from the helper's instance names, and counters from IterateCounters, and it calls
 * itself with a reduced depth below the root. Every address is built from names escaped by
 * PerformanceHelper, and counter infos share this source's Reader and Writer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    [UsedImplicitly]
    public class WinPerfVariableSource : VariableSource<WinPerfMonVariableSourceProfile>
    {
        public WinPerfVariableSource([NotNull] IMonitoringGroup<WinPerfMonVariableSourceProfile> monitoring,
            [NotNull] IVariableReader<WinPerfMonVariableSourceProfile> reader,
            [NotNull] IVariableWriter<WinPerfMonVariableSourceProfile> writer)
            : base(WinPerfMonVariableSourceProfile.Instance, monitoring, reader, writer)
        {
        }

        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);

            if (address.IsRoot)
            {
                // The root is answered directly as a folder, without querying the performance
                // counter system.
                return new VariableFolderInfo(
                    address,
                    WinPerfMonVariableSourceProfile.Instance,
                    null,
                    false
                );
            }

            return PerformanceHelper.GetPerformanceInfo(address, Reader, Writer);
        }

        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // Because this is an iterator, nothing here runs until enumeration starts, so address
            // verification and this culture change happen on the first MoveNext. The culture is
            // set on the current thread and stays in effect after the enumeration ends.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Profile.VerifyAddress(startAddress);

            // Results never include the start address itself, so a depth of zero yields nothing at
            // all.
            if (maxDepth == 0)
            {
                yield break;
            }

            // For the root, depth 1 yields only the categories. Deeper queries continue below
            // each category, right after it.
            if (startAddress.IsRoot)
            {
                foreach (IDataInfo item in IterateCategories())
                {
                    yield return item;

                    // Check if we should iterate more
                    if (maxDepth > 1)
                    {
                        // Example: maxDepth 2 from the root yields each category followed by
                        // Query(category, 1). That gives the counters of a single-instance
                        // category, or only the instance folders of a multi-instance one.
                        foreach (IDataInfo child in Query(item.Address, maxDepth - 1))
                        {
                            yield return child;
                        }
                    }
                }

                yield break;
            }

            // Get info of start address and continue by enumerating the children
            IDataInfo info =
                PerformanceHelper.GetPerformanceInfo(startAddress, Reader, Writer);

            // Check if an entry or something with not supported hierarchy were provided
            if (info is WinPerfVariableDataInfo)
            {
                // A counter is a leaf and has no children to list.
                yield break;
            }

            var folderDataInfo = info as WinPerfFolderDataInfo;
            if (folderDataInfo == null)
            {
                // Any other info type, null included, ends the enumeration with no results.
                yield break;
            }

            var category = folderDataInfo.CounterCategory;
            // Counters of a single-instance category or of one specific instance are yielded
            // whatever maxDepth is, since it is at least 1 by this point.
            if (folderDataInfo.CategoryType == PerformanceCounterCategoryType.SingleInstance)
            {
                foreach (IDataInfo item in IterateCounters(startAddress, category))
                {
                    yield return item;
                }
            }
            else if (!string.IsNullOrEmpty(folderDataInfo.InstanceName))
            {
                foreach (IDataInfo item in IterateCounters(startAddress, category, folderDataInfo.InstanceName))
                {
                    yield return item;
                }
            }

            // Iterate the instances of a multi instance category to return them
            // and the counters of each instance
            if (folderDataInfo.CategoryType == PerformanceCounterCategoryType.MultiInstance)
            {
                // An instance folder's counters were already yielded above. Only a category folder
                // without an instance name goes on to list its instances.
                if (!string.IsNullOrEmpty(folderDataInfo.InstanceName))
                {
                    yield break;
                }

                var categoryName = PerformanceHelper.EscapePerformanceNames(category.CategoryName);
                foreach (string instanceName in PerformanceHelper.GetInstanceNames(category))
                {
                    // Both names are escaped in the address, while the folder info receives the
                    // raw instance name.
                    var address =
                        Profile.CreateAddress($"/{categoryName}/{PerformanceHelper.EscapePerformanceNames(instanceName)}");

                    yield return
                        new WinPerfFolderDataInfo(address,
                            category,
                            instanceName);

                    // Check if we should iterate deeper
                    if (maxDepth == 1)
                    {
                        // At depth 1 only the instance folders are returned, without their
                        // counters.
                        continue;
                    }

                    foreach (IDataInfo item in IterateCounters(address, category, instanceName))
                    {
                        yield return item;
                    }
                }
            }
        }

        private IEnumerable<IDataInfo> IterateCategories()
        {
            var categories = PerformanceCounterCategory.GetCategories();
            foreach (var category in categories)
            {
                // Categories rejected by CheckCategory are left out, and the category type it
                // reports is passed on to the folder info.
                if (PerformanceHelper.CheckCategory(category, out var categoryType))
                {
                    var address =
                        Profile.CreateAddress($"/{PerformanceHelper.EscapePerformanceNames(category.CategoryName)}");

                    yield return new WinPerfFolderDataInfo(address,
                        category,
                        categoryType);
                }
            }
        }

        private IEnumerable<IDataInfo> IterateCounters(DataAddress startAddress,
            [NotNull] PerformanceCounterCategory category,
            [CanBeNull] string instanceName = null)
        {
            PerformanceCounter[] counters;
            try
            {
                // A null instance name is passed as an empty string. A category that throws
                // InvalidOperationException contributes no counters instead of ending the whole
                // query.
                counters = category.GetCounters(instanceName ?? "");
            }
            catch (InvalidOperationException)
            {
                // Some performance counters don't work and throw an exception when accessing its values
                // Skip these categories
                counters = Array.Empty<PerformanceCounter>();
            }

            foreach (PerformanceCounter counter in counters)
            {
                // Counter addresses sit directly under the queried folder's path, so an instance's
                // counters appear below that instance.
                var address =
                    Profile.CreateAddress(startAddress.AbsolutePath,
                        PerformanceHelper.EscapePerformanceNames(counter.CounterName),
                        "");

                yield return new WinPerfVariableDataInfo(address, Reader, Writer, counter);
            }
        }
    }
}
