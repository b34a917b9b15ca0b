/*
 * Bit flags choosing item properties; All sets all eight bits.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Flags]
    public enum ItemPropertyFlags
    {
        None,
        /// <summary>
        /// Implicitly 1, the bit after None.
        /// </summary>
        Type,
        Name = 2,
        Size = 4,
        Attributes = 8,
        TimeCreated = 16,
        TimeAccess = 32,
        TimeModified = 64,
        EditMode = 128,
        All = 255
    }
}
