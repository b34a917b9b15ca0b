using System;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Represents part of the IM 0 block and implements the PROFINET interface IM_Software_Revision.
    /// </summary>
    public class IM_Software_Revision
    {
        /// <summary>
        /// The prefix is first matched by name, ignoring case, so a letter such as 'v' maps to the
        /// named SoftwareRevisionType member; any other character is cast by its code value and
        /// keeps that number as an unnamed enum value.
        /// </summary>
        internal IM_Software_Revision(char revisionPrefix, byte revisionEnhancement, byte revisionBugFix, byte revisionChange)
        {
            SWRevisionPrefix = Enum.TryParse(revisionPrefix.ToString(), true, out SoftwareRevisionType val)
                ? val
                : (SoftwareRevisionType)revisionPrefix;
            SWRevision_Functional_Enhancement = revisionEnhancement;
            SWRevision_Bug_Fix = revisionBugFix;
            IM_SWRevision_Internal_Change = revisionChange;
        }

        /// <summary>
        /// Expects at least four bytes: prefix character, enhancement, bug fix and internal change,
        /// in that order. The first byte is taken as a character by its code value.
        /// </summary>
        internal IM_Software_Revision(byte[] swRevisionStream) : this(Convert.ToChar(swRevisionStream[0]),
            swRevisionStream[1], swRevisionStream[2], swRevisionStream[3])
        {
        }

        /// <summary>
        ///     IM_SWRevision_Internal_Change is an indication of the IM_Software_Revision internal change history. It is
        ///     increased on every change that
        ///     does not change the interface description, i.e. the external behaviour of the IM_Software_Revision remains
        ///     completely unchanged.
        ///     0: No change
        /// </summary>
        public byte IM_SWRevision_Internal_Change { get; }

        /// <summary>
        ///     IM_SWRevision_Bug_Fix is an indication of the IM_Software_Revision bug fix history. It is increased on every
        ///     modification to repair
        ///     program errors in order to eliminate inconsistencies between implementation and documentation. The interface
        ///     description may change with this
        ///     increase, but any interface change will always be compatible with previous ones.
        /// </summary>
        public byte SWRevision_Bug_Fix { get; }

        /// <summary>
        ///     SWRevision_Functional_Enhancement is an indication of the IM_Software_Revision functional enhancement history. It
        ///     is increased for functional
        ///     enhancements. The semantics of the interface description are upward compatible with previous versions, i.e. no
        ///     changes to the extended
        ///     interface description are needed to upgrade with the new IM_Software_Revision.
        /// </summary>
        public byte SWRevision_Functional_Enhancement { get; }

        /// <summary>
        ///     SWRevision_Prefix: The prefix indicates the kind of version: If the prefix is "V", the software revision is a
        ///     version released to the field.
        ///     If the prefix is "R", the software revision is a prototype. If a version was created to repair errors without
        ///     disturbing other development, the
        ///     prefix "P" is used. As in the semantics in aerospace industry, the prefix "U" is used for field released version
        ///     that were updated in the
        ///     field via download. All other prefixes are reserved for future enhancements.
        /// </summary>
        public SoftwareRevisionType SWRevisionPrefix { get; }

        /// <summary>
        ///     Returns the value of this instance as a System.String in the form: SWRevisionPrefix followed by the version.
        /// </summary>
        /// <returns>The value of this instance in the form: SWRevisionPrefix followed by the version.</returns>
        public override string ToString()
        {
            // Version with three parts prints as "a.b.c", so prefix V with 2, 1, 0 gives "V2.1.0".
            return
                $"{SWRevisionPrefix}{new Version(SWRevision_Functional_Enhancement, SWRevision_Bug_Fix, IM_SWRevision_Internal_Change)}";
        }

        internal string GetFirmwareVersion(ushort imCounter)
        {
            return new Version(SWRevision_Functional_Enhancement, SWRevision_Bug_Fix, IM_SWRevision_Internal_Change, imCounter).ToString();
        }
    }
}
