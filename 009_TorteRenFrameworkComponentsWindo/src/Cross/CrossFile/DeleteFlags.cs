/*
 * Bit flags for deletes; NoKrlAnalysis has the same value as CopyFlags.NoKrlAnalysis.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Flags]
    public enum DeleteFlags
    {
        None = 0,
        DeleteAlways = 1,
        NoKrlAnalysis = 8192
    }
}
