/*
 * Builds the endpoint-mapper lookup request. The constructor fills the body at fixed offsets from
 * 80 onward: object and interface referent ids, the interface version, the version option, the
 * 20-byte handle and the maximum entry count. It also picks the interface UUID from the caller's
 * device role. Each property reads and writes its field directly in the packet buffer, mostly
 * little-endian, so no value is cached. The fragment length of 76 covers the body from offset 80
 * to the end of MaxEntries at 156.
 */
using LANDALIA.Fieldbus.Core.Base;
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmLookupRequest : DceRpcEpmDatagram
    {
        #region Konstruktoren

        /// <summary>
        /// Passes a newly allocated 20-byte array, so the Handle setter's length check passes.
        /// </summary>
        public DceRpcEpmLookupRequest(Guid activity, DeviceRole deviceRole) : this(new Byte[20], activity, deviceRole) { }

        public DceRpcEpmLookupRequest(Byte[] handle, Guid activity, DeviceRole deviceRole)
            : base(76, DceRpcPacketType.Request, DceRpcEpmOperations.LookUp, activity)
        {
            this.ObjectReferentId = 1;
            this.InterfaceReferentId = 2;
            this.VersionOption = 1;

            // A null handle skips the setter, which would otherwise throw, and leaves the handle
            // bytes at 132 untouched.
            if (handle != null)
            {
                this.Handle = handle;
            }

            this.MaxEntries = 1;

            //	Major Version
            this.Major = 1;

            // If writing the role's UUID throws ArgumentException, the controller interface UUID
            // is written instead.
            try
            {
                 // Device and any unlisted role select the device UUID. Controller and Supervisor
                 // both select the controller UUID.
                 switch (deviceRole)
                 {
                     case DeviceRole.Device:
                         this.InterfaceUuid = PnioDeviceUuid;
                         break;
                    case DeviceRole.Controller:
                         this.InterfaceUuid = PnioControllerUuid;
                         break;
                     case DeviceRole.Supervisor:
                         this.InterfaceUuid = PnioControllerUuid;
                         break;
                     default:
                         this.InterfaceUuid = PnioDeviceUuid;
                         break;
                }
            }
            catch (ArgumentException)
            {
                this.InterfaceUuid = PnioControllerUuid;
            }
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// The constructor never sets this field, so it keeps whatever the buffer already holds at
        /// offset 80.
        /// </summary>
        public DceRpcEpmInquiryType InquiryType
        {
            get => (DceRpcEpmInquiryType)ReadUint(80, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUint((UInt32)value, 80, DceRpcIntDataRepresentation.LittleEndian);
        }

        public UInt32 ObjectReferentId
        {
            get => ReadUint(84, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUint(value, 84, DceRpcIntDataRepresentation.LittleEndian);
        }

        public Guid ObjectUuid
        {
            get => ReadUuid(88);

            set => WriteUuid(value, 88);
        }

        public UInt32 InterfaceReferentId
        {
            get => ReadUint(104, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUint(value, 104, DceRpcIntDataRepresentation.LittleEndian);
        }

        public Guid InterfaceUuid
        {
            get => ReadUuid(108);

            set => WriteUuid(value, 108);
        }

        public UInt16 Major
        {
            get => ReadUshort(124, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUshort(value, 124, DceRpcIntDataRepresentation.LittleEndian);
        }

        public UInt16 Minor
        {
            get => ReadUshort(126, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUshort(value, 126);
        }

        public UInt32 VersionOption
        {
            get => ReadUint(128, DceRpcIntDataRepresentation.LittleEndian);

            set => WriteUint(value, 128, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        /// Uses the same 20-byte rule as the other handle properties, but goes through the
        /// handle-specific read and write helpers at offset 132.
        /// </summary>
        public Byte[] Handle
        {
            get => ReadHandle(132);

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

                WriteHandle(value, 132);
            }
        }

        /// <summary>
        /// The constructor sets this to 1, so the peer is asked for a single entry.
        /// </summary>
        public UInt32 MaxEntries
        {
            get => ReadUint(152, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 152, DceRpcIntDataRepresentation.LittleEndian);
        }

        #endregion Eigenschaften
    }
}
