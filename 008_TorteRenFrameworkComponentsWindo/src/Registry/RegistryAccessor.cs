using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TorteRen.Framework.Components.Windows.Registry
{
    /// <summary>
    /// Opens registry keys by their full path, e.g. "HKEY_LOCAL_MACHINE/SOFTWARE/Vendor" ('/' or '\' between the
    /// keys), in the 64-bit view.
    /// </summary>
    internal static class RegistryAccessor
    {
        private static readonly IDictionary<string, RegistryHive> Hives = new Dictionary<string, RegistryHive>(StringComparer.OrdinalIgnoreCase)
        {
            ["HKEY_CLASSES_ROOT"] = RegistryHive.ClassesRoot,
            ["HKEY_CURRENT_USER"] = RegistryHive.CurrentUser,
            ["HKEY_LOCAL_MACHINE"] = RegistryHive.LocalMachine,
            ["HKEY_USERS"] = RegistryHive.Users,
            ["HKEY_CURRENT_CONFIG"] = RegistryHive.CurrentConfig
        };

        /// <summary>The key, opened for writing unless asked otherwise; null when the hive is unknown or the key does not exist.</summary>
        public static RegistryKey GetKey(string path, bool writable = true)
        {
            string[] parts = path.Replace('/', '\\').Trim('\\').Split(new[] { '\\' }, 2);
            if (!Hives.TryGetValue(parts[0], out RegistryHive hive))
            {
                return null;
            }

            using RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64);
            return baseKey.OpenSubKey(parts.Length > 1 ? parts[1] : string.Empty, writable);
        }
    }
}
