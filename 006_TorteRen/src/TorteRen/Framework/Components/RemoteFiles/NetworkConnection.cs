/*
 * Opens a connection to a network share for the lifetime of the object. On Windows the constructor
 * calls WNetAddConnection2 with the given credentials and Dispose cancels it; on other systems the
 * constructor only stores the name and Dispose does nothing. The connected flag is the shared
 * state that tells Dispose whether there is a connection to cancel.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;

namespace TorteRen.Framework.Components.RemoteFiles
{
    /// <summary>
    /// Connects to a network share with the given credentials until disposed (Windows: WNetAddConnection2;
    /// elsewhere a share is reached through the mounted path and nothing is connected).
    /// </summary>
    public sealed class NetworkConnection : IDisposable
    {
        private readonly string networkName;
        /// <summary>
        /// Set only after a successful connect, so Dispose cancels nothing on other systems or
        /// after a failed constructor.
        /// </summary>
        private bool connected;

        public NetworkConnection(string networkName, NetworkCredential credentials)
        {
            this.networkName = networkName;
            // Credentials are neither checked nor used on other systems.
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            var resource = new NetResource { Scope = ResourceScope.GlobalNetwork, Type = ResourceType.Disk, DisplayType = ResourceDisplayType.Share, RemoteName = networkName };
            var userName = string.IsNullOrEmpty(credentials.Domain) ? credentials.UserName : $@"{credentials.Domain}\{credentials.UserName}";
            // Flags 0 adds the connection without a local drive letter and without remembering it;
            // a non-zero result is a Win32 error code.
            var result = WNetAddConnection2(resource, credentials.Password, userName, 0);
            if (result != 0)
            {
                throw new Win32Exception(result, $"Error connecting to remote share {networkName}");
            }

            connected = true;
        }

        public void Dispose()
        {
            // Resetting the flag makes a second Dispose do nothing.
            if (connected)
            {
                // Passing true as the force argument cancels the connection even while files on
                // the share are open.
                WNetCancelConnection2(networkName, 0, true);
                connected = false;
            }
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        /// <summary>
        /// The field order and Unicode strings must match the native NETRESOURCE structure; the
        /// fields left unset are marshaled as 0 or null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private sealed class NetResource
        {
            public ResourceScope Scope;
            public ResourceType Type;
            public ResourceDisplayType DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }
    }
}
