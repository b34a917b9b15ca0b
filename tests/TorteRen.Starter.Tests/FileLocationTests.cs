using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using NormeTra.UaBase;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Starter.Tests
{
    /// The configuration file locations of the started server: a local folder added as a location is polled and its
    /// configuration files are kept as files under the configuration cache.
    public sealed class FileLocationTests
    {
        [Fact]
        public void AFolderAddedAsAccessConfigFileLocation_HasItsXmlFilesCached_WhichReadAsTheFile()
        {
            using X509Certificate2 user = StarterServer.UserCertificate("Operator1", "operator");
            using StarterServer server = StarterServer.Prepare();
            string folder = Directory.CreateDirectory(Path.Combine(server.Directory, "Share1")).FullName;
            File.WriteAllText(Path.Combine(folder, "Operator.xml"), "<opcUaAccess />");
            File.WriteAllText(Path.Combine(folder, "Notes.txt"), "no access configuration");
            server.Trust(user);
            server.Start().Grant("Operator", "rwe");
            using Session session = server.Connect(user);
            NodeId configuration = ServerTests.Browse(session, ObjectIds.Server, "Configuration");
            NodeId locations = ServerTests.Browse(session, configuration, "AccessConfigFileLocations");

            ControllerTests.Call(session, locations, "AddFileLocationByPath", new Variant("Share1"), new Variant(new Uri(folder).AbsoluteUri), new Variant(string.Empty), new Variant(string.Empty));

            NodeId cache = ServerTests.Browse(session, configuration, "ConfigurationCache", "AccessConfigurations");
            Assert.True(SpinWait.SpinUntil(() => Names(session, cache, "Share1").Length > 0, TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "Operator.xml" }, Names(session, cache, "Share1"));
            NodeId file = ServerTests.Browse(session, cache, "Share1", "Operator.xml");
            uint handle = ControllerTests.Call(session, file, "Open", new Variant((byte)1))[0].ToUInt32();
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "Operator.xml")), (byte[])ControllerTests.Call(session, file, "Read", new Variant(handle), new Variant(1000))[0].Value);
            session.Disconnect();
        }

        /// The browse names of the objects in the cached folder of a location (none while it is not there).
        private static string[] Names(Session session, NodeId cache, string location)
        {
            ReferenceDescription folder = session.Browse(cache, out _).FirstOrDefault(reference => reference.BrowseName.Name == location);
            return folder == null
                ? Array.Empty<string>()
                : session.Browse(ExpandedNodeId.ToNodeId(folder.NodeId, session.NamespaceUris), out _).Where(reference => reference.NodeClass == NodeClass.Object).Select(reference => reference.BrowseName.Name).ToArray();
        }
    }
}
