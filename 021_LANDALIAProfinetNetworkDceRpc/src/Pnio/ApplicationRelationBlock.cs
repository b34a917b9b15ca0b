/*
 * Builds or parses an AR block: one constructor writes fields at fixed offsets into the base
 * buffer, the other wraps received bytes, and the properties read those same offsets.
 */
using System;
using System.Net.NetworkInformation;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ApplicationRelationBlock : PnioBlock
    {
        /// <summary>
        /// The size 54 plus the station name length covers every field written from offset 6 up to
        /// the name at offset 56.
        /// </summary>
        internal ApplicationRelationBlock(PnioArType arType, PhysicalAddress initiatorMac, ushort deviceId, ushort vendorId, string stationName)
            : base(PnioBlockType.ARBlockReq, 54 + stationName.Length)
        {
            // Offsets below 6 belong to the base; each write advances pos, giving type 6, AR UUID
            // 8, session key 24, MAC 26, initiator UUID 32, attributes 48, timeout 52, 0x8892 at
            // 54.
            var pos = 6;
            Bytes.WriteUshort(ref pos, (ushort)arType);
            // Each new block gets a fresh random AR UUID.
            Bytes.WriteUuid(ref pos, Guid.NewGuid());
            Bytes.WriteUshort(ref pos, 1); // Session Key
            Bytes.WriteMacAddress(ref pos, initiatorMac, false);
            Bytes.WriteUuid(ref pos, CreatePnioGuid(1, deviceId, vendorId)); // INstance: 0x0001 DeviceID: --- VendorID: --- 
            Bytes.WriteUint(ref pos, 0x00000111); // Statndard + Advanced RT Supported
            Bytes.WriteUshort(ref pos, 600); // 600 * 0.1s = 60s -> default InitiatorActivityTimeoutFactor
            Bytes.WriteUshort(ref pos, 0x8892);
            Bytes.WriteString(ref pos, stationName, true);
        }

        // Take the received Bytes for further evaluation
        internal ApplicationRelationBlock(byte[] data) : base(data)
        {
        }

        // See IEC-6180-2 Page 155
        public PnioArType ArType => (PnioArType)Bytes.ReadUshort(6);
        public Guid ArUuid => Bytes.ReadUuid(8);

        // See IEC-61158-6 Page 1614
        public uint Attributes => Bytes.ReadUint(48);
        public ushort InitiatorActivityTimeoutFactor => Bytes.ReadUshort(52);
        public PhysicalAddress InitiatorMac => Bytes.ReadMacAddress(26);
        public Guid InitiatorUuid => Bytes.ReadUuid(32);
        public string NameOfStation => Bytes.ReadString(56, true);
        public ushort SessionKey => Bytes.ReadUshort(24);
        public ushort UdpPort => Bytes.ReadUshort(54);

        /// <summary>
        /// Stores instance, device and vendor high byte first in the last six Guid bytes, so device
        /// 0x0102 becomes 0x01, 0x02.
        /// </summary>
        private static Guid CreatePnioGuid(ushort instanceNumber, ushort device, ushort vendor)
        {
            return new Guid(0x0000A0DE, 0x976C, 0xD111, 0x82, 0x71, (byte)(instanceNumber >> 8), (byte)instanceNumber, (byte)(device >> 8), (byte)device, (byte)(vendor >> 8), (byte)vendor);
        }
    }
}
