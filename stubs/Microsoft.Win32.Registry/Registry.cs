// Stand-in for the Windows registry (Microsoft.Win32.Registry, which throws off Windows): the keys and values of the
// simulated host in windows-host.json ("registry": full key path -> values). Values written here stay in memory
// for the life of the process. Written from the callers in 008 (TorteRen.Framework.Components.Windows).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using WindowsHostStandIn;

namespace Microsoft.Win32
{
    public enum RegistryHive
    {
        ClassesRoot = unchecked((int)0x80000000),
        CurrentUser = unchecked((int)0x80000001),
        LocalMachine = unchecked((int)0x80000002),
        Users = unchecked((int)0x80000003),
        PerformanceData = unchecked((int)0x80000004),
        CurrentConfig = unchecked((int)0x80000005)
    }

    public enum RegistryView
    {
        Default = 0,
        Registry64 = 0x100,
        Registry32 = 0x200
    }

    public static class Registry
    {
        /// <summary>A value of the key named by its full path; null when the key does not exist, defaultValue when the value does not.</summary>
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            int separator = keyName.IndexOf('\\');
            string hiveName = separator < 0 ? keyName : keyName.Substring(0, separator);
            if (!RegistryNode.HiveNames.TryGetValue(hiveName, out RegistryHive hive))
            {
                throw new ArgumentException("Registry key name must start with a valid base key name.", nameof(keyName));
            }

            using RegistryKey key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(separator < 0 ? string.Empty : keyName.Substring(separator + 1));
            return key == null ? null : key.GetValue(valueName, defaultValue);
        }
    }

    public sealed class RegistryKey : IDisposable
    {
        private readonly RegistryNode node;
        private readonly bool writable;
        private bool closed;

        private RegistryKey(RegistryNode node, bool writable)
        {
            this.node = node;
            this.writable = writable;
        }

        public int SubKeyCount
        {
            get
            {
                lock (RegistryNode.Sync)
                {
                    return Open().SubKeys.Count;
                }
            }
        }

        /// <summary>Base keys open writable, as on Windows.</summary>
        public static RegistryKey OpenBaseKey(RegistryHive hKey, RegistryView view)
        {
            // The view argument is ignored, so Registry32 and Registry64 give the same keys and
            // values in this stub, while Windows opens the 32-bit or the 64-bit view of the hive.
            return new RegistryKey(RegistryNode.Hive(hKey), true);
        }

        public RegistryKey OpenSubKey(string name)
        {
            return OpenSubKey(name, false);
        }

        /// <summary>Opens a key below this one ("a\b" opens two levels); null when it does not exist.</summary>
        public RegistryKey OpenSubKey(string name, bool writable)
        {
            lock (RegistryNode.Sync)
            {
                RegistryNode current = Open();
                // A null name fails here with a NullReferenceException, where Windows throws
                // ArgumentNullException, and a part longer than 255 characters just gives null,
                // where Windows throws ArgumentException.
                foreach (string part in name.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!current.SubKeys.TryGetValue(part, out current))
                    {
                        return null;
                    }
                }

                return new RegistryKey(current, writable);
            }
        }

        public string[] GetSubKeyNames()
        {
            lock (RegistryNode.Sync)
            {
                return Open().SubKeys.Values.Select(subKey => subKey.Name).ToArray();
            }
        }

        public string[] GetValueNames()
        {
            lock (RegistryNode.Sync)
            {
                return Open().Values.Keys.ToArray();
            }
        }

        public object GetValue(string name)
        {
            return GetValue(name, null);
        }

        public object GetValue(string name, object defaultValue)
        {
            lock (RegistryNode.Sync)
            {
                if (!Open().Values.TryGetValue(name ?? string.Empty, out object value))
                {
                    return defaultValue;
                }

                return value is Array array ? array.Clone() : value;
            }
        }

        /// <summary>Like Windows: an int is kept as a DWORD, byte[] as binary, string[] as multi-string, anything else as its string.</summary>
        public void SetValue(string name, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            lock (RegistryNode.Sync)
            {
                RegistryNode target = Open();
                if (!writable)
                {
                    throw new UnauthorizedAccessException("Cannot write to the registry key.");
                }

                // Arrays other than byte[] and string[] are stored as their ToString() text, where
                // Windows throws ArgumentException; a byte[] or string[] is stored by reference,
                // so changing the caller's array later changes the stored value, unlike Windows,
                // which writes a copy.
                target.Values[name ?? string.Empty] = value is int || value is byte[] || value is string[] ? value : value.ToString();
            }
        }

        public void Dispose()
        {
            // After this every key, base keys included, throws ObjectDisposedException; on
            // Windows, disposing a base key from OpenBaseKey leaves it usable.
            closed = true;
        }

        private RegistryNode Open()
        {
            if (closed)
            {
                throw new ObjectDisposedException(nameof(RegistryKey), "Cannot access a closed registry key.");
            }

            return node;
        }
    }

    /// <summary>One key of the simulated registry; the tree is built from the data file on first use.</summary>
    internal sealed class RegistryNode
    {
        public static readonly object Sync = new object();

        public static readonly IDictionary<string, RegistryHive> HiveNames = new Dictionary<string, RegistryHive>(StringComparer.OrdinalIgnoreCase)
        {
            ["HKEY_CLASSES_ROOT"] = RegistryHive.ClassesRoot,
            ["HKEY_CURRENT_USER"] = RegistryHive.CurrentUser,
            ["HKEY_LOCAL_MACHINE"] = RegistryHive.LocalMachine,
            ["HKEY_USERS"] = RegistryHive.Users,
            ["HKEY_PERFORMANCE_DATA"] = RegistryHive.PerformanceData,
            ["HKEY_CURRENT_CONFIG"] = RegistryHive.CurrentConfig
        };

        private static readonly Lazy<IDictionary<RegistryHive, RegistryNode>> Hives = new Lazy<IDictionary<RegistryHive, RegistryNode>>(Load);

        private RegistryNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IDictionary<string, RegistryNode> SubKeys { get; } = new Dictionary<string, RegistryNode>(StringComparer.OrdinalIgnoreCase);

        public IDictionary<string, object> Values { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static RegistryNode Hive(RegistryHive hive)
        {
            return Hives.Value.TryGetValue(hive, out RegistryNode node) ? node : throw new ArgumentException("The registry hive is not valid.", nameof(hive));
        }

        private static IDictionary<RegistryHive, RegistryNode> Load()
        {
            IDictionary<RegistryHive, RegistryNode> hives = HiveNames.ToDictionary(pair => pair.Value, pair => new RegistryNode(pair.Key));
            foreach (JsonProperty key in SimulatedWindowsHost.Section("registry").EnumerateObject())
            {
                string[] parts = key.Name.Split('\\');
                RegistryNode node = hives[HiveNames[parts[0]]];
                foreach (string part in parts.Skip(1))
                {
                    if (!node.SubKeys.TryGetValue(part, out RegistryNode subKey))
                    {
                        node.SubKeys[part] = subKey = new RegistryNode(part);
                    }

                    node = subKey;
                }

                foreach (JsonProperty value in key.Value.EnumerateObject())
                {
                    node.Values[value.Name] = value.Value.ValueKind switch
                    {
                        JsonValueKind.Number => value.Value.TryGetInt32(out int dword) ? dword : (object)value.Value.GetInt64(),
                        JsonValueKind.Array => value.Value.EnumerateArray().Select(element => element.GetString()).ToArray(),
                        _ => value.Value.GetString()
                    };
                }
            }

            return hives;
        }
    }
}
