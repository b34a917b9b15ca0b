/*
 * Builds descriptions of the machine's physical disks from WMI for a data-source layer.
 * GetComponents enumerates Win32_DiskDrive, and CreateHddInfo turns each drive into an
 * AuxiliaryComponentInfo. Values such as serial number, size and logical drives are read once when
 * the component is built, while health and SMART values are read later through delegates with a
 * one-minute minimum sampling interval. SMART data comes from the raw vendor-specific
 * failure-predict buffers under root\wmi and is decoded into SmartAttribute entries against a
 * per-model attribute table. WMI failures are logged and turned into empty results or fallback
 * values instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Threading;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource.Variable;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using OpcFoundation.UaDi;
using NormeTra.UaBase;

using Landalia.UaLandaliaManagement;
using VariableTypeIds = Landalia.UaLandaliaManagement.VariableTypeIds;
using Trace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.Components.Windows.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    public class DiskInfoFactory : ISystemInfoFactory
    {
        /// <summary>
        /// Array binding for the SMART parameter; besides the array value it can expand itself into
        /// one child binding per attribute found at the time of the call.
        /// </summary>
        private class SmartAttributeArrayBinding : InlineBinding<SmartAttribute[]>
        {
            public SmartAttributeArrayBinding([NotNull] Func<SmartAttribute[]> readValueFunc, IClock clock, string browseName)
                : base(readValueFunc, browseName, Array.Empty<SmartAttribute>(), clock)
            {
            }

            /// <summary>
            /// Reads the current array once to learn how many attributes exist and what they are
            /// called, so the set of element bindings reflects the disk's state at this call.
            /// </summary>
            public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
            {
                if (SourceDataType != typeof(SmartAttribute[]))
                    return Array.Empty<VariableBinding>();

                DataValue dataValue = ReadValue(MinimumSamplingInterval);
                var retries = 0;
                // While the status is bad, the value is read again, 100 ms apart, for at most five
                // extra attempts.
                while (dataValue.StatusCode.IsBad() && 5 > retries++)
                {
                    Thread.Sleep(100);
                    dataValue = ReadValue(MinimumSamplingInterval);
                }

                // Gives no element bindings, with a warning, when the value read is not an
                // ExtensionObject array.
                if (retries == 5 || !(dataValue.Value is ExtensionObject[] attributes))
                {
                    Trace.Warning("Cannot read SMART attributes!");
                    return Array.Empty<VariableBinding>();
                }

                // Each element's name is the id in two hex digits, a colon and the attribute name,
                // so id 194 becomes "C2:" plus its name; the array position becomes the child's
                // index into the parent value.
                return attributes
                    .Select(o => (SmartAttribute)o.Body)
                    .Select((a, index) => new SmartAttributeBinding(this, (uint)index, $"{a.Id:X2}:{a.Name}"))
                    .Cast<VariableBinding>()
                    .ToArray();
            }
        }

        /// <summary>
        /// Child binding that exposes one element of the parent SMART array, selected by position.
        /// </summary>
        private class SmartAttributeBinding : VariableBinding
        {
            public SmartAttributeBinding(SmartAttributeArrayBinding variableVariableBinding, uint index, string name)
                : base(variableVariableBinding)
            {
                Index = index;
                AbsoluteName = new AbsoluteName(name);
                VariableType = VariableTypeIds.SmartAttributeType;
                SourceDataType = typeof(SmartAttribute);
                Dimensions = Array.Empty<uint>();
            }

            private uint Index { get; }

            /// <summary>
            /// Slices the parent's array value: a value that is not a one-dimensional array gives
            /// BadIndexRangeInvalid, an index past the end gives BadWaitingForInitialData, and
            /// otherwise the element is returned with the parent's source timestamp.
            /// </summary>
            public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
            {
                base.ConvertFromSource(dataSourceValue);
                var wrappedValue = dataSourceValue.DataValue.WrappedValue;
                DataValue value;
                if (!wrappedValue.IsArray || 1 < wrappedValue.Dimensions.Length)
                {
                    value = new DataValue(StatusCodes.BadIndexRangeInvalid);
                }
                else
                {
                    Variant[] variantArray = wrappedValue.ToVariantArray();
                    // With three attributes in the array, index 3 or higher falls into the waiting
                    // branch instead of throwing.
                    value = variantArray.Length <= Index
                        ? new DataValue(StatusCodes.BadWaitingForInitialData)
                        : new DataValue(variantArray[Index], dataSourceValue.DataValue.SourceTimestamp);
                }

                return new DataSourceValue(this, value, dataSourceValue.CallerState);
            }
        }

        /// <summary>
        /// Passed only to the SMART array binding; every other binding is created through the
        /// repository.
        /// </summary>
        private readonly IClock clock;
        private readonly IDataSourceRepository dsr;

        public DiskInfoFactory([NotNull] IDataSourceRepository dataSourceRepository, [NotNull] IClock clock)
        {
            dsr = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        public ComponentInfo GetComponent(string elementName)
        {
            // Each call runs the full WMI enumeration again and matches on either the identifier
            // or the name of each component; null when nothing matches.
            return GetComponents().FirstOrDefault(binding => binding.Id == elementName || binding.Name == elementName);
        }

        public IEnumerable<ComponentInfo> GetComponents()
        {
            try
            {
                using (var drvSearcher = new ManagementObjectSearcher("SELECT DeviceID,Model,InterfaceType,MediaType,FirmwareRevision,Size,Index,Status,PNPDeviceID FROM Win32_DiskDrive"))
                {
                    var auxList = new List<AuxiliaryComponentInfo>();
                    var idx = 0;
                    // The counter is incremented before CreateHddInfo runs, so a drive that is
                    // skipped or fails still uses up its number and names follow the WMI
                    // enumeration order, for example HDD_0, HDD_2.
                    foreach (var drive in drvSearcher.Get().OfType<ManagementObject>())
                    {
                        try
                        {
                            var auxInfo = CreateHddInfo(drive, $"HDD_{idx++}");
                            if (null != auxInfo)
                                auxList.Add(auxInfo);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one drive is logged and that drive is left out; the
                            // rest are still returned.
                            Trace.Error(ex, "CreateHddInfo for {0} failed", drive["DeviceID"]);
                        }
                    }

                    return auxList;
                }
            }
            catch (ManagementException e)
            {
                Trace.Error($"An error occurred while querying for WMI data: {e.Message} - {e.ErrorInformation}");
            }
            catch (Exception ex)
            {
                Trace.Error("Reading HDD Info failed: " + ex.Message);
            }

            // Reached only after an exception, so a WMI failure yields an empty list.
            return new List<AuxiliaryComponentInfo>();
        }

        /// <summary>
        /// Maps a disk index to its drive letters without the colon, for example "C:" becomes "C";
        /// a non-numeric index gives an empty array.
        /// </summary>
        public static string[] GetLogicalDrives(string diskIndex)
        {
            var drives = new List<string>();
            // Parsing to uint means only a number is ever appended to the WQL text below.
            if (!uint.TryParse(diskIndex, out var index))
                return drives.ToArray();

            try
            {
                using (var driveSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_DiskPartition WHERE DiskIndex=" + index))
                using (ManagementObjectCollection driveCollection = driveSearcher.Get())
                {
                    // Each partition on the disk is followed to its related logical disks, so a
                    // disk with two lettered partitions gives two entries.
                    foreach (var drive in driveCollection.OfType<ManagementObject>())
                    {
                        using (var ldsearcher = drive.GetRelated("Win32_LogicalDisk"))
                        {
                            foreach (var ld in ldsearcher)
                                drives.Add(((string)ld["Name"]).TrimEnd(':'));
                        }
                    }
                }
            }
            catch (ManagementException ex)
            {
                Trace.Warning(ex, $"Cannot determine the GetLogicalDrives for disk {diskIndex}! WMI: {ex.Message} - {ex.ErrorInformation}");
            }

            return drives.ToArray();
        }

        /// <summary>
        /// Little-endian decode: bytes are taken from the highest address down, so {0x10, 0x02, 0,
        /// 0, 0, 0} gives 0x0210 = 528.
        /// </summary>
        private static ulong Convert48Bit(byte[] buffer, int startIndex, int bytesToConvert = 6)
        {
            ulong value = 0;
            for (var i = 0; i < bytesToConvert; i++)
                value = (value << 8) | (buffer[startIndex + bytesToConvert - 1 - i]);
            return value;
        }

        /// <summary>
        /// The data buffer holds 30 slots of 12 bytes; in each slot the id is at offset 2, flags at
        /// 3 and 4, current at 5, worst at 6 and the 6-byte raw value from 7 to 12, and the
        /// threshold buffer uses the same layout with the threshold at offset 3.
        /// </summary>
        private static SmartAttribute[] CreateAttributes(SmartData smartData, byte[] failurePredictData, byte[] failurePredictThresholds)
        {
            var attributes = new List<SmartAttribute>(30);
            const int failurePredictAttributeSize = 12;
            const int attributeCount = 30;
            for (var i = 0; i < attributeCount; i++)
            {
                // The last slot, i = 29, starts at 348 and its raw value ends at byte 360, so both
                // buffers need at least 361 bytes or the indexing throws.
                var offset = failurePredictAttributeSize * i;
                var id = failurePredictData[offset + 2];
                var threshold = failurePredictThresholds[offset + 2];
                // Empty slots (id 0) and ids unknown to the model's attribute table are skipped.
                if (0 == id || !smartData.Attributes.TryGetValue(id, out var definition))
                    continue;

                var attribute = new SmartAttribute
                {
                    Id = id,
                    Flags = (SmartAttributeFlags)BitConverter.ToUInt16(failurePredictData, offset + 3),
                    Current = failurePredictData[offset + 5],
                    Worst = failurePredictData[offset + 6],
                    RawValue = Convert48Bit(failurePredictData, offset + 7)
                };

                // The threshold is taken only when the threshold buffer's slot has the same id, so
                // a mismatched slot leaves the threshold unset.
                if (id == threshold)
                    attribute.Threshold = failurePredictThresholds[offset + 3];

                // An attribute whose current, worst, threshold and raw values are all zero is
                // dropped.
                if (0u != attribute.Current || 0u != attribute.Worst || 0u != attribute.Threshold || 0ul != attribute.RawValue)
                {
                    attribute.Name = definition.NameEnUs;
                    attributes.Add(attribute);
                }
            }

            return attributes.ToArray();
        }

        /// <summary>
        /// Escapes a value for a single-quoted WQL string literal: backslashes are doubled and
        /// quotes are prefixed, so \\.\PHYSICALDRIVE0 becomes \\\\.\\PHYSICALDRIVE0.
        /// </summary>
        private static string EscapeQueryParameter(string driveId)
        {
            return driveId.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Maps the drive's WMI Status string to a device health value; a drive no longer found
        /// gives CHECK_FUNCTION.
        /// </summary>
        private static DeviceHealthEnumeration GetDeviceHealth(string deviceId)
        {
            try
            {
                var diskQuery = new ManagementObjectSearcher("SELECT Status FROM Win32_DiskDrive WHERE DeviceID='" + EscapeQueryParameter(deviceId) + "'");
                using (diskQuery)
                {
                    var driveObject = diskQuery.Get()
                        .Cast<ManagementObject>()
                        .FirstOrDefault();
                    if (null == driveObject)
                        return DeviceHealthEnumeration.CHECK_FUNCTION;


                    // The comparison is exact and case-sensitive against the DiskStatus constants.
                    switch (driveObject.Properties["Status"].Value.ToString())
                    {
                        case DiskStatus.OK:
                        case DiskStatus.Starting:
                        case DiskStatus.Stopping:
                            return DeviceHealthEnumeration.NORMAL;

                        case DiskStatus.Degraded:
                        case DiskStatus.Error:
                        case DiskStatus.NonRecover:
                            return DeviceHealthEnumeration.FAILURE;

                        case DiskStatus.PredFail:
                            return DeviceHealthEnumeration.MAINTENANCE_REQUIRED;

                        case DiskStatus.Stressed:
                            return DeviceHealthEnumeration.OFF_SPEC;

                        case DiskStatus.LostComm:
                        case DiskStatus.NoContact:
                        case DiskStatus.Service:
                        case DiskStatus.Unknown:
                            return DeviceHealthEnumeration.CHECK_FUNCTION;
                    }
                }
            }
            catch (ManagementException ex)
            {
                // A WMI failure is reported as CHECK_FUNCTION, the same as an unreachable drive.
                Trace.Warning(ex, $"Cannot determine the FailurePredictStatus for disk {deviceId}! WMI: {ex.Message} - {ex.ErrorInformation}");
                return DeviceHealthEnumeration.CHECK_FUNCTION;
            }

            // Reached only when the status matches none of the listed values.
            return DeviceHealthEnumeration.OFF_SPEC;
        }

        private static string GetSerialNumber(string deviceId)
        {
            try
            {
                // Win32_PhysicalMedia is matched by its Tag against the drive's DeviceID.
                using (var partitionSearch = new ManagementObjectSearcher("\\root\\cimv2", "SELECT SerialNumber FROM Win32_PhysicalMedia WHERE Tag='" + EscapeQueryParameter(deviceId) + "'"))
                {
                    var partition = partitionSearch.Get()
                        .OfType<ManagementObject>()
                        .FirstOrDefault();
                    // No matching entry or a null property gives an empty string, while a WMI
                    // error gives the literal "<empty>".
                    return partition?["SerialNumber"]?.ToString().Trim() ?? string.Empty;
                }
            }
            catch (ManagementException ex)
            {
                Trace.Warning(ex, $"Cannot determine the serial number for disk {deviceId}! WMI: {ex.Message} - {ex.ErrorInformation}");
                return "<empty>";
            }
        }

        /// <summary>
        /// Reads both failure-predict buffers for one drive and decodes them; when either class has
        /// no entry for the drive, no attributes are returned.
        /// </summary>
        private static SmartAttribute[] GetSmartAttributes(string pnpDeviceId, SmartData smartData)
        {
            using (var searcher = new ManagementObjectSearcher(WmiScope, FailurePredictDataQuery))
            {
                var attributeData = searcher.Get()
                    .Cast<ManagementObject>()
                    .FirstOrDefault(d => d["InstanceName"].ToString().Trim().StartsWith(pnpDeviceId, StringComparison.OrdinalIgnoreCase));
                if (null == attributeData)
                    return Array.Empty<SmartAttribute>();
                var failurePredictData = (byte[])attributeData.Properties["VendorSpecific"].Value;

                // The same searcher is reused with its query replaced, so the threshold lookup
                // runs in the same root\wmi scope.
                searcher.Query = FailurePredictThresholds;
                attributeData = searcher.Get()
                    .Cast<ManagementObject>()
                    .FirstOrDefault(d => d["InstanceName"].ToString().Trim().StartsWith(pnpDeviceId, StringComparison.OrdinalIgnoreCase));
                if (null == attributeData)
                    return Array.Empty<SmartAttribute>();

                var failurePredictThresholds = (byte[])attributeData.Properties["VendorSpecific"].Value;

                return CreateAttributes(smartData, failurePredictData, failurePredictThresholds);
            }
        }

        /// <summary>
        /// A drive without a nominal rotation rate is treated as an SSD; when that cannot be
        /// determined, the drive counts as not an SSD.
        /// </summary>
        private static bool IsSsd(string deviceId)
        {
            try
            {
                return !Interop.HasNominalMediaRotationRate(deviceId);
            }
            catch (Win32Exception ex)
            {
                Trace.Warning(ex, "Cannot determine the SSD status!");
                return false;
            }
        }

        /// <summary>
        /// Returns null for a drive without a DeviceID, which GetComponents then leaves out.
        /// </summary>
        private AuxiliaryComponentInfo CreateHddInfo(ManagementObject drive, string name)
        {
            var deviceId = drive["DeviceID"]?.ToString().Trim();
            var diskIndex = drive["Index"].ToString().Trim();

            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            var isssd = IsSsd(deviceId);

            var pnpDeviceId = drive["PNPDeviceID"].ToString().Trim();

            var mediaType = drive["MediaType"].ToString().Trim();
            // The suffix makes the device class show the SSD detection, for example "Fixed hard
            // disk media SSD".
            mediaType = isssd ? mediaType + " SSD" : mediaType;

            var model = new LocalizedText(drive["Model"].ToString().Trim());

            var logicalDrives = GetLogicalDrives(diskIndex);

            // The attribute table is chosen from the model text and the SSD flag and is captured
            // by the SMART delegate below.
            var smartData = SmartDb.CreateAttributeTable(model.Text, isssd);

            // Serial number, firmware, size, interface and logical drives are read now and stay
            // fixed for this component's lifetime, while DeviceHealth and SMART keep re-querying
            // WMI through their delegates.
            var hddInfo = new AuxiliaryComponentInfo(deviceId, name)
            {
                // ComponentInfo
                ComponentName = dsr.CreateBinding<LocalizedText>(new LocalizedText(name), "ComponentName"),
                DeviceClass = dsr.CreateBinding<string>(mediaType, "DeviceClass"),
                DeviceHealth = dsr.CreateBinding(() => GetDeviceHealth(deviceId), "DeviceHealth", DeviceHealthEnumeration.NORMAL).SetMinSamplingInterval(TimeSpan.FromMinutes(1.0)),
                DeviceManual = dsr.CreateBinding<string>("", "DeviceManual"),
                DeviceRevision = dsr.CreateBinding<string>("", "DeviceRevision"),
                HardwareRevision = dsr.CreateBinding<string>("", "HardwareRevision"),
                Manufacturer = dsr.CreateBinding<LocalizedText>(new LocalizedText(""), "Manufacturer"),
                Model = dsr.CreateBinding<LocalizedText>(model, "Model"),
                ProductCode = null,
                RevisionCounter = dsr.CreateBinding<int>(-1, "RevisionCounter"),
                SerialNumber = dsr.CreateBinding<string>(GetSerialNumber(deviceId), "SerialNumber"),
                SoftwareRevision = dsr.CreateBinding<string>(drive["FirmwareRevision"].ToString(), "SoftwareRevision"),

                // AuxComponentInfo
                Parameter =
                {
                    // OPC UA-Specifications HDD
                    ["Size"] = dsr.CreateBinding<ulong>(Convert.ToUInt64(drive["Size"]), "Size"),
                    // Proprietary property HDD
                    ["SMART"] = new SmartAttributeArrayBinding(() => GetSmartAttributes(pnpDeviceId, smartData), clock, "SMART").SetMinSamplingInterval(TimeSpan.FromMinutes(1.0)),
                    ["InterfaceType"] = dsr.CreateBinding<string>(drive["InterfaceType"].ToString().Trim(), "InterfaceType"),
                    ["LogicalDrives"] = dsr.CreateBinding<string>(string.Join("; ", logicalDrives), "LogicalDrives")
                }
            };

            return hddInfo;
        }

        /// <summary>
        /// Status strings from Win32_DiskDrive used as the case labels in GetDeviceHealth; the text
        /// must match exactly, spaces included.
        /// </summary>
        private static class DiskStatus
        {
            public const string Degraded = "Degraded";
            public const string Error = "Error";
            public const string LostComm = "Lost Comm";
            public const string NoContact = "No Contact";
            public const string NonRecover = "NonRecover";
            public const string OK = "OK";
            public const string PredFail = "PredFail";
            public const string Service = "Service";
            public const string Starting = "Starting";
            public const string Stopping = "Stopping";
            public const string Stressed = "Stressed";
            public const string Unknown = "Unknown";
        }

        /// <summary>
        /// The failure-predict classes live in root\wmi, unlike the CIMV2 queries elsewhere in this
        /// class.
        /// </summary>
        private static readonly ObjectQuery FailurePredictDataQuery = new ObjectQuery("Select * from MSStorageDriver_FailurePredictData");
        private static readonly ObjectQuery FailurePredictThresholds = new ObjectQuery("Select * from MSStorageDriver_FailurePredictThresholds");
        /// <summary>
        /// Shared by all GetSmartAttributes calls; each call makes its own searcher over this
        /// scope.
        /// </summary>
        private static readonly ManagementScope WmiScope = new ManagementScope("\\root\\wmi");
    }
}
