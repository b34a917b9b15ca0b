/*
 * Bit flags for item attributes, combined with bitwise OR; None is zero.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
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
