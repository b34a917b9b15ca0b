/*
 * Checks that a model node manager imports the NodeSet2 file named in its options at startup. A
 * small node set with one object type and one object organized below the Objects folder is written
 * to the root, then the server is started with it and browsed from inside.
 */
using System.IO;
using System.Linq;
using NormeTra.UaBase;
using Xunit;

namespace TorteRen.Framework.Components.Tests
{
    public class ModelNodeManagerTests
    {
        private const string ModelUri = "urn:test:ComponentsTest:Model";

        /// <summary>
        /// ns=1 is the node set's own namespace table entry, ModelUri, while i=58 is BaseObjectType
        /// and i=85 is the Objects folder of the OPC UA base namespace.
        /// </summary>
        private const string NodeSet = @"<?xml version=""1.0"" encoding=""utf-8""?>
<UANodeSet xmlns=""http://opcfoundation.org/UA/2011/03/UANodeSet.xsd"">
  <NamespaceUris><Uri>" + ModelUri + @"</Uri></NamespaceUris>
  <UAObjectType NodeId=""ns=1;i=1001"" BrowseName=""1:CellType"">
    <DisplayName>CellType</DisplayName>
    <References><Reference ReferenceType=""HasSubtype"" IsForward=""false"">i=58</Reference></References>
  </UAObjectType>
  <UAObject NodeId=""ns=1;i=5001"" BrowseName=""1:Cell"">
    <DisplayName>Cell</DisplayName>
    <References>
      <Reference ReferenceType=""HasTypeDefinition"">ns=1;i=1001</Reference>
      <Reference ReferenceType=""Organizes"" IsForward=""false"">i=85</Reference>
    </References>
  </UAObject>
</UANodeSet>";

        [Fact]
        public void Startup_ImportsTheNodeSetFileNamedInItsOptions()
        {
            string root = TelbeliaTestServer.NewRoot();
            string nodeSetFile = Path.Combine(root, "Cell.NodeSet2.xml");
            File.WriteAllText(nodeSetFile, NodeSet);

            using (TelbeliaTestServer server = TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(ModelNodeManager), TelbeliaTestServer.Config(ModelUri, ("NodeSetFileName", nodeSetFile), ("Embedded", "false")))))
            {
                // The import maps ns=1 onto the index the server gives ModelUri, which need not be
                // 1.
                ushort namespaceIndex = (ushort)server.Server.NamespaceUris.IndexOf(ModelUri);
                var references = server.Server.InternalClient.Browse(null, null, new BrowseDescription
                {
                    NodeId = ObjectIds.ObjectsFolder,
                    BrowseDirection = BrowseDirection.Forward,
                    ReferenceTypeId = ReferenceTypeIds.Organizes,
                    IncludeSubtypes = true,
                    NodeClassMask = (uint)NodeClass.Object,
                    ResultMask = (uint)BrowseResultMask.All
                });

                // Exactly one object named Cell must be organized by Objects, and its browse name
                // must carry the mapped index.
                var cell = Assert.Single(references, reference => reference.BrowseName.Name == "Cell");
                Assert.Equal(namespaceIndex, cell.BrowseName.NamespaceIndex);
                // The type definition is remapped too: ns=1;i=1001 becomes i=1001 in the server's
                // index for ModelUri.
                Assert.Equal(new NodeId(1001u, namespaceIndex), ExpandedNodeId.ToNodeId(cell.TypeDefinition, server.Server.NamespaceUris));
            }
        }
    }
}
