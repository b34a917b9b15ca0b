#region Using Directives


using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    #region QualityHelper
    /// <summary>
    /// Cycles through a fixed set of good, uncertain and bad status codes.
    /// </summary>
    public class QualityHelper
    {
        /// <summary>
        /// Returns the next status code of the set.
        /// </summary>
        public StatusCode NextStatusCode()
        {
            // cycle through set
            index++;
            // Incrementing before indexing means the first call returns the second entry. With 24
            // entries, call 24 is the first to return StatusCodes.Good.
            index %= mUsedStatusCodes.Length;
            return mUsedStatusCodes[index];
        }

        #region Private Fields
        private int index;

        /// <summary>
        /// Eight codes per group, in the order good, uncertain, bad. Consecutive calls therefore
        /// walk through each quality group in turn.
        /// </summary>
        private readonly uint[] mUsedStatusCodes =
        {
            // Good
            StatusCodes.Good,
            0x00300000,
            0x00D90000,
            0x00A60000,
            0x00AA0000,
            0x002E0000,
            0x00A50000,
            0x00BA0000,

            // Uncertain
            StatusCodes.Uncertain,
            0x40A40000,
            0x40DE0000,
            0x40E20000,
            0x40900000,
            0x40930000,
            0x40950000,
            0x40910000,

            // Bad
            StatusCodes.Bad,
            0x80350000,
            0x80350000,
            0x80050000,
            0x80380000,
            0x80060000,
            0x80020000,
            0x809B0000
        };
        #endregion
    }
    #endregion
}
