/*
 * Starts an in-process OPC UA server whose root-node-manager callback creates and starts an
 * OpcUaNodeManager, then inspects the address space through the server's internal client. With
 * Machinery requested, it reads a Machinery node's browse name and translates a HasSubtype path
 * from BaseObjectType down to the Robotics MotionDeviceSystemType. Without Machinery, that URI
 * must be missing from the namespace table while the Robotics type still appears under a DI type.
 * Each server gets its own temporary certificate folder and loopback port, and disposing it stops
 * the server and deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Landalia.OpcUaModel;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using Xunit;
using RoboticsObjectTypeIds = OpcFoundation.UaRobotics.ObjectTypeIds;

namespace Landalia.OpcUaModel.Tests
{
    public class OpcUaNodeManagerTests
    {
        /// <summary>
        /// The URIs are turned into indexes through each started server's NamespaceTable instead of
        /// hard-coding indexes.
        /// </summary>
        private const string Di = "http://opcfoundation.org/UA/DI/";
        private const string Machinery = "http://opcfoundation.org/UA/Machinery/";
        private const string Robotics = "http://opcfoundation.org/UA/Robotics/";

        [Fact]
        public void Startup_ImportsTheCompanionModels_AndTheMotionDeviceSystemTypeIsFound()
        {
            using (InProcessServer server = InProcessServer.Start(addMachinery: true))
            {
                NamespaceTable namespaceUris = server.NamespaceUris;
                // Only the BrowseName attribute of one numeric node in the Machinery namespace is
                // read, and [0] is the single result for the single ReadValueId sent.
                DataValue machineIdentificationType = server.InternalClient.Read(null, TimestampsToReturn.Neither, new[]
                {
                    new ReadValueId { NodeId = new NodeId(1012u, (ushort)namespaceUris.IndexOf(Machinery)), AttributeId = Attributes.BrowseName }
                })[0];
                Assert.Equal("MachineIdentificationType", ((QualifiedName)machineIdentificationType.Value).Name);

                // BaseObjectType -> DI TopologyElementType -> DI ComponentType -> Robotics MotionDeviceSystemType.
                RelativePath path = new RelativePath();
                // Each element follows one forward HasSubtype reference, with subtypes of
                // HasSubtype excluded, to the child with that name, so the path resolves only if
                // all three levels exist in this order.
                foreach (QualifiedName name in new[]
                {
                    new QualifiedName("TopologyElementType", (ushort)namespaceUris.IndexOf(Di)),
                    new QualifiedName("ComponentType", (ushort)namespaceUris.IndexOf(Di)),
                    new QualifiedName("MotionDeviceSystemType", (ushort)namespaceUris.IndexOf(Robotics))
                })
                {
                    path.Elements.Add(new RelativePathElement { ReferenceTypeId = ReferenceTypeIds.HasSubtype, IncludeSubtypes = false, TargetName = name });
                }

                BrowsePathResult result = new BrowsePathResult();
                StatusCode status = server.InternalClient.Translate(null, ObjectTypeIds.BaseObjectType, path, 0, result);

                // The chain is proven by a good status plus exactly one target whose id, mapped
                // back through the namespace table, equals the Robotics model's
                // MotionDeviceSystemType id.
                Assert.True(StatusCode.IsGood(status), status.ToString());
                Assert.Single(result.Targets);
                Assert.Equal(RoboticsObjectTypeIds.MotionDeviceSystemType.ToNodeId(namespaceUris), ExpandedNodeId.ToNodeId(result.Targets[0].TargetId, namespaceUris));
            }
        }

        [Fact]
        public void Startup_WithoutMachinery_LeavesMachineryOut_AndStillImportsRobotics()
        {
            using (InProcessServer server = InProcessServer.Start(addMachinery: false))
            {
                NamespaceTable namespaceUris = server.NamespaceUris;
                Assert.DoesNotContain(Machinery, namespaceUris.ToArray());

                // Lists the forward HasSubtype children of a DI node that are ObjectTypes; finding
                // MotionDeviceSystemType from the Robotics namespace among them shows Robotics
                // loaded without Machinery.
                var references = server.InternalClient.Browse(null, null, new BrowseDescription
                {
                    NodeId = ExpandedNodeId.ToNodeId(new ExpandedNodeId(15063u, Di), namespaceUris),
                    BrowseDirection = BrowseDirection.Forward,
                    ReferenceTypeId = ReferenceTypeIds.HasSubtype,
                    IncludeSubtypes = false,
                    NodeClassMask = (uint)NodeClass.ObjectType
                });

                Assert.Contains(references, reference => reference.BrowseName.Name == "MotionDeviceSystemType" && reference.BrowseName.NamespaceIndex == namespaceUris.IndexOf(Robotics));
            }
        }

        /// A ServerManager that, like the product's server manager, creates the OpcUaNodeManager when the root node manager has started.
        private sealed class InProcessServer : ServerManager, IDisposable
        {
            private readonly bool addMachinery;
            private readonly string storeFolder = Path.Combine(Path.GetTempPath(), "OpcUaModelTest-" + Guid.NewGuid().ToString("N"));

            private InProcessServer(bool addMachinery)
            {
                this.addMachinery = addMachinery;
            }

            public static InProcessServer Start(bool addMachinery)
            {
                InProcessServer server = new InProcessServer(addMachinery);
                ApplicationInstanceBase application = new ApplicationInstanceBase();
                // Trusted and issuer stores live under the server's own folder, with one loopback
                // opc.tcp address on a free port and only the None security profile enabled.
                application.SetApplicationSettings(new ConfigurationInMemory
                {
                    TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.storeFolder, "trusted") },
                    IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.storeFolder, "issuers") },
                    ApplicationName = "OpcUaModelTest",
                    ApplicationType = ApplicationType.Server,
                    ApplicationUri = "urn:localhost:OpcUaModelTest",
                    BaseAddresses = new ListOfBaseAddresses { "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort() },
                    SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
                });

                application.Start(server, null, null);
                return server;
            }

            protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
            {
                base.OnRootNodeManagerStarted(rootNodeManager);
                // The base handling runs first; the node manager then receives the permit-all
                // access manager and the addMachinery flag, which the constructor set before
                // Start.
                new OpcUaNodeManager(this, new AllowAll(), addMachinery).Startup();
            }

            void IDisposable.Dispose()
            {
                Stop();
                // The server is stopped before its folder goes; the recursive delete removes both
                // certificate stores, and the existence check skips the case where nothing was
                // written.
                if (Directory.Exists(storeFolder))
                {
                    Directory.Delete(storeFolder, true);
                }
            }

            private static int GetFreePort()
            {
                // Port 0 lets the OS choose a free loopback port; the probe is stopped at once so
                // the server can bind it.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }
        }

        /// <summary>
        /// Every access check answers true, so the tests can browse, read and translate without
        /// user rights.
        /// </summary>
        private sealed class AllowAll : IUserAccessManager
        {
            public bool HasAccess(RequestContext context, BrowseHandle browseHandle) => true;
            public bool HasAccess(RequestContext context, MethodHandle methodHandle) => true;
            public bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks) => true;
        }
    }
}
