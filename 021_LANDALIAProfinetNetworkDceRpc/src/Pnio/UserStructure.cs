/*
 * Base for diagnosis user structures, each holding its own copy of the source bytes from a given
 * offset to the end. Parse picks the layout from the identifier. Channel diagnosis splits the
 * remainder into 6-byte records. Extended and qualified channel diagnosis become one
 * ExtChannelDiagnosis, and any other identifier becomes one UnitTypeDiagnosis.
 */
using System;
using System.Collections.Generic;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public abstract class UserStructure
    {
        protected readonly Byte[] Bytes;

        protected UserStructure(Byte[] data, Int32 offset)
        {
            // An offset equal to data.Length gives an empty copy; a larger offset makes length
            // negative and the allocation throws.
            Int32 length = data.Length - offset;
            this.Bytes = new Byte[length];
            Array.Copy(data, offset, this.Bytes, 0, length);
        }

        internal static IList<UserStructure> Parse(Byte[] data, UserStructureIdentifier identifier, Int32 offset)
        {
            List<UserStructure> userStructures = new List<UserStructure>();

            switch (identifier)
            {
                case UserStructureIdentifier.ChannelDiagnosis:
                    Int32 userStructSize = 6;
                    // Integer division drops a trailing partial record. For example, 20 remaining
                    // bytes give 3 records and the last 2 bytes are ignored.
                    Int32 numberOfUserStructs = (data.Length - offset) / userStructSize;

                    for (Int32 i = 0; i < numberOfUserStructs; i++)
                    {
                        // The ref offset makes each record start where the previous one ended.
                        ChannelDiagnosisData userStructure = new ChannelDiagnosisData(data.ReadByteArray(ref offset, userStructSize));
                        userStructures.Add(userStructure);
                    }
                    break;

                default:
                    if (identifier == UserStructureIdentifier.ExtChannelDiagnosis
                        || identifier == UserStructureIdentifier.QualifiedChannelDiagnosis)
                    {
                        userStructures.Add(new ExtChannelDiagnosis(data, offset));
                    }
                    else
                    {
                        userStructures.Add(new UnitTypeDiagnosis(data, offset));
                    }

                    break;
            }

            return userStructures;
        }
    }
}
