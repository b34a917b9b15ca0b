/*
 * Models one application relation entry and converts it to and from its wire layout. Parse reads
 * the fields in a fixed order from a shared byte array and advances the caller's position. Write
 * emits the fields in the same order, which lets ARData parse or write several relations back to
 * back. ByteLength predicts how many bytes Write will take, so the caller can size the buffer
 * before writing.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ApplicationRelation
    {
        public ushort AlarmCrType { get; set; }
        public uint[] Apis { get; set; }
        public uint ArProperties { get; set; }
        public PnioArType ArType { get; set; }
        public Guid ArUuid { get; set; }
        /// <summary>
        /// The fixed fields add up to 64 bytes (three UUIDs at 16, six ushorts and one uint). The
        /// other 4 of the 68 are counted toward the two strings on top of their Length. Each IOCR
        /// is 16 bytes and each API is 4. Example: a 3-character station name, one IOCR, a
        /// 5-character server name and one API give 68 + 3 + 16 + 5 + 4 = 96.
        /// </summary>
        public int ByteLength => 68 + CMInitiatorStationName.Length + IoCrs.Length * 16 + ParameterServerName.Length + Apis.Length * 4;
        public Guid CMInitiatorObjectUUID { get; set; }
        public string CMInitiatorStationName { get; set; }
        public IOCr[] IoCrs { get; set; }
        public ushort LocalAlarmReference { get; set; }
        /// <summary>
        /// Only Parse sets this, from the wire count. Write ignores it and uses IoCrs.Length, so a
        /// relation built in code leaves it at zero.
        /// </summary>
        public ushort NumberOfIOCRs { get; private set; }
        public string ParameterServerName { get; set; }

        public Guid ParameterServerObjectUuid { get; set; }

        public ushort RemoteAlarmReference { get; set; }

        public static ApplicationRelation Parse(byte[] data, ref int pos)
        {
            var ar = new ApplicationRelation();
            ar.ArUuid = data.ReadUuid(ref pos);
            ar.ArType = (PnioArType)data.ReadUshort(ref pos);
            ar.ArProperties = data.ReadUint(ref pos);
            ar.CMInitiatorObjectUUID = data.ReadUuid(ref pos);
            ar.CMInitiatorStationName = data.ReadString(ref pos, true);
            var cnt = data.ReadUshort(ref pos);
            ar.NumberOfIOCRs = cnt;
            ar.IoCrs = new IOCr[cnt];
            for (int i = 0; i < cnt; i++)
            {
                IOCr cr = new IOCr();
                cr.IoCrType = (IOCRType)data.ReadUshort(ref pos);
                cr.Properties = data.ReadUint(ref pos);
                cr.FrameId = data.ReadUshort(ref pos);
                cr.CycleCounter = data.ReadUshort(ref pos);
                cr.DataStatus = data.ReadByte(ref pos);
                cr.TransferStatus = data.ReadByte(ref pos);
                cr.InitiatorUDPRTPort = data.ReadUshort(ref pos);
                cr.ResponderUDPRTPort = data.ReadUshort(ref pos);
                ar.IoCrs[i] = cr;
            }

            ar.AlarmCrType = data.ReadUshort(ref pos);
            ar.LocalAlarmReference = data.ReadUshort(ref pos);
            ar.RemoteAlarmReference = data.ReadUshort(ref pos);
            ar.ParameterServerObjectUuid = data.ReadUuid(ref pos);
            ar.ParameterServerName = data.ReadString(ref pos, true);

            cnt = data.ReadUshort(ref pos);
            ar.Apis = new uint[cnt];

            for (int i = 0; i < cnt; i++)
            {
                ar.Apis[i] = data.ReadUint(ref pos);
            }
            return ar;
        }

        /// <summary>
        /// The field order here must mirror Parse exactly, and data must hold at least ByteLength
        /// bytes from pos. Both counts are cast to ushort, so more than 65535 IOCRs or APIs would
        /// wrap the written count.
        /// </summary>
        public void Write(byte[] data, ref int pos)
        {
            data.WriteUuid(ref pos, ArUuid);
            data.WriteUshort(ref pos, (ushort)ArType);
            data.WriteUint(ref pos, ArProperties);
            data.WriteUuid(ref pos, CMInitiatorObjectUUID);
            data.WriteString(ref pos, CMInitiatorStationName, true);
            data.WriteUshort(ref pos, (ushort)IoCrs.Length); // Cnt
            foreach (var cr in IoCrs)
            {
                data.WriteUshort(ref pos, (ushort)cr.IoCrType);
                data.WriteUint(ref pos, cr.Properties);
                data.WriteUshort(ref pos, cr.FrameId);
                data.WriteUshort(ref pos, cr.CycleCounter);
                data.WriteByte(ref pos, cr.DataStatus);
                data.WriteByte(ref pos, cr.TransferStatus);
                data.WriteUshort(ref pos, cr.InitiatorUDPRTPort);
                data.WriteUshort(ref pos, cr.ResponderUDPRTPort);
            }
            // Write the rest
            data.WriteUshort(ref pos, AlarmCrType);
            data.WriteUshort(ref pos, LocalAlarmReference);
            data.WriteUshort(ref pos, RemoteAlarmReference);
            data.WriteUuid(ref pos, ParameterServerObjectUuid);
            data.WriteString(ref pos, ParameterServerName, true);
            data.WriteUshort(ref pos, (ushort)Apis.Length); // Cnt of Apis
            foreach (var api in Apis)
            {
                data.WriteUint(ref pos, api);
            }
        }
    }
}
