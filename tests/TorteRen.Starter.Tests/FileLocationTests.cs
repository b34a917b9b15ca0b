/*
 * Drives a prepared and started server over a client session to check its access configuration
 * file locations. One test adds a local folder as a location and waits for the cached copy of its
 * XML file. The other checks that the JSON file of saved locations under the server directory
 * follows a delete and an add made after the server is stopped with the reconfiguration reason.
 * Each test trusts a user certificate, starts the server, grants the Operator role and only then
 * connects. Every wait is bounded by SpinWait, because the cache and the saved file change only
 * after the method calls return.
 */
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
            // FullName gives the absolute path, which is later turned into the file URI the
            // location is added with.
            string folder = Directory.CreateDirectory(Path.Combine(server.Directory, "Share1")).FullName;
            File.WriteAllText(Path.Combine(folder, "Operator.xml"), "<opcUaAccess />");
            // A non-XML file beside the XML one lets the exact equality check below show that only
            // the .xml file is cached.
            File.WriteAllText(Path.Combine(folder, "Notes.txt"), "no access configuration");
            server.Trust(user);
            server.Start().Grant("Operator", "rwe");
            using Session session = server.Connect(user);
            NodeId configuration = ServerTests.Browse(session, ObjectIds.Server, "Configuration");
            NodeId locations = ServerTests.Browse(session, configuration, "AccessConfigFileLocations");

            // The arguments are the location name, the folder as an absolute file URI and two
            // empty strings.
            ControllerTests.Call(session, locations, "AddFileLocationByPath", new Variant("Share1"), new Variant(new Uri(folder).AbsoluteUri), new Variant(string.Empty), new Variant(string.Empty));

            NodeId cache = ServerTests.Browse(session, configuration, "ConfigurationCache", "AccessConfigurations");
            // The cached Share1 folder appears only after a poll, so the test waits up to 30
            // seconds for it to hold any object before checking what it holds.
            Assert.True(SpinWait.SpinUntil(() => Names(session, cache, "Share1").Length > 0, TimeSpan.FromSeconds(30)));
            // This is an exact match, so Notes.txt must be absent and Operator.xml must appear
            // exactly once.
            Assert.Equal(new[] { "Operator.xml" }, Names(session, cache, "Share1"));
            NodeId file = ServerTests.Browse(session, cache, "Share1", "Operator.xml");
            // the poll writes the content just after it adds the file: its Size tells when the file can be opened.
            NodeId size = ServerTests.Browse(session, file, "Size");
            Assert.True(SpinWait.SpinUntil(() => Convert.ToInt64(ServerTests.Read(session, size, Attributes.Value).Value) == new FileInfo(Path.Combine(folder, "Operator.xml")).Length, TimeSpan.FromSeconds(5)));
            // The first output argument of Open is the handle that Read takes.
            uint handle = ControllerTests.Call(session, file, "Open", new Variant((byte)1))[0].ToUInt32();
            // One read of up to 1000 bytes covers this short file, so the returned bytes must
            // equal the source file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "Operator.xml")), (byte[])ControllerTests.Call(session, file, "Read", new Variant(handle), new Variant(1000))[0].Value);
            session.Disconnect();
        }

        [Fact]
        public void ALocationChangedAfterTheServersReconfiguration_IsSavedToTheLocationsFile()
        {
            using X509Certificate2 user = StarterServer.UserCertificate("Operator1", "operator");
            using StarterServer server = StarterServer.Prepare();
            // The same file URI is used for both additions, so only the location names tell the
            // saved entries apart.
            string folder = new Uri(Directory.CreateDirectory(Path.Combine(server.Directory, "Share")).FullName).AbsoluteUri;
            string saved = Path.Combine(server.Directory, "Data", "Data", "LandaliaApps", "AccessConfigFileLocations.json");
            server.Trust(user);
            server.Start().Grant("Operator", "rwe");
            using (Session session = server.Connect(user))
            {
                ControllerTests.Call(session, ServerTests.Browse(session, ObjectIds.Server, "Configuration", "AccessConfigFileLocations"), "AddFileLocationByPath", new Variant("Share1"), new Variant(folder), new Variant(string.Empty), new Variant(string.Empty));
                session.Disconnect();
            }
            // Waiting for the first save here means the later absence of Share1 comes from the
            // deletion and not from a save that never happened.
            Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(saved).Contains("Share1"), TimeSpan.FromSeconds(30)));

            // key r: the server stops with the reconfiguration reason and starts the same providers again.
            server.Server.Stop(3, new LocalizedText("I/O Drivers Reconfiguration"), true);
            // A new session is needed because the earlier one was disconnected before the stop.
            using (Session session = server.Connect(user))
            {
                NodeId locations = ServerTests.Browse(session, ObjectIds.Server, "Configuration", "AccessConfigFileLocations");
                ControllerTests.Call(session, locations, "DeleteFileLocation", new Variant("Share1"));
                ControllerTests.Call(session, locations, "AddFileLocationByPath", new Variant("Share2"), new Variant(folder), new Variant(string.Empty), new Variant(string.Empty));
                session.Disconnect();
            }

            // The file is read again on every spin, so the wait passes only once it shows both the
            // delete and the add.
            Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(saved).Contains("Share2") && !File.ReadAllText(saved).Contains("Share1"), TimeSpan.FromSeconds(30)));
        }

        /// The browse names of the objects in the cached folder of a location (none while it is not there).
        private static string[] Names(Session session, NodeId cache, string location)
        {
            // The location's folder is matched by browse name. It is null until a poll has added
            // it.
            ReferenceDescription folder = session.Browse(cache, out _).FirstOrDefault(reference => reference.BrowseName.Name == location);
            return folder == null
                ? Array.Empty<string>()
                : session.Browse(ExpandedNodeId.ToNodeId(folder.NodeId, session.NamespaceUris), out _).Where(reference => reference.NodeClass == NodeClass.Object).Select(reference => reference.BrowseName.Name).ToArray();
        }
    }
}
