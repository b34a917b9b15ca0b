/*
 * Checks how the PROFINET node manager exposes configured devices. One class fixture starts a
 * device simulator on the loopback address and one server configured with three stations, and each
 * test reads node values by browse path through that server. A separate class starts its own
 * server with the driver module switched off and checks that no PROFINET node is created.
 */
using System;
using System.Net;
using ProfinetDevice;
using TorteRen.Profinet.UaPn;
using Xunit;

namespace TorteRen.Profinet.Tests
{
    /// The devices configured in ippnio.xml and PNIODriver.xml as the PROFINET node manager shows them: one answered by
    /// the device simulator on 127.0.0.1, one on a loopback address where no device answers, and a docking device there.
    public sealed class ProfinetDeviceTests : IClassFixture<ProfinetDeviceTests.Devices>
    {
        private readonly ProfinetServer server;
        private readonly DeviceSimulator device;

        public ProfinetDeviceTests(Devices devices)
        {
            server = devices.Server;
            device = devices.Device;
        }

        [Fact]
        public void AConfiguredDevice_AppearsWithItsIdentificationAndMaintenanceData()
        {
            Assert.Equal((int)PnEnumDeviceState.ONLINE, Convert.ToInt32(server.Read("PROFINET®", "Devices", "io-online", "State")));
            Assert.Equal("6ES7 155-6AU01-0CN0", server.Read("PROFINET®", "Devices", "io-online", "I&M", "OrderId"));
            Assert.Equal("S C-SIM000001", server.Read("PROFINET®", "Devices", "io-online", "I&M", "SerialNumber"));
            Assert.Equal((ushort)42, server.Read("PROFINET®", "Devices", "io-online", "I&M", "VendorId"));
            Assert.Equal("4.2.1.0", server.Read("PROFINET®", "Devices", "io-online", "I&M", "SoftwareRevision"));
            Assert.Equal("3", server.Read("PROFINET®", "Devices", "io-online", "I&M", "HardwareRevision"));
            Assert.Equal("Hall 2 line 4", ((string)server.Read("PROFINET®", "Devices", "io-online", "I&M", "TagLocation")).Trim());
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0), server.Read("PROFINET®", "Devices", "io-online", "I&M", "Date"));
            Assert.Equal("io-online", server.Read("PROFINET®", "Devices", "io-online", "Interfaces", "1", "NameOfStation"));
            Assert.True(device.Answered >= 7, $"{device.Answered} datagrams answered");
        }

        [Fact]
        public void AnOfflineDevice_IsShownAsOffline_WithoutIdentificationData()
        {
            // io-offline is active, but nothing answers at its address. io-docked is configured
            // inactive and must show OFFLINE_DOCKING rather than OFFLINE.
            Assert.Equal((int)PnEnumDeviceState.OFFLINE, Convert.ToInt32(server.Read("PROFINET®", "Devices", "io-offline", "State")));
            Assert.Equal("", server.Read("PROFINET®", "Devices", "io-offline", "I&M", "OrderId"));
            Assert.Equal((int)PnEnumDeviceState.OFFLINE_DOCKING, Convert.ToInt32(server.Read("PROFINET®", "Devices", "io-docked", "State")));
        }

        public sealed class Devices : IDisposable
        {
            /// <summary>
            /// The Device initializer runs before this body, so Device is set here. The simulator
            /// is started before the server, and io-online is the only station whose address is the
            /// simulator's.
            /// </summary>
            public Devices()
            {
                Device.Start();
                Server = ProfinetServer.Start(true, ("io-online", "127.0.0.1", true), ("io-offline", "127.0.0.2", true), ("io-docked", "127.0.0.3", false));
            }

            public DeviceSimulator Device { get; } = new DeviceSimulator(IPAddress.Loopback);

            public ProfinetServer Server { get; }

            /// <summary>
            /// Dispose on ProfinetServer is an explicit interface member, hence the cast. The
            /// server is stopped before the simulator it talks to.
            /// </summary>
            public void Dispose()
            {
                ((IDisposable)Server)?.Dispose();
                Device.Dispose();
            }
        }
    }

    public sealed class ProfinetInactiveTests
    {
        [Fact]
        public void WhenThePnioDriverIsNotActive_NoProfinetNodesAreCreated()
        {
            using (IDisposable server = ProfinetServer.Start(false, ("io-online", "127.0.0.1", true)))
            {
                // Find returns null when no node matches the browse path. The server is typed
                // IDisposable for the using block, so it is cast back to reach Find.
                Assert.Null(((ProfinetServer)server).Find("PROFINET®"));
            }
        }
    }
}
