using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows.PerformanceMonitor
{
    /// <summary>
    /// Maps addresses to performance counters. A path names the category and an instance either as the next
    /// segment ("/Processor/_Total") or in parentheses ("/Processor(_Total)", "/Process(a,b)"); the fragment names
    /// the counter. Names in a path are escaped with EscapePerformanceNames.
    /// </summary>
    internal static class PerformanceHelper
    {
        private static readonly Regex CategoryAndInstances = new Regex(@"^(?<category>[^(]*)(\((?<instances>.*)\))?$", RegexOptions.Singleline);

        /// <summary>Escapes the characters that would end a path segment or a path, e.g. "a/b" gives "a%2Fb".</summary>
        public static string EscapePerformanceNames(string name)
        {
            return name.Replace("%", "%25").Replace("/", "%2F").Replace("\\", "%5C").Replace("?", "%3F").Replace("#", "%23");
        }

        /// <summary>The instance names of a category, sorted; none when the category cannot be read.</summary>
        public static IEnumerable<string> GetInstanceNames(PerformanceCounterCategory category)
        {
            try
            {
                return category.GetInstanceNames().OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToList();
            }
            catch (Exception e) when (e is InvalidOperationException || e is Win32Exception || e is UnauthorizedAccessException)
            {
                return Array.Empty<string>();
            }
        }

        /// <summary>True for a readable single- or multi-instance category.</summary>
        public static bool CheckCategory(PerformanceCounterCategory category, out PerformanceCounterCategoryType categoryType)
        {
            try
            {
                categoryType = category.CategoryType;
            }
            catch (Exception e) when (e is InvalidOperationException || e is Win32Exception || e is UnauthorizedAccessException)
            {
                categoryType = PerformanceCounterCategoryType.Unknown;
            }

            return categoryType != PerformanceCounterCategoryType.Unknown;
        }

        /// <summary>
        /// Splits an address into category, instance names (the parenthesised list or the second segment, else empty)
        /// and counter (the fragment).
        /// </summary>
        public static void ParseAddress(DataAddress address, SourceProfile profile, out string category, out string names, out string counter)
        {
            profile.VerifyAddress(address);
            string[] segments = address.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            Match match = CategoryAndInstances.Match(segments.FirstOrDefault() ?? string.Empty);
            category = match.Groups["category"].Value;
            names = match.Groups["instances"].Success ? match.Groups["instances"].Value : segments.Skip(1).FirstOrDefault() ?? string.Empty;
            counter = address.Fragment;
        }

        /// <summary>
        /// The folder of a category or instance, or the variable of a counter; null when the category, instance or
        /// counter does not exist.
        /// </summary>
        public static IDataInfo GetPerformanceInfo(DataAddress address, IVariableReader reader, IVariableWriter writer)
        {
            ParseAddress(address, WinPerfMonVariableSourceProfile.Instance, out string categoryName, out string instanceName, out string counterName);
            var category = new PerformanceCounterCategory(categoryName);
            if (!CheckCategory(category, out PerformanceCounterCategoryType categoryType))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(instanceName) && (categoryType != PerformanceCounterCategoryType.MultiInstance || !GetInstanceNames(category).Contains(instanceName)))
            {
                return null;
            }

            if (string.IsNullOrEmpty(counterName))
            {
                return string.IsNullOrEmpty(instanceName)
                    ? new WinPerfFolderDataInfo(address, category, categoryType)
                    : new WinPerfFolderDataInfo(address, category, instanceName);
            }

            try
            {
                return new WinPerfVariableDataInfo(address, reader, writer, new PerformanceCounter(categoryName, counterName, instanceName));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
