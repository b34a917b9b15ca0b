/*
 * Kinds of change a data source reports, as power-of-two flags that can be combined.
 */
using System;

namespace TorteRen.Framework.DataSource
{
    [Flags]
    public enum DataSourceChangeTypes
    {
        Created=1,
        Deleted=2,
        Renamed=8,
        Changed=16,
        All=Created|Deleted|Renamed
    }
}
