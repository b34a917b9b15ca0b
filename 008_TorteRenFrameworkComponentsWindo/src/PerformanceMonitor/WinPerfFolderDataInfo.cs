/*
 * Describes a counter category folder, or an instance folder of a multi-instance category, for the
 * performance monitor source; GetPerformanceInfo picks the constructor by whether the address
 * names an instance.
 */
using System.Diagnostics;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    /// <summary>
    /// A category folder, or an instance folder of a multi-instance category.
    /// </summary>
    public class WinPerfFolderDataInfo : VariableFolderInfo
    {
        public WinPerfFolderDataInfo(DataAddress address, PerformanceCounterCategory category, PerformanceCounterCategoryType categoryType)
            : base(address, WinPerfMonVariableSourceProfile.Instance)
        {
            CounterCategory = category;
            CategoryType = categoryType;
        }

        /// <summary>
        /// An instance folder always records MultiInstance, since only such categories have
        /// instances; for a category folder InstanceName stays null.
        /// </summary>
        public WinPerfFolderDataInfo(DataAddress address, PerformanceCounterCategory category, string instanceName)
            : this(address, category, PerformanceCounterCategoryType.MultiInstance)
        {
            InstanceName = instanceName;
        }

        public PerformanceCounterCategoryType CategoryType { get; }

        public PerformanceCounterCategory CounterCategory { get; }

        public string InstanceName { get; }
    }
}
