/*
 * Bit flags for access rights, where each ReadOrWrite member is the read bit OR the write bit,
 * e.g. 1|2=3.
 */
using System;

namespace TorteRen.Framework.DataInfo
{
    [Flags]
    public enum AccessLevels : byte
    {

        None = 0,
        CurrentRead = 1,
        CurrentWrite = 2,
        CurrentReadOrWrite = 3,
        HistoryRead = 4,
        HistoryWrite = 8,
        HistoryReadOrWrite = 12,
        SemanticChange = 16,
        StatusWrite = 32,
        TimestampWrite = 64,
    }
}
