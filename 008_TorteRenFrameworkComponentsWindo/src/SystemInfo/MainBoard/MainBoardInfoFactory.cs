/*
 * Builds the single "MainBoard" component for the system-info tree, filling each property with a
 * binding from the data source repository. Fixed values become constant bindings: the device
 * class, the company name, revision counter -1, empty manual and revision strings, and the serial
 * number. BIOS and first-CPU values become registry addresses for the repository to read, some of
 * them through a converter. The serial number is queried from WMI once, while the component is
 * built. The model goes through a prefix table and the BIOS release date is parsed to a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.DataInfo.Object;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.SystemInfo.MainBoard
{
    public class MainBoardInfoFactory : ISystemInfoFactory
    {
        /// <summary>
        /// Windows registry key used for BIOS-related keys
        /// </summary>
        private const string Bios = @"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\BIOS";

        /// <summary>
        /// Windows registry key used for CPU-related keys
        /// </summary>
        private const string CentralProcessor = @"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0";

        
        private readonly IDataSourceRepository dataSourceRepository;
        private readonly IEnvironment environment;

        /// <summary>
        /// The repository is required and checked here. The environment is stored as given and is
        /// first dereferenced when GetComponent reads its company name.
        /// </summary>
        public MainBoardInfoFactory(IDataSourceRepository dataSourceRepository, IEnvironment environment)
        {
            this.dataSourceRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            this.environment = environment;
        }

        /// <summary>
        /// Answers only for the exact, case-sensitive name "MainBoard". Any other name, including
        /// null, yields null.
        /// </summary>
        public ComponentInfo GetComponent(string elementName)
        {
            if (!"MainBoard".Equals(elementName))
            {
                return null;
            }

            // dsr and dataSourceRepository are the same instance, and the initializer below uses
            // both names interchangeably.
            IDataSourceRepository dsr = dataSourceRepository;
            var registry = WinRegistrySourceProfile.Instance;
            
            // ComponentName is explicitly null. The three extra values go into the Parameter
            // dictionary and are read from the first processor's key (CentralProcessor\0) or from
            // the BIOS key.
            var content = new AuxiliaryComponentInfo("MainBoard", "MainBoard")
                          {
                              DeviceClass = dataSourceRepository.CreateBinding("MainBoard", "DeviceClass"),
                              Manufacturer = dataSourceRepository.CreateBinding(new LocalizedText(environment.CompanyName), "Manufacturer"),
                              RevisionCounter = dataSourceRepository.CreateBinding(-1, "RevisionCounter"),
                              SoftwareRevision =
                                  dsr.GetBinding(registry.CreateAddress(Bios, "BIOSVersion"), "SoftwareRevision"),
                              Model = dsr.GetBinding(registry.CreateAddress(Bios, "BaseBoardProduct"), AddLandaliaId, "Model"),
                              DeviceManual =
                                  dataSourceRepository.CreateBinding(string.Empty, "DeviceManual"),
                              DeviceRevision = dataSourceRepository.CreateBinding(string.Empty, "DeviceRevision"),
                              HardwareRevision =
                                  dsr.GetBinding(registry.CreateAddress(Bios, "BaseBoardVersion"), "HardwareRevision"),
                              SerialNumber = dsr.CreateBinding(GetSerialNumber(), "SerialNumber"),
                              ComponentName = null,
                              
                              // additional parameter
                              Parameter =
                              {
                                  ["ProcessorId"] =
                                      dsr.GetBinding(registry.CreateAddress(CentralProcessor, "Identifier"),
                                          "ProcessorId"),
                                  ["ProcessorName"] =
                                      dsr.GetBinding(registry.CreateAddress(CentralProcessor, "ProcessorNameString"),
                                          "ProcessorName"),
                                  ["SoftwareBuildDate"] =
                                      dsr.GetBinding(registry.CreateAddress(Bios, "BIOSReleaseDate"), ToDateTime, "SoftwareBuildDate")
                              }
                          };
            return content;
        }

        public IEnumerable<ComponentInfo> GetComponents()
        {
            // Always a one-element sequence, because the name passed here passes the check in
            // GetComponent.
            return new[] { GetComponent("MainBoard") };
        }

        private static string GetSerialNumber()
        {
            try
            {
                // Queries the CIMV2 namespace for the Win32_BaseBoard row tagged 'Base Board' and
                // returns its trimmed SerialNumber. No row, or a null property, gives an empty
                // string.
                using (var searcher = new ManagementObjectSearcher(@"\root\cimv2",
                                                                   "SELECT SerialNumber FROM Win32_BaseBoard WHERE Tag='Base Board'"))
                {
                    return searcher.Get().OfType<ManagementObject>()
                                   .FirstOrDefault()?["SerialNumber"]?.ToString().Trim() ?? string.Empty;
                }
            }
            catch (ManagementException ex)
            {
                // e.g., OLE had a de-serialization error
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex, $"Cannot determine the serial number main board! WMI: {ex.Message} - {ex.ErrorInformation}");

                // A WMI failure is logged as a warning and yields the placeholder "<empty>".
                // AddLandaliaId uses the same text for a missing registry value.
                return "<empty>";
            }
            
        }

        /// <summary>
        /// Parses the specified registry value as a UTC date/time.
        /// </summary>
        /// <param name="value">The registry value.</param>
        /// <returns>The parsed date/time, or <see cref="DateTime.MinValue"/> if it cannot be parsed.</returns>
        private static DateTime ToDateTime(Variant value)
        {
            // Reads the value as a string and parses it with the invariant culture, treating a
            // string without a zone as UTC. An unparsable or empty value gives DateTime.MinValue
            // instead of an exception.
            if (!DateTime.TryParse(value.GetValue(string.Empty), CultureInfo.InvariantCulture,
                                   DateTimeStyles.AssumeUniversal, out var valueConverted))
            {
                return DateTime.MinValue;
            }

            return valueConverted;
        }

        /// <summary>
        /// Converter for the BaseBoardProduct registry value shown as the model. A null value
        /// becomes "&lt;empty&gt;" through LocalizedText's implicit conversion from string.
        /// </summary>
        private LocalizedText AddLandaliaId(Variant regVal)
        {
            if (regVal.IsNull)
            {
                return "<empty>";
            }

            var content = regVal.GetValue(string.Empty);
            // Case-insensitive prefix match. No key in the table is a prefix of another, so at
            // most one entry matches, and with no match the default pair's Value is null. Example:
            // "d3076-xyz" matches "D3076" and gives "MCC20 (d3076-xyz)", while "X100" matches
            // nothing and is returned unchanged.
            var mappedKeyValue = landaliaModelMapping.FirstOrDefault(pair => content.StartsWith(pair.Key, StringComparison.OrdinalIgnoreCase)).Value;
            return string.IsNullOrEmpty(mappedKeyValue) ? new LocalizedText(content) : $"{mappedKeyValue} ({content})";
        }

        /// <summary>
        /// Maps board product-name prefixes to the labels that are put in front of the raw model
        /// text.
        /// </summary>
        private readonly IDictionary<string, string> landaliaModelMapping = new Dictionary<string, string>
                                                                        {
                                                                            {"D2608", "MCC10"},
                                                                             {"D3076", "MCC20"},
                                                                             {"D3236", "MCC30"},
                                                                             {"D3445", "MCC40"}
                                                                         };
    }
}
