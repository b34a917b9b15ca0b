/*
 * Checks the parameters of the motion device system node, which combine registry data with
 * configuration files. The constructor writes CritParams.xml with two CRC entries and
 * Mada/KrcAxes.xml with brake test settings into the Common user configuration folder. It then
 * starts a server with the registry and XML variable sources and the motion device system provider
 * in the robotics namespace. The test reads seven values and compares them as one array, so a
 * failure shows all of them together.
 */
using System;
using System.IO;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.DataSource.Xml;
using TorteRen.Framework.Components.Windows.Registry;
using Xunit;
using RoboticsObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;

namespace TorteRen.Framework.Components.Windows.KSS.Tests
{
    /// The motion device system's parameters, built by 009's provider from the cell entries of the host's registry
    /// (the simulated host of stubs/WindowsHost) and from the controller's configuration files.
    public sealed class MotionDeviceSystemTests : IDisposable
    {
        private readonly WindowsKssTestServer server;

        public MotionDeviceSystemTests()
        {
            string root = WindowsKssTestServer.NewRoot();
            string common = WindowsKssTestServer.Folder(root, KnownFolder.UserConfiguration, "Common");
            // Of the two CRC entries, only the BrakeTestConfiguration one is expected as
            // BrakeTestCheckSum, as the string 3735928559; the Other entry beside it must not be
            // taken.
            File.WriteAllText(Path.Combine(common, "CritParams.xml"),
                "<CritParams><MasterCRC><CRC Name=\"Other\" Value=\"1\" /><CRC Name=\"BrakeTestConfiguration\" Value=\"3735928559\" /></MasterCRC></CritParams>");
            File.WriteAllText(Path.Combine(WindowsKssTestServer.Folder(root, KnownFolder.UserConfiguration, "Common", "Mada"), "KrcAxes.xml"),
                "<KRCAxes><Braketest Activated=\"true\" TestCycleTime=\"46\" /></KRCAxes>");
            server = WindowsKssTestServer.Start(root, new[] { typeof(RegistryVariableSource), typeof(XmlVariableSource) },
                (typeof(MotionDeviceSystemProvider), WindowsKssTestServer.Config()));
        }

        [Fact]
        public void TheMotionDeviceSystem_CarriesTheCellFromTheRegistry_AndTheBrakeTestFromTheConfiguration()
        {
            NodeId motionDeviceSystem = server.Node(RoboticsObjectIds.DeviceSet_MotionDeviceSystem);
            NodeId parameterSet = server.Child(motionDeviceSystem, "ParameterSet");

            // Name, Description, Id and ComponentName are not in the files written here, so they
            // must come from the registry source. The checksum and cycle time come back as strings
            // and only Activated as a bool.
            Assert.Equal(new object[] { "Cell 1", "Welding cell", "C-0001", "Cell 1", "3735928559", true, "46" }, new[]
            {
                server.Read(server.Child(parameterSet, "Name")), server.Read(server.Child(parameterSet, "Description")),
                server.Read(server.Child(parameterSet, "Id")), server.Read(server.Child(motionDeviceSystem, "ComponentName")),
                server.Read(server.Child(parameterSet, "BrakeTestCheckSum")), server.Read(server.Child(parameterSet, "BrakeTestActivated")),
                server.Read(server.Child(parameterSet, "BrakeTestCycleTime"))
            });
        }

        public void Dispose() => server.Dispose();
    }
}
