using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// The bits are the controller file service's attribute values, not the Windows file attribute values.
    /// </summary>
    [Flags]
    public enum ItemAttributes
    {
        None = 0,
        ReadOnly = 1,
        System = 2,
        Hidden = 4,
        Archive = 16,
        Directory = 32
    }
}
