/*
 * Reads and writes the byte buffer of an endpoint-mapper lookup response, which the
 * DceRpcEpmDatagram base holds. It exposes a 20-byte handle at offset 80, a trailing return code
 * and the parsed entry lists. Parsing starts in EntriesList, which reads the list count at 100.
 * ReadEntries then reads an array header and its entries, ReadEntry reads each entry's fixed
 * fields, annotation and floors, and ReadFloor turns each floor into a typed object. Nothing is
 * cached, so every access to EntriesList parses the buffer again.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmLookupResponse : DceRpcEpmDatagram
    {
        internal DceRpcEpmLookupResponse(Byte[] data) : base(data) { }
        
        public Byte[] Handle
        {
            get => this.ReadHandle(80);

            // Only an exact 20-byte array is accepted, so the write ends at offset 100, where the
            // list count starts.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length != 20)
                {
                    throw new ArgumentException();
                }

                this.WriteHandle(value, 80);
            }
        }

        public DceRpcEpmEntries[] EntriesList
        {
            get
            {
                UInt32 count = ReadUint(100, IntDataRepresentation);
                Int32 offset = 104;

                // Each list needs at least a 12-byte header, so a count the remaining bytes can't
                // hold throws. With 140 bytes, (140-104)/12 = 3, so a count of 4 fails.
                if (count > (UInt32)Math.Max(0, this.Bytes.Length - offset) / 12)
                {
                    throw new InvalidOperationException();
                }

                // At most one list is parsed whatever count says, and a count of zero yields an
                // empty array.
                DceRpcEpmEntries[] entries = new DceRpcEpmEntries[Math.Min(count, 1u)];

                for (Int32 i = 0; i < entries.Length; i++)
                {
                    entries[i] = ReadEntries(offset);
                    offset += entries[i].ByteLength;
                }
                return entries;
            }
        }


        public UInt32 ReturnCode
        {
            // The getter and setter both use the last four bytes, little-endian, regardless of the
            // representation used elsewhere.
            get => ReadUint(this.Bytes.Length - 4, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, this.Bytes.Length - 4, DceRpcIntDataRepresentation.LittleEndian);
	}

        private DceRpcEpmEntries ReadEntries(Int32 offset)
        {
            // The three header words are maximum count, offset variance and actual count, and only
            // the actual count drives the loop.
            UInt32 maxCount = ReadUint(offset);
            offset += 4;
            UInt32 offsetVariance = ReadUint(offset);
            offset += 4;
            UInt32 count = ReadUint(offset);
            offset += 4;

            // Every entry takes at least 36 bytes (see ByteLength), so a count above the remaining
            // bytes divided by 36 throws before allocating.
            if (count > (UInt32)Math.Max(0, this.Bytes.Length - offset) / 36)
            {
                throw new InvalidOperationException();
            }

            DceRpcEpmEntry[] entries = new DceRpcEpmEntry[count];

            for (Int32 i = 0; i < count; i++)
            {
                DceRpcEpmEntry entry = ReadEntry(offset);
                entries[i] = entry;
                offset += entry.ByteLength;
            }

            return new DceRpcEpmEntries(maxCount, offsetVariance, entries);
        }

        private DceRpcEpmEntry ReadEntry(Int32 offset)
        {
            Guid uuid = ReadUuid(offset);
            offset += 16;
            UInt32 referentId = ReadUint(offset);
            offset += 4;
            // length1 is stored as AnnotationOffset and length2 as AnnotationLength, and only
            // length2 sizes the annotation read.
            UInt32 length1 = ReadUint(offset);
            offset += 4;
            UInt32 length2 = ReadUint(offset);
            offset += 4;
            String annotation = ReadString(offset, (Int32)length2);
            // The annotation is padded to a four-byte boundary, so a length of 5 advances 8.
            offset += ((Int32)length2 + 3) & ~3;
            UInt32 nameOffset = ReadUint(offset);
            offset += 4;
            UInt32 nameLength = ReadUint(offset);
            offset += 4;
            Int32 count = ReadUshort(offset, DceRpcIntDataRepresentation.LittleEndian);
            offset += 2;
            DceRpcEpmFloor[] floors = new DceRpcEpmFloor[count];

            for (Int32 i = 0; i < count; i++)
            {
                DceRpcEpmFloor floor = ReadFloor(offset);
                offset += floor.ByteLength;
                floors[i] = floor;
            }

            // The two words must match. This check runs only after all floors are parsed, so a
            // floor read error surfaces first.
            if (nameOffset != nameLength)
            {
                throw new InvalidOperationException();
            }

            // The caller advances by this entry's ByteLength, built from nameOffset and the padded
            // annotation length, not by the offset reached here.
            return new DceRpcEpmEntry
            {
                Annotation = annotation,
                AnnotationLength = length2,
                AnnotationOffset = length1,
                Floor = floors,
                Length = nameOffset,
                ObjectUuid = uuid,
                ReferentId = referentId,
            };
        }

        private DceRpcEpmFloor ReadFloor(Int32 offset)
        {
            UInt16 lhsLength = ReadUshort(offset, DceRpcIntDataRepresentation.LittleEndian);
            offset += 2;
            DceRpcEpmFloorProtocol protocol = (DceRpcEpmFloorProtocol)this.Bytes[offset];
            // The right-side length follows the left side. For a floor starting at 200 with
            // lhsLength 1, the protocol byte is at 202, rhsLength is at 203, and the right-side
            // data is at 205, which is where lhsOffset points despite its name.
            UInt16 rhsLength = ReadUshort(offset + lhsLength, DceRpcIntDataRepresentation.LittleEndian);
            Int32 lhsOffset = offset + lhsLength + 2;

            switch (protocol)
            {
                case DceRpcEpmFloorProtocol.Connectionless:
                    return new DceRpcEpmConnectionlessProtocolFloor
                    {
                        VersionMinor = ReadUshort(lhsOffset, DceRpcIntDataRepresentation.BigEndian),
                    };
                case DceRpcEpmFloorProtocol.Ip:
                    return new DceRpcEpmIpFloor
                    {
                        IP = ReadIp(lhsOffset),
                    };
                case DceRpcEpmFloorProtocol.Udp:
                    return new DceRpcEpmUdpPortFloor
                    {
                        Port = ReadUshort(lhsOffset, DceRpcIntDataRepresentation.BigEndian),
                    };
                case DceRpcEpmFloorProtocol.Uuid:
                    // The UUID starts just after the protocol byte. Only the PNIO device or
                    // controller, NDR v1.1 and EPM v4 UUIDs get a typed floor, and any other UUID
                    // falls through to the unknown floor.
                    Guid uuid = ReadUuid(offset + 1, DceRpcIntDataRepresentation.LittleEndian);

                    if (uuid.Equals(PnioDeviceUuid) || uuid.Equals(PnioControllerUuid))
                    {
                        return new DceRpcEpmPnioFloor
                        {
                            VersionMinor = ReadUshort(lhsOffset, DceRpcIntDataRepresentation.LittleEndian),
                        };
                    }
                    else if (uuid.Equals(Version11NetworkDataRepresentationProtocolUuid))
                    {
                        return new DceRpcEpmNetworkDataRepresentationV11Floor
                        {
                            VersionMinor = ReadUshort(lhsOffset, DceRpcIntDataRepresentation.LittleEndian),
                        };
                    }
                    else if (uuid.Equals(EndPointMapperV4Uuid))
                    {
                        return new DceRpcEpmV4Floor
                        {
                            VersionMinor = ReadUshort(lhsOffset, DceRpcIntDataRepresentation.LittleEndian),
                        };
                    }

                    break;
            }

            // Other protocols get raw copies, and LhsBytes includes the protocol byte.
            return new DceRpcEpmUnknownFloor
            {
                LhsBytes = ReadByteArray(offset, lhsLength),
                RhsBytes = ReadByteArray(offset + lhsLength + 2, rhsLength),
            };
        }

        public Boolean ContainsPnioFloor()
        {
            // Each EntriesList access parses the buffer again, and a malformed buffer throws
            // instead of returning false.
            if (this.EntriesList != null && this.EntriesList.Length > 0)
            {
                foreach (var entry in this.EntriesList)
                {
                    foreach (var e in entry.Entry)
                    {
                        foreach (var f in e.Floor)
                        {
                            if (f is DceRpcEpmPnioFloor)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

    }
}
