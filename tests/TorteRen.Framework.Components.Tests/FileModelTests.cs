using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaClient;
using TorteRen.Framework.Components.UserRightsManagement;
using Landalia.AccessConfigXml;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    public class FileModelTests
    {
        private const string ManagementUri = "http://landalia.com/UA/Management/";

        [Fact]
        public void AClient_OpensReadsWritesAndClosesAFileOfTheFileProvider()
        {
            string root = TelbeliaTestServer.NewRoot();
            string folder = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;
            File.WriteAllText(Path.Combine(folder, "Note.txt"), "hello");

            using (TelbeliaTestServer server = TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(SystemFileProvider), TelbeliaTestServer.Config(ManagementUri, ("StartPath", folder), ("BrowseName", "Files"))))))
            {
                UserRightsFile rights = new UserRightsFile(new UserRightsConfiguration());
                rights.BrowsePathPermissions.Add("Objects\\/files.*$", new[] { new Permission { GrantedPermission = "rwe", Group = "Anonymous" } });
                ((TelbeliaUserRightsConfigurationManager)server.Container.GetInstance<IUserRightsConfigurationManager>()).UserRightsList["files.xml"] = rights;

                ApplicationInstanceBase clientApplication = new ApplicationInstanceBase();
                clientApplication.SetApplicationSettings(new ConfigurationInMemory
                {
                    TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "client", "trusted") },
                    IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "client", "issuers") },
                    ApplicationName = "ComponentsTestClient",
                    ApplicationType = ApplicationType.Client,
                    ApplicationUri = "urn:localhost:ComponentsTestClient"
                });
                clientApplication.Start();

                using (Session session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true })
                {
                    session.Connect(server.Url, SecuritySelection.None);
                    ushort ns = (ushort)session.NamespaceUris.IndexOf(ManagementUri);
                    NodeId file = Child(session, ObjectIds.ObjectsFolder, new QualifiedName("files", ns), new QualifiedName("note.txt", ns));

                    uint handle = Call(session, file, "Open", new Variant((byte)1)).ToUInt32();
                    byte[] read = (byte[])Call(session, file, "Read", new Variant(handle), new Variant(100)).Value;
                    Call(session, file, "Close", new Variant(handle));
                    Assert.Equal("hello", Encoding.UTF8.GetString(read));

                    handle = Call(session, file, "Open", new Variant((byte)(2 | 4))).ToUInt32();
                    Call(session, file, "Write", new Variant(handle), new Variant(Encoding.UTF8.GetBytes("written")));
                    Call(session, file, "Close", new Variant(handle));
                    Assert.Equal("written", File.ReadAllText(Path.Combine(folder, "Note.txt")));

                    session.Disconnect();
                }
            }
        }

        private static NodeId Child(Session session, NodeId start, params QualifiedName[] path)
        {
            NodeId current = start;
            foreach (QualifiedName name in path)
            {
                List<ReferenceDescription> references = session.Browse(current, out _);
                current = ExpandedNodeId.ToNodeId(references.Single(reference => reference.BrowseName == name).NodeId, session.NamespaceUris);
            }

            return current;
        }

        private static Variant Call(Session session, NodeId file, string method, params Variant[] inputs)
        {
            NodeId methodId = Child(session, file, new QualifiedName(method));
            StatusCode status = session.Call(file, methodId, inputs.ToList(), out _, out List<Variant> outputs);
            Assert.True(StatusCode.IsGood(status), method + ": " + status);
            return outputs.FirstOrDefault();
        }
    }
}
