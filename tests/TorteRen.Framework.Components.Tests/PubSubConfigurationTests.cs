/*
 * Drives the publish-subscribe setup of a test server over an OPC UA session. A connection and
 * published data sets are added and removed by method calls. The saved JSON is then copied into a
 * new root, and a second server start must show the same connection and the surviving data set.
 * Before calling through these nodes, each test grants a rule on the PublishSubscribe path and has
 * the access manager rebuild their permissions. The second test adds a historical events data set
 * directly on the folder model through a request context, then removes it with the same method
 * clients call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations;
using TorteRen.Framework.Implementation;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    public class PubSubConfigurationTests
    {
        /// <summary>
        /// Passed through Config both to the management node manager and to the pub-sub
        /// configuration provider attached to it in Start.
        /// </summary>
        private const string ManagementUri = "http://landalia.com/UA/Management/";

        [Fact]
        public void DataSetsAddedAndRemovedThroughTheMethods_AreSavedToPublisherConfiguration_AndReloadedAtTheNextStart()
        {
            // Carries the settled configuration text out of the first using block so it can be
            // written into the second root.
            string saved;
            // The first server works under its own new root; the second run gets another, so it
            // sees only the copied file.
            string root = TelbeliaTestServer.NewRoot();
            using (TelbeliaTestServer server = Start(root))
            using (Session session = server.Connect())
            {
                // Granted before the loop below, since that rebuild derives each node's access
                // info from the rules added here.
                server.Grant("Objects\\/Server\\/PublishSubscribe.*$", "rwe");
                // The server stand-in checks the access info on these core nodes itself; the access manager rebuilds it
                // from the rules, as it does for the project's own nodes on access.
                foreach (NodeId node in new[] { ObjectIds.PublishSubscribe, TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "AddConnection"), ObjectIds.PublishSubscribe_PublishedDataSets })
                {
                    // The three nodes are the object, its AddConnection method and the published
                    // data sets folder, which are the nodes the calls below go through.
                    server.Server.UserAccessManager.UpdatePermissions(server.Server.FindNode<Node>(node), true);
                }

                // Adds an enabled connection named Broker; the second run finds it by that browse
                // name and reads its address URL back.
                TelbeliaTestServer.Call(session, ObjectIds.PublishSubscribe, "AddConnection", new Variant(new ExtensionObject(new PubSubConnectionDataType
                {
                    Name = "Broker",
                    Enabled = true,
                    PublisherId = new Variant("Robot1"),
                    TransportProfileUri = LandaliaPublishSubscribeModel.TpMqttUajson,
                    Address = new ExtensionObject(new NetworkAddressUrlDataType { Url = "mqtt://localhost:1883" })
                })));
                // Two data sets are added so one can be removed, and the saved file can be checked
                // to hold only the survivor.
                NodeId axes = AddPublishedDataItems(session, "Axes");
                NodeId temporary = AddPublishedDataItems(session, "Temporary");
                // The method's first output must be the data set node itself, the same one reached
                // by browsing PublishedDataSets/Axes.
                Assert.Equal(axes, TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "Axes"));

                // The single input is the node id that AddPublishedDataItems returned.
                TelbeliaTestServer.Call(session, ObjectIds.PublishSubscribe_PublishedDataSets, "RemovePublishedDataSet", new Variant(temporary));
                Assert.Null(TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "Temporary"));

                // The configuration is saved once the changes have settled (10 s after the last one).
                string file = Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.DiagnosticLogVendorFiles, "Common", "OpcUa"), "PublisherConfiguration.json");
                // The file exists as soon as its writing begins: it counts as saved once it is whole JSON.
                saved = null;
                // Whole gives null until the file both reads and parses, so the spin ends only on
                // a complete file; 20 s leaves room for the 10 s settling delay.
                Assert.True(SpinWait.SpinUntil(() => (saved = Whole(file)) != null, TimeSpan.FromSeconds(20)), "PublisherConfiguration.json was not saved");
            }

            // The copy is written before Start, so the second server has the saved configuration
            // from its first moment.
            string nextRoot = TelbeliaTestServer.NewRoot();
            File.WriteAllText(Path.Combine(TelbeliaTestServer.Folder(nextRoot, KnownFolder.DiagnosticLogVendorFiles, "Common", "OpcUa"), "PublisherConfiguration.json"), saved);
            using (TelbeliaTestServer server = Start(nextRoot))
            using (Session session = server.Connect())
            {
                // The second run makes no method calls; it only browses and reads the nodes below
                // PublishSubscribe.
                server.Grant("Objects\\/Server\\/PublishSubscribe.*$", "r");
                Assert.Equal("mqtt://localhost:1883", TelbeliaTestServer.Read(session, TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "Broker", "Address", "Url")).Value);
                // Axes must come back with exactly one published variable, the server's current
                // time that AddPublishedDataItems set.
                ExtensionObject[] publishedData = (ExtensionObject[])TelbeliaTestServer.Read(session, TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "Axes", "PublishedData")).Value;
                Assert.Equal(VariableIds.Server_ServerStatus_CurrentTime, ((PublishedVariableDataType)Assert.Single(publishedData).Body).PublishedVariable);
                // Temporary was removed before the save, so its absence shows that the removal
                // reached the file.
                Assert.Null(TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "Temporary"));
            }
        }

        [Fact]
        public void AHistoricalEventsDataSet_IsRemovedByRemovePublishedDataSet()
        {
            using (TelbeliaTestServer server = Start(TelbeliaTestServer.NewRoot()))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/Server\\/PublishSubscribe.*$", "rwe");
                // Only the folder's permissions are rebuilt, because this test calls no
                // AddConnection.
                server.Server.UserAccessManager.UpdatePermissions(server.Server.FindNode<Node>(ObjectIds.PublishSubscribe_PublishedDataSets), true);
                // Historical events data sets come from the configuration, which adds them with the data type in the context.
                LandaliaDataSetFolderModel folder = (LandaliaDataSetFolderModel)server.Server.FindNode<ObjectNode>(ObjectIds.PublishSubscribe_PublishedDataSets).UserData;
                // The context's UserData carries the historical events data type for
                // AddPublishedEvents; no session is passed.
                RequestContext context = new RequestContext(server.Server, null, server.Server.DefaultRequestContext.RequestType) { UserData = new Landalia.UaLandaliaManagement.PublishedHistoricalEventsDataType() };
                // Empty field lists and an empty filter are enough to create the set; only the out
                // node id is kept, as the removal's input.
                Assert.True(StatusCode.IsGood(folder.AddPublishedEvents(context, folder, "History", ObjectIds.Server, new string[0], new ushort[0], new SimpleAttributeOperand[0], new ContentFilter(), out _, out NodeId history)));

                TelbeliaTestServer.Call(session, ObjectIds.PublishSubscribe_PublishedDataSets, "RemovePublishedDataSet", new Variant(history));
                Assert.Null(TelbeliaTestServer.Child(session, ObjectIds.PublishSubscribe, "PublishedDataSets", "History"));
            }
        }

        /// <summary>
        /// An IOException, which includes a missing file, or a JSON error yields null, which the
        /// caller's spin treats as not saved yet; any other exception propagates.
        /// </summary>
        private static string Whole(string file)
        {
            try
            {
                string text = File.ReadAllText(file);
                // The parsed token is discarded: parsing only proves that the text is whole.
                Newtonsoft.Json.Linq.JToken.Parse(text);
                return text;
            }
            catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        private static TelbeliaTestServer Start(string root)
        {
            // Each start registers the management node manager with the pub-sub configuration
            // provider under it, both given the same URI, plus a recording error listener.
            return TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(PubSubConfigProvider), TelbeliaTestServer.Config(ManagementUri))));
        }

        private static NodeId AddPublishedDataItems(Session session, string name)
        {
            // Publishes the Value attribute of the server's current time.
            PublishedVariableDataType time = new PublishedVariableDataType { PublishedVariable = VariableIds.Server_ServerStatus_CurrentTime, AttributeId = Attributes.Value };
            // The field names, the ushort array and the variable array each hold one entry, kept
            // in step; the name becomes the data set's browse name.
            List<Variant> outputs = TelbeliaTestServer.Call(session, ObjectIds.PublishSubscribe_PublishedDataSets, "AddPublishedDataItems",
                new Variant(name), new Variant(new[] { "Time" }), new Variant(new ushort[] { 0 }), new Variant(new[] { new ExtensionObject(time) }));
            // Output 0 is the new data set's node id.
            return (NodeId)outputs[0].Value;
        }
    }
}
