/*
 * Tests one server started from the shipped configuration, shared through a class fixture, so
 * every test uses the same server and the same trusted operator certificate. Tests connect a
 * client session, walk browse names with Browse and read attributes with Read; both helpers are
 * also used by the file location tests. The node manager test takes its list from the
 * nodeManagerRepository section and looks up a browse path for each entry in Roots, so a node
 * manager added to the configuration fails until Roots gains an entry for it. The other tests
 * check fixed controller values, the roles of a certificate login, namespace 1 and the refusal of
 * an unknown certificate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Configuration;
using NormeTra.UaBase;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Starter.Tests
{
    /// The server started from the shipped configuration, reached by a client over TCP.
    public sealed class ServerTests : IClassFixture<ServerTests.StartedServer>
    {
        /// For each node manager of the shipped configuration: the browse names from a start node to its root, from
        /// there to a node of it, and the attribute read at that node.
        private static readonly Dictionary<string, (NodeId Start, string[] Root, string[] Node, uint Attribute)> Roots = new Dictionary<string, (NodeId, string[], string[], uint)>
        {
            // Each key must equal a namespaceUri in the configuration. The PLCopen entry starts at
            // a type rather than an object and has an empty node path, so the DisplayName of its
            // root itself is read.
            ["http://landalia.com/UA/Management/Instances/"] = (ObjectIds.ObjectsFolder, new[] { "configuration" }, new[] { "NodeVersion" }, Attributes.Value),
            ["http://landalia.com/UA/Robotics/"] = (ObjectIds.ObjectsFolder, new[] { "DeviceSet", "MotionDeviceSystem" }, new[] { "ParameterSet", "Name" }, Attributes.Value),
            ["http://opcfoundation.org/UA/PROFINET/"] = (ObjectIds.ObjectsFolder, new[] { "DeviceSet", "PROFINET®" }, new[] { "robot-controller", "I&M", "HardwareRevision" }, Attributes.Value),
            ["http://PLCopen.org/OpcUa/IEC61131-3/"] = (ObjectTypeIds.BaseObjectType, new[] { "CtrlTaskType" }, Array.Empty<string>(), Attributes.DisplayName),
            ["http://www.normetra.com/DemoServer/"] = (ObjectIds.ObjectsFolder, new[] { "Demo" }, new[] { "SimulationSpeed" }, Attributes.Value)
        };

        private readonly StartedServer started;

        public ServerTests(StartedServer started)
        {
            this.started = started;
        }

        [Fact]
        public void TheServer_ServesEveryConfiguredNodeManager_ToAClientOverTcp()
        {
            // An entry is kept when its enabled value is missing, unparseable or true, and only an
            // explicit false drops it. For example, no enabled key keeps the entry, while "false"
            // leaves it out.
            string[] configured = StarterServer.Configuration().GetSection("nodeManagerRepository").GetChildren()
                .Where(entry => !bool.TryParse(entry["enabled"], out bool enabled) || enabled)
                .Select(entry => entry["namespaceUri"]).ToArray();

            using (Session session = started.Server.Connect(started.Operator))
            {
                // This guards against the loop below passing without checking anything when the
                // section is empty or misnamed.
                Assert.NotEmpty(configured);
                foreach (string namespaceUri in configured)
                {
                    Assert.True(Roots.ContainsKey(namespaceUri), "no root known for the configured node manager " + namespaceUri);
                    (NodeId start, string[] rootPath, string[] nodePath, uint attribute) = Roots[namespaceUri];
                    NodeId root = Browse(session, start, rootPath);
                    // The root must lie in the namespace of the node manager under test. IndexOf
                    // gives -1 for an unknown URI, and no node index matches that.
                    Assert.Equal(session.NamespaceUris.IndexOf(namespaceUri), root.NamespaceIndex);

                    // An empty node path makes Browse return the root unchanged, so the root's own
                    // attribute is read.
                    DataValue value = Read(session, Browse(session, root, nodePath), attribute);
                    Assert.True(StatusCode.IsGood(value.StatusCode), namespaceUri + ": " + value.StatusCode);
                    Assert.NotNull(value.Value);
                }

                session.Disconnect();
            }
        }

        [Fact]
        public void TheControllerInterface_OfTheShippedKliConfiguration_IsAControllerConnection_AndThePnControllersAddress()
        {
            using (Session session = started.Server.Connect(started.Operator))
            {
                NodeId deviceSet = Browse(session, ObjectIds.ObjectsFolder, "DeviceSet");
                NodeId kli = Browse(session, deviceSet, "MotionDeviceSystem", "Controllers", "KRC", "ControllerConnects", "KLI", "ParameterSet");
                NodeId controller = Browse(session, deviceSet, "PROFINET®", "robot-controller");

                Assert.Equal("KLI", Read(session, Browse(session, kli, "SocketName"), Attributes.Value).Value);
                Assert.Equal("127.0.0.1", Read(session, Browse(session, controller, "Interfaces", "1", "ParameterSet", "IpAddress"), Attributes.Value).Value);
                // Only the type is checked, because the test does not fix the revision text.
                Assert.IsType<string>(Read(session, Browse(session, controller, "I&M", "SoftwareRevision"), Attributes.Value).Value);
                session.Disconnect();
            }
        }

        [Fact]
        public void AUserCertificateLogin_GetsTheRolesOfItsCertificate()
        {
            // The index is read from the server's own namespace table. The pattern binds it as
            // robotics and throws when IndexOf gives -1.
            NodeId name = started.Server.Server.NamespaceUris.IndexOf("http://landalia.com/UA/Robotics/") is var robotics and >= 0
                ? new NodeId("5000.ParameterSet.Name", (ushort)robotics)
                : throw new InvalidOperationException("no robotics namespace");

            using (Session session = started.Server.Connect(started.Operator))
            {
                // The server-side session is matched by the client's session id, which shows the
                // identity the server derived from the certificate.
                NormeTra.UaServer.Session serverSession = started.Server.Server.SessionManager.GetSessions(started.Server.Server.DefaultRequestContext)
                    .Single(candidate => candidate.Id == session.SessionId);
                // The scope ids are sorted before the comparison, so their order does not matter.
                Assert.Equal(new uint[] { 4, 5 }, serverSession.Identity.ScopeIds.OrderBy(scope => scope));
                Assert.False(serverSession.Identity.IsAdministrator);
                // The operators are granted reading, so the role reads what an anonymous session may not.
                Assert.Equal("Cell 1", Read(session, name, Attributes.Value).Value);
                session.Disconnect();
            }

            // The same read without a user certificate must be refused for the same node.
            using (Session anonymous = started.Server.Connect())
            {
                Assert.Equal(StatusCodes.BadUserAccessDenied, Read(anonymous, name, Attributes.Value).StatusCode.Code);
                anonymous.Disconnect();
            }
        }

        [Fact]
        public void NamespaceOne_IsTheServersOwn_SoThePubSubMethodNodesBrowseAndRead()
        {
            using (Session session = started.Server.Connect(started.Operator))
            {
                // Index 1 of the session's namespace table is the server's application URI, so
                // nodes in namespace 1 belong to the server itself.
                Assert.Equal(started.Server.Server.Application.ApplicationUri, session.NamespaceUris[1]);
                NodeId method = Browse(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "AddPublishedDataItems");
                Assert.Equal(1, method.NamespaceIndex);
                Assert.Equal("AddPublishedDataItems", ((QualifiedName)Read(session, method, Attributes.BrowseName).Value).Name);
                session.Disconnect();
            }
        }

        [Fact]
        public void AnUnknownUserCertificate_IsRefused()
        {
            using X509Certificate2 unknown = StarterServer.UserCertificate("Intruder", "administrator");

            // Connect must throw. Dispose runs only if the connection unexpectedly succeeds.
            StatusException refused = Assert.Throws<StatusException>(() => started.Server.Connect(unknown).Dispose());

            Assert.Equal(StatusCodes.BadCertificateUntrusted, refused.StatusCode.Code);
        }

        /// <summary>
        /// Follows each browse name in turn from start, taking the first child with that name. It
        /// fails with the name and the current node when none matches, and an empty path returns
        /// start.
        /// </summary>
        internal static NodeId Browse(Session session, NodeId start, params string[] path)
        {
            NodeId current = start;
            foreach (string browseName in path)
            {
                ReferenceDescription reference = session.Browse(current, out _).FirstOrDefault(candidate => candidate.BrowseName.Name == browseName);
                Assert.True(reference != null, $"no {browseName} below {current}");
                // The reference holds an expanded id, which is resolved with the session's
                // namespace table before the next browse.
                current = ExpandedNodeId.ToNodeId(reference.NodeId, session.NamespaceUris);
            }

            return current;
        }

        internal static DataValue Read(Session session, NodeId node, uint attribute)
        {
            // This reads one attribute of one node, and the single result carries both the value
            // and its status, which the callers check.
            return session.Read(new[] { new ReadValueId { NodeId = node, AttributeId = attribute } })[0];
        }

        /// The started server with an operator whose certificate it trusts; the operators may read every node.
        public sealed class StartedServer : IDisposable
        {
            public StartedServer()
            {
                Operator = StarterServer.UserCertificate("Operator1", "operator&observer");
                Server = StarterServer.Prepare();
                Server.Trust(Operator);
                // The certificate is trusted before Start. The grant is made once for the fixture,
                // so every test in the class shares it.
                Server.Start().Grant("Operator", "r");
            }

            internal StarterServer Server { get; }

            public X509Certificate2 Operator { get; }

            public void Dispose()
            {
                // The server is disposed before the certificate it trusted.
                Server.Dispose();
                Operator.Dispose();
            }
        }
    }
}
