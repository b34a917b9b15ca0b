using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    public class CustomerInfoTests
    {
        private const string ManagementUri = "http://landalia.com/UA/Management/";

        private const string RoboticsUri = "http://landalia.com/UA/Robotics/";

        private const string DataSets = @"{ ""DataSets"": [ { ""Id"": ""Cell"", ""Node"": ""CustomerInfo"", ""Description"": ""Cell data"", ""MinSampleTime"": 1000,
  ""DataPoints"": [ { ""Id"": ""Line"", ""Value"": ""7"", ""DataType"": ""Int32"", ""WriteAble"": true, ""MinSampleTime"": -1 } ] } ] }";

        [Fact]
        public void TheDataSetsOfAnOpcjFile_AreBrowsable_AndAddAndDeleteChangeNodesAndFile()
        {
            string root = TelbeliaTestServer.NewRoot();
            string file = Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.LandaliaCommonApplicationData), "Cell.opcj");
            File.WriteAllText(file, DataSets);

            using (TelbeliaTestServer server = Start(root))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/DeviceSet\\/MotionDeviceSystem\\/CustomerInfo.*$", "rwe");
                NodeId customerInfo = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "CustomerInfo");
                NodeId line = TelbeliaTestServer.Child(session, customerInfo, "Cell", "Line");
                Assert.NotNull(line);
                Assert.Equal(7, TelbeliaTestServer.Read(session, line).Value);

                NodeId tool = (NodeId)TelbeliaTestServer.Call(session, customerInfo, "Add", new Variant("Cell"), new Variant("Tool"), new Variant("Gripper"))[0].Value;
                Assert.Equal(tool, TelbeliaTestServer.Child(session, customerInfo, "Cell", "Tool"));
                Assert.Equal("Gripper", TelbeliaTestServer.Read(session, tool).Value);
                Assert.Contains("Gripper", File.ReadAllText(file));

                // The source learns of the added point through its file watch, so the delete finds it a moment later.
                NodeId delete = TelbeliaTestServer.Child(session, customerInfo, "Delete");
                StatusCode deleted = StatusCodes.BadNotFound;
                Assert.True(SpinWait.SpinUntil(() => (deleted = session.Call(customerInfo, delete, new List<Variant> { new Variant("Cell"), new Variant("Tool") }, out _, out _)) != StatusCodes.BadNotFound, TimeSpan.FromSeconds(10)));
                Assert.True(StatusCode.IsGood(deleted), deleted.ToString());
                Assert.Null(TelbeliaTestServer.Child(session, customerInfo, "Cell", "Tool"));
                Assert.DoesNotContain("Gripper", File.ReadAllText(file));
                Assert.NotNull(TelbeliaTestServer.Child(session, customerInfo, "Cell", "Line"));
            }
        }

        [Fact]
        public void AddingToAFileWithSetsOfAnotherNode_KeepsThoseSetsInTheFile()
        {
            string root = TelbeliaTestServer.NewRoot();
            string file = Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.LandaliaCommonApplicationData), "Cell.opcj");
            File.WriteAllText(file, DataSets.Replace("] } ] }", "] }, { \"Id\": \"Acs\", \"Node\": \"Telemetry\", \"DataPoints\": [ { \"Id\": \"Load\", \"Value\": \"1\" } ] } ] }"));

            using (TelbeliaTestServer server = Start(root))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/DeviceSet\\/MotionDeviceSystem\\/CustomerInfo.*$", "rwe");
                NodeId customerInfo = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "CustomerInfo");
                TelbeliaTestServer.Call(session, customerInfo, "Add", new Variant("Cell"), new Variant("Tool"), new Variant("Gripper"));
                Assert.Contains("Telemetry", File.ReadAllText(file));
            }
        }

        [Fact]
        public void AddingWhileThePersistenceFileCannotBeRead_LeavesTheFileAsItIs()
        {
            string root = TelbeliaTestServer.NewRoot();
            string file = Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.LandaliaCommonApplicationData), "CustomerInfo.opcj");
            string malformed = DataSets.Replace("\"Value\": \"7\",", "\"Value\": \"7\"");
            File.WriteAllText(file, malformed);

            using (TelbeliaTestServer server = Start(root))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/DeviceSet\\/MotionDeviceSystem\\/CustomerInfo.*$", "rwe");
                NodeId customerInfo = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "CustomerInfo");
                session.Call(customerInfo, TelbeliaTestServer.Child(session, customerInfo, "Add"), new List<Variant> { new Variant("Cell"), new Variant("Tool"), new Variant("Gripper") }, out _, out _);
                Assert.Equal(malformed, File.ReadAllText(file));
            }
        }

        private static TelbeliaTestServer Start(string root) => TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
            new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri)),
            new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaRoboticsNodeManager), TelbeliaTestServer.Config(RoboticsUri),
                (typeof(CustomerInfoDataSetProvider), TelbeliaTestServer.Config(RoboticsUri))));
    }
}
