/*
 * Runs end-to-end tests against a single started server that xUnit shares across the class through
 * the StartedServer fixture. Each test connects with the Operator certificate, finds nodes by
 * walking browse names from a known node with Browse, and then reads, writes or calls methods.
 * Read, Write and Call assert a good status, so a failure names the node or method involved.
 * WaitWhile polls a state machine's CurrentState until a condition ends or a timeout expires, and
 * returns the last state it read. The fixture adds the module H2TEST to the server's data before
 * starting it, then trusts the certificate and grants the Operator role.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using NormeTra.UaBase;
using PrimaryInterOp.Cross3Krc;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Starter.Tests
{
    /// The robot controller as the server serves it from the shipped controller data (and a user's module H2TEST),
    /// with the controller stand-in and its diagnosis program.
    public sealed class ControllerTests : IClassFixture<ControllerTests.StartedServer>
    {
        private readonly StartedServer started;

        /// <summary>
        /// xUnit injects the one fixture instance that all tests in this class share.
        /// </summary>
        public ControllerTests(StartedServer started)
        {
            this.started = started;
        }

        [Fact]
        public void TheRobot_IsIdentifiedByItsMachineData_AndItsStructuredValuesReadToTheirMembers()
        {
            using Session session = started.Server.Connect(started.Operator);
            NodeId robot = Browse(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "MotionDevices", "Robot");

            // The serial number is compared through ToString, whatever type the node returns.
            Assert.Equal("123456", Read(session, Browse(session, robot, "SerialNumber")).ToString());
            Assert.Equal(1, Read(session, Browse(session, robot, "Axes", "A1", "ParameterSet", "TransmissionRatio", "Numerator")));
            Assert.Equal(80.0, Read(session, Browse(session, robot, "FlangeLoad", "CenterOfMass", "CartesianCoordinates", "Z")));
        }

        [Fact]
        public void AModuleVariableAndAnArray_AreReadFromTheController_AndWrittenToIt()
        {
            using Session session = started.Server.Connect(started.Operator);
            NodeId module = Browse(session, ObjectIds.ObjectsFolder, "KrlVariables", "Program", "H2TEST");
            NodeId count = Browse(session, module, "H2_COUNT");
            // "H2_TIMES[]" names the whole array; single elements sit below it as "H2_TIMES[1]"
            // and so on.
            NodeId times = Browse(session, module, "H2_TIMES[]");

            Assert.Equal(4, Read(session, count));
            // These values come from the H2TEST.DAT file that the fixture writes.
            Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, (float[])Read(session, times));
            Assert.True(StatusCode.IsGood(Write(session, count, new Variant(7))));
            // The KRL index is one-based: writing H2_TIMES[2] changes the middle element, as the
            // controller's "1.5 9.5 3.5" below confirms.
            Assert.True(StatusCode.IsGood(Write(session, Browse(session, times, "H2_TIMES[2]"), new Variant(9.5f))));
            // A REAL written as a whole number reads back from the controller (once past the sampling interval) as a REAL.
            NodeId speed = Browse(session, ObjectIds.ObjectsFolder, "KrlVariables", "System", "$CONFIG", "SPEED");
            Assert.True(StatusCode.IsGood(Write(session, speed, new Variant(77f))));
            Thread.Sleep(100);
            Assert.Equal(77f, Read(session, speed));

            // The controller's variable service, as another client of the controller reads the module.
            ICKSyncVar2 controller = (ICKSyncVar2)new KrcServiceFactoryClass().GetService("WBC_KrcLib.SyncVar", nameof(ControllerTests));
            // ShowVarDP returns the value as text, so the written INT 7 reads back as "7".
            Assert.Equal("7", controller.ShowVarDP("/R1/H2TEST", "H2_COUNT"));
            Assert.Equal("1.5 9.5 3.5", controller.ShowVarDP("/R1/H2TEST", "H2_TIMES[]"));
        }

        [Fact]
        public void ATraceStart_RunsToItsResult()
        {
            using Session session = started.Server.Connect(started.Operator);
            NodeId trace = Browse(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "Controllers", "KRC", "Trace");

            // Start takes three string inputs; the third is left empty.
            Call(session, trace, "Start", new Variant("WELD"), new Variant("Axes.xml"), new Variant(string.Empty));

            // Stops waiting on Result or Error, so an Error fails the assert at once and shows
            // that state, instead of running out the 30 seconds.
            Assert.Equal("Result", WaitWhile(session, Browse(session, trace, "CurrentState"), state => state != "Result" && state != "Error", 30));
            Assert.NotEqual(NodeId.Null, Read(session, Browse(session, trace, "ResultId")));
        }

        [Fact]
        public void AKrcDiagStart_EndsInItsResult_AndTheServerKeepsRunning()
        {
            using Session session = started.Server.Connect(started.Operator);
            NodeId krcDiag = Browse(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "Controllers", "KRC", "KRCDiag");

            Call(session, krcDiag, "Start");

            // Waits only while the state is Running, for up to 90 seconds.
            Assert.Equal("Result", WaitWhile(session, Browse(session, krcDiag, "CurrentState"), state => state == "Running", 90));
            Assert.NotEqual(NodeId.Null, Read(session, Browse(session, krcDiag, "ResultId")));
            // The server must still be running once the diagnosis has finished.
            Assert.Equal(ServerState.Running, started.Server.Server.CurrentState);
        }

        private static NodeId Browse(Session session, NodeId start, params string[] path)
        {
            foreach (string browseName in path)
            {
                // Takes the first child whose browse name matches, ignoring its namespace index.
                ReferenceDescription reference = session.Browse(start, out _).FirstOrDefault(candidate => candidate.BrowseName.Name == browseName);
                Assert.True(reference != null, $"no {browseName} below {start}");
                // Converts the expanded id into a local NodeId using the session's namespace
                // table.
                start = ExpandedNodeId.ToNodeId(reference.NodeId, session.NamespaceUris);
            }

            return start;
        }

        private static object Read(Session session, NodeId node)
        {
            DataValue value = session.Read(new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];
            Assert.True(StatusCode.IsGood(value.StatusCode), node + ": " + value.StatusCode);
            return value.Value;
        }

        /// <summary>
        /// Returns the status of the single write without asserting it, so callers decide what to
        /// expect.
        /// </summary>
        private static StatusCode Write(Session session, NodeId node, Variant value) =>
            session.Write(new[] { new WriteValue { NodeId = node, AttributeId = Attributes.Value, Value = new DataValue(value) } })[0];

        internal static List<Variant> Call(Session session, NodeId node, string method, params Variant[] inputs)
        {
            // The method's node id is found by browsing its name below the object node.
            StatusCode status = session.Call(node, Browse(session, node, method), inputs.ToList(), out _, out List<Variant> outputs);
            Assert.True(StatusCode.IsGood(status), method + ": " + status);
            return outputs;
        }

        /// The state machine's current state once the condition no longer holds, or after the given seconds.
        private static string WaitWhile(Session session, NodeId currentState, Func<string, bool> condition, int seconds)
        {
            string state = Read(session, currentState).ToString();
            // Polls every 250 ms and reads again after each sleep; on timeout it returns the last
            // state read, which the caller's assert then shows.
            for (DateTime end = DateTime.UtcNow.AddSeconds(seconds); condition(state) && DateTime.UtcNow < end; state = Read(session, currentState).ToString())
            {
                Thread.Sleep(250);
            }

            return state;
        }

        /// The started server, its data root as shipped plus the user's module H2TEST; the operators may read, write and call.
        public sealed class StartedServer : IDisposable
        {
            public StartedServer()
            {
                Operator = StarterServer.UserCertificate("Operator1", "operator&observer");
                Server = StarterServer.Prepare();
                // Creates the program folder below Data/Roboter/KRC/R1 in the server directory.
                string program = Directory.CreateDirectory(Path.Combine(Server.Directory, "Data", "Roboter", "KRC", "R1", "Program")).FullName;
                // The module file is written before Start.
                File.WriteAllText(Path.Combine(program, "H2TEST.DAT"),
                    "&ACCESS RV\r\nDEFDAT H2TEST PUBLIC\r\nDECL INT H2_COUNT=4\r\nDECL REAL H2_TIMES[3]\r\nH2_TIMES[1]=1.5\r\nH2_TIMES[2]=2.5\r\nH2_TIMES[3]=3.5\r\nENDDAT\r\n");
                // The certificate is trusted before the server starts.
                Server.Trust(Operator);
                // Grants the Operator role "rwe", which the class comment describes as read, write
                // and call.
                Server.Start().Grant("Operator", "rwe");
            }

            internal StarterServer Server { get; }

            public X509Certificate2 Operator { get; }

            public void Dispose()
            {
                Server.Dispose();
                Operator.Dispose();
            }
        }
    }
}
