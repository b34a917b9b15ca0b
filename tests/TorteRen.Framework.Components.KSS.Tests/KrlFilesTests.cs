/*
 * Places a KRL module under the KrcMirrorPath folder and starts a server with a KrlFileSource and
 * a KrlFileProvider rooted there under the browse name "KRC". A client session then reads the
 * module through the OPC UA file methods Open, Read and Close and compares the bytes with the
 * written text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using Xunit;
using ObjectIds = NormeTra.UaBase.ObjectIds;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.KSS.Tests
{
    public class KrlFilesTests
    {
        [Fact]
        public void TheKrlFileProvider_BrowsesTheControllerDrive_AndAClientReadsAModule()
        {
            string root = KssTestServer.NewRoot();
            string program = KssTestServer.Folder(root, KnownFolder.KrcMirrorPath, "R1", "Program");
            File.WriteAllText(Path.Combine(program, "Pick.src"), "DEF Pick()\r\nPTP HOME\r\nEND\r\n");

            using (KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlFileSource) },
                (typeof(KrlFileProvider), KssTestServer.Config(("StartPath", "$(KrcMirrorPath)"), ("BrowseName", "KRC")))))
            {
                server.AllowAnonymous("Objects\\/krc.*$");

                // The nodes are found by lowercase browse names although the folders, the file and
                // the configured BrowseName use capitals, so the provider exposes lowercase names.
                NodeId module = server.Child(ObjectIds.ObjectsFolder, "krc", "r1", "program", "pick.src");
                using (Session session = server.Connect())
                {
                    // Mode 1 is the read bit of the OPC UA file type; the returned handle
                    // identifies this open file for Read and Close.
                    uint handle = Call(session, module, "Open", new Variant((byte)1)).ToUInt32();
                    // The requested 100 bytes exceed the file's length, and the whole module comes
                    // back.
                    byte[] read = (byte[])Call(session, module, "Read", new Variant(handle), new Variant(100)).Value;
                    Call(session, module, "Close", new Variant(handle));
                    Assert.Equal("DEF Pick()\r\nPTP HOME\r\nEND\r\n", Encoding.UTF8.GetString(read));
                    session.Disconnect();
                }
            }
        }

        private static Variant Call(Session session, NodeId file, string method, params Variant[] inputs)
        {
            NodeId methodId = ExpandedNodeId.ToNodeId(session.Browse(file, out _).Single(reference => reference.BrowseName.Name == method).NodeId, session.NamespaceUris);
            StatusCode status = session.Call(file, methodId, inputs.ToList(), out _, out List<Variant> outputs);
            Assert.True(StatusCode.IsGood(status), method + ": " + status);
            // Gives the first output argument, or the default when the method returns none, as
            // Close does.
            return outputs.FirstOrDefault();
        }
    }
}
