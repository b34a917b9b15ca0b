using System;

namespace TorteRen.Framework.Components.RemoteFiles
{
    /// <summary>
    /// A file location that was added (Add) or deleted; user name and password open the share.
    /// </summary>
    public class NewFileLocationEventArgs : EventArgs
    {
        public NewFileLocationEventArgs(string locationName, string path)
        {
            LocationName = locationName;
            Path = path;
        }

        public string LocationName { get; }

        public string Path { get; }

        public bool Add { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
