/*
 * Wraps a received diagnosis block and maps its fields to fixed offsets. The API is at 6, slot at
 * 10, subslot at 12, channel number at 14 and channel properties at 16 and 17. The user structure
 * identifier is at 18, and the user structures start at 20. The numeric setters write straight
 * into Bytes, while channel properties and user structures are decoded once and cached. Location
 * turns slot and subslot into a readable label, and the two typed lists expose the user structures
 * only when the identifier matches.
 */
using LANDALIA.Fieldbus.Core.Base;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class DiagnosisData : PnioBlock
    {
        private ChannelProperties channelProperties;
        private IList<UserStructure> userStructures;

        public DiagnosisData(byte[] data) : base(data)
        {
            // Decoded once here; the getter returns this cached object, and only the setter
            // updates the object and bytes 16 and 17 together.
            this.channelProperties = new ChannelProperties(Bytes.ReadByteArray(16, 2));
        }

        public uint Api
        {
            get
            {
                return Bytes.ReadUint(6);
            }
            set
            {
                Bytes.WriteUint(6, value);
            }
        }

        public ushort ChannelNumber
        {
            get
            {
                return Bytes.ReadUshort(14);
            }
            set
            {
                Bytes.WriteUshort(14, value);
            }
        }

        public ChannelProperties ChannelProperties
        {
            get
            {
                return this.channelProperties;
            }
            set
            {
                this.channelProperties = value;
                Bytes.WriteByteArray(16, value.Write());
            }
        }

        public string Location
        {
            get
            {
                //nomatter slot.subslot or HandlingPortId, we firsly read slot. If slot =0 then it might be portindex which is the wire of the port
                if (SlotNumber == 0 && SubslotNumber > 0x8000 && SubslotNumber < 0x9000)
                {
                    return string.Format(CultureInfo.InvariantCulture, "port-{0,3:D3}", SubslotNumber - 0x8000);
                }
                else if (SubslotNumber == 0)
                {
                    return string.Format(CultureInfo.InvariantCulture, "slot {0:D}", SlotNumber);
                }
                else
                {
                    return $"channel {SlotNumber:D}.{SubslotNumber:D}";
                }
            }
        }

        public ushort SlotNumber
        {
            get
            {
                return Bytes.ReadUshort(10);
            }
            set
            {
                Bytes.WriteUshort(10, value);
            }
        }

        public ushort SubslotNumber
        {
            get
            {
                return Bytes.ReadUshort(12);
            }
            set
            {
                Bytes.WriteUshort(12, value);
            }
        }


        public IList<UserStructure> UserStructures
        {
            get
            {
                // Parsed on first access only, using the identifier at offset 18 to choose the
                // structure type; later changes to Bytes do not refresh the cached list.
                if (this.userStructures == null)
                {
                    this.userStructures = UserStructure.Parse(Bytes, UserStructureIdentifier, 20);
                }
                return this.userStructures;
            }
        }

        /// <summary>
        /// HEADS UP only works if UserStructureIdentifier is ChannelDiagnosis
        /// </summary>
        public IList<ChannelDiagnosisData> ChannelDiagnosis
        {
            get
            {
                if (UserStructureIdentifier == UserStructureIdentifier.ChannelDiagnosis)
                {
                    // ToList runs the Cast, which throws InvalidCastException if any parsed
                    // element is not a ChannelDiagnosisData. Any other identifier yields null
                    // rather than an empty list.
                    return this.UserStructures.Cast<ChannelDiagnosisData>().ToList();
                }
                return null;
            }
        }

        /// <summary>
        /// HEADS UP only works if UserStructureIdentifier is ExtChannelDiagnosis
        /// </summary>
        public IList<ExtChannelDiagnosis> ExtChannelDiagnosis
        {
            get
            {
                if (UserStructureIdentifier == UserStructureIdentifier.ExtChannelDiagnosis)
                {
                    // Same rule as ChannelDiagnosis: a mismatched element throws during ToList,
                    // and any other identifier returns null.
                    return this.UserStructures.Cast<ExtChannelDiagnosis>().ToList();
                }
                return null;
            }
        }

        public UserStructureIdentifier UserStructureIdentifier => (UserStructureIdentifier)Bytes.ReadUshort(18);
    }
}
