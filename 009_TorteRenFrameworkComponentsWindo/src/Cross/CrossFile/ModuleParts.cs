/*
 * Bit flags naming module parts, which combine.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Flags]
    public enum ModuleParts
    {
        Unknown,
        SUB,
        SRC,
        DAT = 4,
        /// <summary>
        /// SUB (1) | DAT (4); SRCDAT is SRC (2) | DAT.
        /// </summary>
        SUBDAT = 5,
        SRCDAT = 6,
        Template = 8,
        Motion = 16
    }
}
