/*
 * Checks the object provider over the host's software folder end to end. A client browses the two
 * objects the host source provides, checks their type definitions from the management model, and
 * reads constant, XML-backed and computed values. It then sees a change of the source's CpuUsage
 * on the next read. Start is shared with MonitoringTests.
 */
using System;
using System.IO;
using System.Linq;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.DataSource;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    public class SystemInfoTests
    {
        private const string ManagementUri = "http://landalia.com/UA/Management/";

        [Fact]
        public void TheObjectProvider_BuildsSoftwareAndOperatingSystemObjects_WhoseXmlAndInMemoryValuesAClientReads()
        {
            string root = TelbeliaTestServer.NewRoot();
            // Written before the server starts, so the first read of SoftwareRevision already
            // finds Build 8.7.3.
            File.WriteAllText(Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.SYSTEM), "Version.xml"), "<Version Build=\"8.7.3\" />");

            using (TelbeliaTestServer server = Start(root))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/Software.*$", "r");
                NodeId kss = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "Software", "KSS");
                NodeId linux = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "Software", "Linux");

                Assert.Equal(ExpandedNodeId.ToNodeId(Landalia.UaLandaliaManagement.ObjectTypeIds.LandaliaSoftwareType, session.NamespaceUris), TypeDefinition(session, kss));
                Assert.Equal(ExpandedNodeId.ToNodeId(Landalia.UaLandaliaManagement.ObjectTypeIds.OperatingSystemType, session.NamespaceUris), TypeDefinition(session, linux));
                Assert.Equal("8.7.3", Value(session, kss, "SoftwareRevision"));
                Assert.Equal("Landalia", ((LocalizedText)Value(session, kss, "Manufacturer")).Text);
                // InstallationDate and TotalCpuUsage are reached through ParameterSet, and the
                // other values sit directly below their object.
                Assert.Equal(new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), Value(session, kss, "ParameterSet", "InstallationDate"));
                // This is 8UL << 30, the same ulong that the source binds.
                Assert.Equal(8UL << 30, Value(session, linux, "Memory"));

                Assert.Equal(12.5, Value(session, linux, "ParameterSet", "TotalCpuUsage"));
                // The source is the container's single HostSystemInfoSource, the one behind the
                // node, and the new value shows at the next Read without any change notification.
                server.Container.GetAllInstances<IDataSource>().OfType<HostSystemInfoSource>().Single().CpuUsage = 40.0;
                Assert.Equal(40.0, Value(session, linux, "ParameterSet", "TotalCpuUsage"));
            }
        }

        /// The management node manager with the object provider over the host's software folder.
        internal static TelbeliaTestServer Start(string root)
        {
            return TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(InMemoryObjectStructureProvider), TelbeliaTestServer.Config(ManagementUri, ("StartPath", "system:///Software"), ("BrowseName", "Software")))));
        }

        /// <summary>
        /// Browses the Software folder and takes the type definition carried by the reference to
        /// node; Single fails unless exactly one child is that node.
        /// </summary>
        private static NodeId TypeDefinition(Session session, NodeId node)
        {
            NodeId parent = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "Software");
            return ExpandedNodeId.ToNodeId(session.Browse(parent, out _).Single(reference => ExpandedNodeId.ToNodeId(reference.NodeId, session.NamespaceUris) == node).TypeDefinition, session.NamespaceUris);
        }

        /// <summary>
        /// Follows the path from node and fails the test, naming the path, if a step is missing or
        /// the read status is not good; otherwise it gives the raw value.
        /// </summary>
        private static object Value(Session session, NodeId node, params string[] path)
        {
            NodeId variable = TelbeliaTestServer.Child(session, node, path);
            Assert.NotNull(variable);
            DataValue value = TelbeliaTestServer.Read(session, variable);
            Assert.True(StatusCode.IsGood(value.StatusCode), string.Join("/", path) + ": " + value.StatusCode);
            return value.Value;
        }
    }
}
