using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace TorteRen.Core.Configuration
{
    /// <summary>
    /// Reads the robot data and version info that the controller setup stores in the Windows
    /// registry, one value per element name. Windows only; other platforms configure the
    /// "robotData" and "systemInfo" sections instead.
    /// </summary>
    public static class Win32
    {
        private const string RobotDataKey = @"SOFTWARE\Landalia\RobotData";
        private const string VersionKey = @"SOFTWARE\Landalia\Version";

        public static IDictionary<RobotDataElement, string> GetRobotDataFromReg()
        {
            return ReadValues<RobotDataElement>(RobotDataKey, nameof(GetRobotDataFromReg));
        }

        public static IDictionary<VersionInfoElement, string> GetVersionIniFromReg()
        {
            return ReadValues<VersionInfoElement>(VersionKey, nameof(GetVersionIniFromReg));
        }

        /// <summary>
        /// Missing values are left out, so callers see the same shape as from the config sections.
        /// A missing key gives an empty dictionary.
        /// </summary>
        private static IDictionary<TElement, string> ReadValues<TElement>(string keyName, string function) where TElement : struct, Enum
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                throw new PlatformNotSupportedException("The function " + function + " is not available on this platform: " + RuntimeInformation.OSDescription);
            }

            var values = new Dictionary<TElement, string>();
            using (var key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                if (key == null)
                {
                    return values;
                }

                foreach (var element in Enum.GetValues<TElement>())
                {
                    if (key.GetValue(element.ToString()) is object value)
                    {
                        values[element] = value.ToString();
                    }
                }
            }

            return values;
        }
    }
}
