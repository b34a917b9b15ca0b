using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Represents a PROFINET IO block-like structure.
    /// </summary>
    public class PnioBlock
    {
        /// <summary>
        /// Wraps the given array without copying; property reads and writes go to it.
        /// </summary>
        internal PnioBlock(byte[] data)
        {
            Bytes = data;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PnioBlock" /> class.
        /// </summary>
        /// <param name="blockType">Specifies the type of block.</param>
        /// <param name="blockLength">Specifies the length of the block, excluding the type and length fields.</param>
        protected PnioBlock(PnioBlockType blockType, int blockLength)
        {
            // The four extra bytes hold the type and length fields, which blockLength excludes.
            Bytes = new byte[blockLength + 4];
            var pos = 0;
            Bytes.WriteUshort(ref pos, (ushort)blockType);
            Bytes.WriteUshort(ref pos, (ushort)blockLength);
            // Version high 1 and low 0.
            Bytes.WriteByte(ref pos, 1);
            Bytes.WriteByte(ref pos, 0);
        }

        /// <summary>
        ///     Returns the block length in bytes.
        /// </summary>
        /// <remarks>Of the header</remarks>
        public ushort BlockLength => Bytes.ReadUshort(2);

        /// <summary>
        ///     Returns the type of the block.
        /// </summary>
        public PnioBlockType BlockType => (PnioBlockType)Bytes.ReadUshort(0);

        /// <summary>
        ///     Gets the byte content of context.
        /// </summary>
        public byte[] Bytes { get; protected set; }

        /// <summary>
        ///     Returns a boolean value that determines if the block is a Response or a Request
        /// </summary>
        public bool IsResponse => (BlockType & PnioBlockType.Response) == PnioBlockType.Response;

        /// <summary>
        ///     Returns the version high part.
        /// </summary>
        public byte VersionHigh => Bytes[4];

        /// <summary>
        ///     Returns the version low part.
        /// </summary>
        public byte VersionLow => Bytes[5];

        /// <summary>
        ///     Parses a byte array at a given offset into a PnioBlock array.
        /// </summary>
        /// <param name="bytes">Block encoded data.</param>
        /// <param name="offset">Offset in the byte array.</param>
        /// <returns>The PnioBocks.</returns>
        public static PnioBlock[] Parse(byte[] bytes, int offset)
        {
            if (bytes == null)
            {
                return new PnioBlock[0];
            }
            var list = new List<PnioBlock>();
            // Each block needs a four-byte type and length header; trailing bytes too short for
            // one are ignored.
            while (offset >= 0 && bytes.Length - offset >= 4)
            {
                // Type and length are big-endian; after these two lines offset points at the
                // version byte, four past the block start.
                var blockType = (PnioBlockType)((bytes[offset++] << 8) | bytes[offset++]);
                var blockLength = (ushort)((bytes[offset++] << 8) | bytes[offset++]);
                // A block whose declared length runs past the buffer ends parsing; blocks already
                // read are still returned.
                if (offset + blockLength > bytes.Length)
                {
                    break;
                }
                var block = new byte[blockLength + 4];
                // Copies the header as well, so every block keeps its own four-byte header at
                // offset 0.
                Array.Copy(bytes, offset - 4, block, 0, blockLength + 4);
                switch (blockType)
                {
                    case PnioBlockType.IOReadResHeader:
                        list.Add(new ReadHeader(block));
                        break;
                    case PnioBlockType.IM0:
                        list.Add(new IdentificationAndMaintenance0(block));
                        break;
                    case PnioBlockType.IM1:
                        list.Add(new IdentificationAndMaintenance1(block));
                        break;
                    case PnioBlockType.IM2:
                        list.Add(new IdentificationAndMaintenance2(block));
                        break;
                    case PnioBlockType.IM3:
                        list.Add(new IdentificationAndMaintenance3(block));
                        break;
                    case PnioBlockType.IM4:
                        list.Add(new IdentificationAndMaintenance4(block));
                        break;
                    case PnioBlockType.IM5:
                        list.Add(new IdentificationAndMaintenance5(block));
                        break;
                    case PnioBlockType.IM5Data:
                        list.Add(new IdentificationAndMaintenance5Data(block));
                        break;
                    case PnioBlockType.AssetManagementFullInformation:
                    case PnioBlockType.AssetManagementOnlyHardwareInformation:
                    case PnioBlockType.AssetManagementOnlyFirmwareInformation:
                        list.Add(new AssetManagementBlock(block));
                        break;
                    case PnioBlockType.MultipleBlockHeader:
                        list.Add(new MultipleBlock(block));
                        break;
                    case PnioBlockType.RealIdentificationData:
                        list.Add(new RealIdentificationData(block));
                        break;
                    case PnioBlockType.PDPortDataReal:
                        list.Add(new PortDataReal(block));
                        break;
                    case PnioBlockType.PDInterfaceDataReal:
                        list.Add(new PdInterfaceDataReal(block));
                        break;
                    case PnioBlockType.PDInterfaceMrpDataReal:
                        list.Add(new InterfaceMrpData(block));
                        break;
                    case PnioBlockType.PDPortMrpDataReal:
                        list.Add(new PdPortMrpData(block));
                        break;
                    case PnioBlockType.MediaRedundancyManagerParameters:
                        list.Add(new MediaRedundancyManagerParameters(block));
                        break;
                    case PnioBlockType.MediaRedundancyRingState:
                        list.Add(new MediaRedundancyRingState(block));
                        break;
                    case PnioBlockType.PDPortFODataReal:
                        list.Add(new PortFoData(block));
                        break;
                    case PnioBlockType.ArBlockRes:
                        list.Add(new ApplicationRelationBlock(block));
                        break;
                    case PnioBlockType.IODBlockReqHeader:
                    case PnioBlockType.Release:
                    case PnioBlockType.IODBlockResHeader:
                    case PnioBlockType.Response | PnioBlockType.Release:
                        list.Add(new BlockRequest(block));
                        break;
                    case PnioBlockType.FiberOpticDiagnosisInfo:
                        list.Add(new FiberOpticDiagnosisInfo(block));
                        break;
                    case PnioBlockType.ArData:
                        list.Add(new ARData(block));
                        break;
                    case PnioBlockType.DiagnosisData:
                        list.Add(new DiagnosisData(block));
                        break;
                    case PnioBlockType.ModuleDiffBlock:
                        list.Add(new ModuleDiffBlock(block));
                        break;
                    case PnioBlockType.LogData:
                        list.Add(new LogDataBlock(block));
                        break;
                    case PnioBlockType.SubstituteValue:
                        list.Add(new SubstituteValue(block));
                        break;
                    case PnioBlockType.RecordOutputDataObjectElement:
                        list.Add(new RecordOutputDataObjectElement(block));
                        break;
                    case PnioBlockType.RecordInputDataObjectElement:
                        list.Add(new RecordInputDataObjectElement(block));
                        break;
                    // Unknown types are kept as plain blocks so no data is dropped.
                    default:
                        list.Add(new PnioBlock(block));
                        break;
                }
                // Offset already sits after the header, so adding the length lands on the next
                // block.
                offset += blockLength;
            }

            return list.ToArray();
        }

        ///<summary>
        ///     Align to 4-byte boundary.
        ///     Padding bytes or octets may fill the space between blocks or after the last data block to align the next block
        ///     or the end of the Read.(all) service data at a 4-octet boundary.
        ///</summary>
        protected static void Padding(ref int pos, bool adjust)
        {
            // With adjust the alignment is computed two bytes lower and shifted back, so pos ends
            // 2 past a 4-byte boundary: 7 becomes 5, rounds to 8, then 10. Without it 7 becomes 8
            // and 8 stays 8.
            if (adjust)
            {
                pos -= 2;
            }
            pos = (pos + 3) & ~3;
            if (adjust)
            {
                pos += 2;
            }
        }
    }
}
