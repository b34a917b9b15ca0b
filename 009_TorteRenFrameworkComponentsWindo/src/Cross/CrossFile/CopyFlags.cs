/*
 * Bit flags for copy operations. Modify (3) also carries the Archive bit and Update (48) also
 * carries Refresh, so testing either single bit also matches the combined value.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Flags]
    public enum CopyFlags
    {
        None = 0,
        Archive = 1,
        Modify = 3,
        Continue = 4,
        Recursive = 8,
        Refresh = 16,
        Update = 48,
        OverwriteExist = 64,
        NoDirEntries = 128,
        JunkDir = 256,
        ForceBinary = 512,
        ForceText = 1024,
        NoVersionCheck = 2048,
        OverwriteReadonly = 4096,
        NoKrlAnalysis = 8192
    }
}
