using System.Net;

using LANDALIA.Fieldbus.Core.Base;

namespace TorteRen.Profinet.Configuration
{
    /// <summary>
    /// One station entry in the list built by ProfinetVariableSource: the controller, a connected
    /// device, or this robot acting as a device.
    /// </summary>
    public class PnMainInfo
    {
        /// <summary>
        ///     device id
        /// </summary>
        public ushort DeviceId { get; set; }

        /// <summary>
        ///     IO Device/ IO Controller
        /// </summary>
        public DeviceRole DeviceRole { get; set; }

        /// <summary>
        ///     instance type
        /// </summary>
        public InstanceType InstanceType { get; set; }

        /// <summary>
        /// For controller and own-device entries this is the robot's interface IP. For connected
        /// devices it comes from the AR configuration.
        /// </summary>
        public IPAddress Ip { get; set; }

        /// <summary>
        ///     Profinet instance name
        /// </summary>
        public string NameOfInstance { get; set; }

        /// <summary>
        /// Used as the unique key when building the station list, so two entries never share a
        /// name.
        /// </summary>
        public string NameOfStation { get; set; }

        /// <summary>
        ///     vendor id
        /// </summary>
        public ushort VendorId { get; set; }

        /// <summary>
        /// IsDockingDevice
        /// </summary>
        public bool IsDockingDevice { get; set; }
    }
}
