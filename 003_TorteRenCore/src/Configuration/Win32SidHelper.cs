using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace TorteRen.Core.Configuration
{
    /// <summary>
    /// Windows only: the security identifier of the local computer, which identifies the system.
    /// </summary>
    public static class Win32SidHelper
    {
        /// <summary>
        /// Looking up the computer name as an account gives the machine's own domain SID,
        /// e.g. "S-1-5-21-1004336348-1177238915-682003330".
        /// </summary>
        public static string GetComputerSID()
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                throw new PlatformNotSupportedException("The function GetComputerSID is not available on this platform: " + RuntimeInformation.OSDescription);
            }

            return new NTAccount(Environment.MachineName).Translate(typeof(SecurityIdentifier)).Value;
        }
    }
}
