/*
 * Flags where Both (3) equals HDD | SSD, i.e. 1 | 2.
 */
using System;

namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    [Flags]
    public enum DeviceType
    {
        None = 0,
        HDD = 1,
        SSD = 2,
        Both = 3
    }
}
