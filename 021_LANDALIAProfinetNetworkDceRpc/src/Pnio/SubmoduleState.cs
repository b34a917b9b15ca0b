/*
 * Decodes a submodule state from raw bytes into flags and enumerations. The constructor expands
 * the bytes into bits, most significant first, then maps bit 0 to the format indicator. Bits 1 to
 * 4 become ident info, 5 to 8 AR info, 9 to 12 the fault, maintenance and advice flags, and 13 to
 * 15 add info. Each Get helper reads its arguments as a bit pattern, first argument highest, and
 * returns a catch-all value for any pattern it does not name.
 */
using System;
using System.Collections.Generic;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class SubmoduleState
    {
        #region Konstruktoren

        /// <summary>
        /// Needs at least two bytes because bits up to index 15 are read; shorter input makes the
        /// list indexer throw, and extra bytes are ignored. For example, 0x80, 0x00 gives
        /// FormatIndicator true, IdentInfo OK, ARInfo Own and AddInfo None.
        /// </summary>
        public SubmoduleState(Byte[] submoduleState)
        {
            IList<Boolean> bits = GetBits(submoduleState);
            this.FormatIndicator = bits[0];
            this.IdentInfo = GetIdentInfo(bits[1], bits[2], bits[3], bits[4]);
            this.ApplicationRelationInfo = GetApplicationRelationInfo(bits[5], bits[6], bits[7], bits[8]);
            this.Fault = bits[9];
            this.MaintenanceDemanded = bits[10];
            this.MaintenanceRequired = bits[11];
            this.Advice = bits[12];
            this.AddInfo = GetAdditionalInfo(bits[13], bits[14], bits[15]);
        }

        #endregion Konstruktoren

        #region Eigenschaften

        public AddInfo AddInfo { get; set; }

        public Boolean Advice { get; }

        public ARInfo ApplicationRelationInfo { get; }

        public Boolean Fault { get; }

        public Boolean FormatIndicator { get; }

        public IdentInfo IdentInfo { get; }

        public Boolean MaintenanceDemanded { get; }

        public Boolean MaintenanceRequired { get; }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Only the pattern 001 gives TakeoverIsNotAllowed; 000 and every other pattern give None.
        /// </summary>
        private static AddInfo GetAdditionalInfo(Boolean first, Boolean second, Boolean third)
        {
            if (!first && !second && !third)
            {
                return AddInfo.None;
            }
            else if (!first && !second && third)
            {
                return AddInfo.TakeoverIsNotAllowed;
            }
            else
            {
                return AddInfo.None;
            }
        }

        /// <summary>
        /// 0000 gives Own, 0001 ApplicationReadyPending, 0010 SuperordinatedLocked, 0011
        /// LockedByIOController and 0100 LockedByIOSupervisor; any other pattern gives Reserved.
        /// </summary>
        private static ARInfo GetApplicationRelationInfo(Boolean first, Boolean second, Boolean third, Boolean fourth)
        {
            if (!first && !second && !third && !fourth)
            {
                return ARInfo.Own;
            }
            else if (!first && !second && !third && fourth)
            {
                return ARInfo.ApplicationReadyPending;
            }
            else if (!first && !second && third && !fourth)
            {
                return ARInfo.SuperordinatedLocked;
            }
            else if (!first && !second && third && fourth)
            {
                return ARInfo.LockedByIOController;
            }
            else if (!first && second && !third && !fourth)
            {
                return ARInfo.LockedByIOSupervisor;
            }
            else
            {
                return ARInfo.Reserved;
            }
        }

        /// <summary>
        /// Yields the eight bits of b from most to least significant by testing 0x80 and then
        /// doubling b. For 0xA0 the output starts true, false, true.
        /// </summary>
        private static IEnumerable<Boolean> GetBits(Byte b)
        {
            for (Int32 i = 0; i < 8; i++)
            {
                yield return (b & 0x80) != 0;

                b *= 2;
            }
        }

        /// <summary>
        /// Concatenates the bits of each byte in array order, so bit 0 is the top bit of the first
        /// byte.
        /// </summary>
        private static IList<Boolean> GetBits(Byte[] bytes)
        {
            List<Boolean> bits = new List<Boolean>();

            foreach (Byte b in bytes)
            {
                bits.AddRange(GetBits(b));
            }

            return bits;
        }

        /// <summary>
        /// 0000 gives OK, 0001 Substitute, 0010 Wrong and 0011 NoSubmodule; any other pattern gives
        /// Reserved.
        /// </summary>
        private static IdentInfo GetIdentInfo(Boolean first, Boolean second, Boolean third, Boolean fourth)
        {
            if (!first && !second && !third && !fourth)
            {
                return IdentInfo.OK;
            }
            else if (!first && !second && !third && fourth)
            {
                return IdentInfo.Substitute;
            }
            else if (!first && !second && third && !fourth)
            {
                return IdentInfo.Wrong;
            }
            else if (!first && !second && third && fourth)
            {
                return IdentInfo.NoSubmodule;
            }
            else
            {
                return IdentInfo.Reserved;
            }
        }

        #endregion Methoden


    }
}
