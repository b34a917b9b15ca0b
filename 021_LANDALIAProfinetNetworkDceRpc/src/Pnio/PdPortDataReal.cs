using System.Net;
using System.Net.NetworkInformation;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Returns real interface data: chassis ID, MAC address, IP address, subnet mask and gateway of the interface.
    /// </summary>
    public class PdInterfaceDataReal : PnioBlock
    {
        /// <summary>
        /// The chassis ID is a length-prefixed string, so the MAC address offset depends on it and
        /// is recomputed on each access.
        /// </summary>
        private int OffsetOfMacAddress
        {
            get
            {
                var pos = 6;

                // chassis length is variable
                Bytes.ReadString(ref pos, false);

                // Align to 4-byte boundary.
                Padding(ref pos, /*adjust*/ false);

                // The IP, subnet and gateway offsets are fixed steps from this value, 8, 12 and 16
                // bytes on.
                return pos;
            }
        }

        /// <summary>
        ///     Returns the Chassis ID.
        /// </summary>
        public string ChassisID => Bytes.ReadString(6, false);

        /// <summary>
        ///     Returns the Mac address.
        /// </summary>
        public PhysicalAddress MacAddress => Bytes.ReadMacAddress(OffsetOfMacAddress);

        /// <summary>
        ///     Returns the IP-address of the interface
        /// </summary>
        public IPAddress IP => Bytes.ReadIpAddress(OffsetOfMacAddress + 8);

        /// <summary>
        ///     Returns the Subnet mask of the interface
        /// </summary>
        public IPAddress Subnet => Bytes.ReadIpAddress(OffsetOfMacAddress + 12);

        /// <summary>
        ///     Returns the Gateway address of the interface
        /// </summary>
        public IPAddress Gateway => Bytes.ReadIpAddress(OffsetOfMacAddress + 16);

        internal PdInterfaceDataReal(byte[] data) : base(data)
        {
        }
    }
}
