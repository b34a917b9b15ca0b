/*
 * Named formats with no explicit values, so each member's number is its declaration position from
 * zero: raw8 is 0 and raw24_raw32 is 19.
 */
namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    public enum Format
    {
        raw8,
        raw8_raw8_raw32,
        raw16,
        raw48,
        hex48,
        raw56,
        hex56,
        raw64,
        hex64,
        min2hour,
        sec2hour,
        halfmin2hour,
        msec24hour32,
        tempminmax,
        temp10x,
        raw16_raw16,
        raw16_avg16,
        raw24_raw8,
        raw24_raw24,
        raw24_raw32
    }
}
