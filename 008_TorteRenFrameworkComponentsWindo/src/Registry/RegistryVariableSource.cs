/*
 * Resolves registry addresses to data infos. Get turns one address into a folder for a key or a
 * variable for a value, and Query walks a key tree recursively into one flat list. Keys are opened
 * read-only through RegistryAccessor and disposed after use. The variables carry this source's
 * Reader and Writer, so later reads of them go through the registry reader.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Microsoft.Win32;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows.Registry
{
    /// <summary>
    /// Registry values as variables: the address path is the key, e.g. "reg:/HKEY_LOCAL_MACHINE/SOFTWARE/Vendor",
    /// the fragment the value. A key without a fragment is a folder.
    /// </summary>
    [UsedImplicitly]
    public class RegistryVariableSource : VariableSource<WinRegistrySourceProfile>
    {
        public RegistryVariableSource(IMonitoringGroup<WinRegistrySourceProfile> monitoring, IVariableReader<WinRegistrySourceProfile> reader,
            IVariableWriter<WinRegistrySourceProfile> writer)
            : base(WinRegistrySourceProfile.Instance, monitoring, reader, writer)
        {
        }

        /// <summary>Null when the key or the value does not exist.</summary>
        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);
            using RegistryKey key = RegistryAccessor.GetKey(address.NormalizedLocalPath, false);
            if (key == null)
            {
                return null;
            }

            // An address without fragment is a folder even when the key holds values.
            if (!address.HasFragment)
            {
                return new VariableFolderInfo(address, WinRegistrySourceProfile.Instance);
            }

            // GetValue gives null for a missing value, so the address then resolves to nothing.
            object value = key.GetValue(address.Fragment);
            return value == null ? null : new RegistryVariableDataInfo(address, Reader, Writer, value);
        }

        /// <summary>The values of the start key and, maxDepth levels deep, its subkeys (each key before its values).</summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            Profile.VerifyAddress(startAddress);
            var infos = new List<IDataInfo>();
            using (RegistryKey key = RegistryAccessor.GetKey(startAddress.NormalizedLocalPath, false))
            {
                if (key != null)
                {
                    AddKey(key, startAddress.NormalizedLocalPath, maxDepth, infos);
                }
            }

            return infos;
        }

        private void AddKey(RegistryKey key, string path, int maxDepth, ICollection<IDataInfo> infos)
        {
            // Depth counts key levels from the start key: maxDepth 1 lists the start key's values
            // and its subkeys as folders, and the recursion with 0 adds nothing below them; 0 or
            // less adds nothing at all.
            if (maxDepth <= 0)
            {
                return;
            }

            foreach (string valueName in key.GetValueNames())
            {
                // Each value's address is the key path with the value name as fragment.
                infos.Add(new RegistryVariableDataInfo(Profile.CreateAddress(path, valueName), Reader, Writer, key.GetValue(valueName)));
            }

            foreach (string subKeyName in key.GetSubKeyNames())
            {
                using RegistryKey subKey = key.OpenSubKey(subKeyName);
                // Subkey paths are joined with '/', which RegistryAccessor turns into '\' before
                // opening the key.
                string subKeyPath = path + "/" + subKeyName;
                infos.Add(new VariableFolderInfo(Profile.CreateAddress(subKeyPath), WinRegistrySourceProfile.Instance));
                // The folder is added before recursing, so each subkey precedes its own values and
                // subkeys in the list.
                AddKey(subKey, subKeyPath, maxDepth - 1, infos);
            }
        }
    }
}
