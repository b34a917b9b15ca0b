using System;
using System.Threading;
using System.Threading.Tasks;
using NormeTra.UaBase;
using TorteRen.Core.Configuration;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Starter.Tests
{
    /// What the console keys of UserInteraction do to the server started behind the licence check: s stops a started
    /// server (Program.Stop) and starts a stopped one, r stops it with the reconfiguration reason in the server status and
    /// starts it again.
    public sealed class ConsoleKeyTests : IDisposable
    {
        private readonly StarterServer started = StarterServer.Prepare().Start();

        [Fact]
        public void S_StopsTheStartedServer_RaisingServerStopped_AndDisposingTheContainer_ThenAStartServesAgain()
        {
            bool stopped = false;
            started.Server.ServerStopped += (sender, e) => stopped = true;
            Assert.True(Program.IsStarted);

            Program.Stop();

            Assert.True(stopped);
            Assert.False(Program.IsStarted);
            Assert.Throws<ObjectDisposedException>(() => started.Container.GetInstance<IEnvironment>());
            Assert.Throws<StatusException>(() => started.Connect().Dispose());

            // s again: the lines of Program.Start behind the licence check build a new container and serve again.
            using (Session session = started.Start().Connect())
            {
                Assert.True(Program.IsStarted);
                Assert.Equal((int)ServerState.Running, Convert.ToInt32(Read(session, VariableIds.Server_ServerStatus_State).Value));
                session.Disconnect();
            }
        }

        [Fact]
        public void R_AnnouncesTheReconfigurationInTheServerStatus_ThenRestartsTheServer_WhichAClientBrowsesAgain()
        {
            Task reconfiguration = Task.Run(() => started.Server.Stop(3, new LocalizedText("I/O Drivers Reconfiguration"), true));
            SpinWait.SpinUntil(() => started.Server.CurrentState == ServerState.Shutdown, TimeSpan.FromSeconds(5));

            Assert.Equal((int)ServerState.Shutdown, Convert.ToInt32(ReadInternal(VariableIds.Server_ServerStatus_State).Value));
            Assert.Equal("I/O Drivers Reconfiguration", ((LocalizedText)ReadInternal(VariableIds.Server_ServerStatus_ShutdownReason).Value).Text);
            Assert.True(reconfiguration.Wait(TimeSpan.FromMinutes(2)));
            using (Session session = started.Connect())
            {
                Assert.Equal((int)ServerState.Running, Convert.ToInt32(Read(session, VariableIds.Server_ServerStatus_State).Value));
                // the node managers started again: the robot's and the demo's nodes are there again.
                Assert.NotNull(ServerTests.Browse(session, ObjectIds.ObjectsFolder, "DeviceSet", "MotionDeviceSystem", "ParameterSet"));
                Assert.True(StatusCode.IsGood(Read(session, ServerTests.Browse(session, ObjectIds.ObjectsFolder, "Demo", "SimulationSpeed")).StatusCode));
                session.Disconnect();
            }
        }

        public void Dispose() => started.Dispose();

        private DataValue ReadInternal(NodeId node)
        {
            return started.Server.InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];
        }

        private static DataValue Read(Session session, NodeId node)
        {
            return session.Read(new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];
        }
    }
}
