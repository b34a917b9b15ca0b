/*
 * Flag bits that can be combined, e.g. Key | Value = 5.
 */
using System;

namespace TorteRen.Framework.Components.Windows.Registry
{
    [Flags]
    public enum RegChangeNotifyFilter
    {
        Key = 1,
        Attribute = 2,
        Value = 4,
        Security = 8
    }
}
