/*
 * Checks that a monitored variable bound to an XML file follows the file. A client subscribes to
 * the software revision node while Version.xml does not exist yet and gets a notification with
 * BadWaitingForInitialData. The test then writes the file and waits until the new value is
 * published to the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using Xunit;
using DataChange = NormeTra.UaClient.DataChange;
using DataMonitoredItem = NormeTra.UaClient.DataMonitoredItem;
using MonitoredItem = NormeTra.UaClient.MonitoredItem;
using Session = NormeTra.UaClient.Session;
using Subscription = NormeTra.UaClient.Subscription;

namespace TorteRen.Framework.Components.Tests
{
    public class MonitoringTests
    {
        [Fact]
        public void AMonitoredXmlVariable_IsSampledByItsMonitoringGroup_AndTheChangeReachesTheSubscribedClient()
        {
            string root = TelbeliaTestServer.NewRoot();
            // Folder creates the SYSTEM folder, but Version.xml itself stays absent until after
            // the subscription exists.
            string versionFile = Path.Combine(TelbeliaTestServer.Folder(root, KnownFolder.SYSTEM), "Version.xml");

            using (TelbeliaTestServer server = SystemInfoTests.Start(root))
            using (Session session = server.Connect())
            {
                server.Grant("Objects\\/Software.*$", "r");
                NodeId revision = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "Software", "KSS", "SoftwareRevision");
                List<DataValue> received = new List<DataValue>();
                Subscription subscription = new Subscription(session) { PublishingInterval = 100, PublishingEnabled = true };
                // Notifications arrive on a client thread while the test thread polls, so the list
                // is locked here and in Received.
                subscription.DataChanged += (sender, e) =>
                {
                    lock (received)
                    {
                        foreach (DataChange change in e.DataChanges)
                        {
                            received.Add(change.Value);
                        }
                    }
                };
                subscription.Create();

                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(revision) { SamplingInterval = 100 } });
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());
                // The missing file yields a notification whose status is BadWaitingForInitialData
                // instead of a value.
                Assert.True(SpinWait.SpinUntil(() => Received(received, value => value.StatusCode == StatusCodes.BadWaitingForInitialData), TimeSpan.FromSeconds(10)));

                File.WriteAllText(versionFile, "<Version Build=\"8.7.4\" />");

                // Equals is called on the literal, so notifications with a null value are simply
                // no match.
                Assert.True(SpinWait.SpinUntil(() => Received(received, value => "8.7.4".Equals(value.Value)), TimeSpan.FromSeconds(10)));
                subscription.Delete();
            }
        }

        private static bool Received(List<DataValue> received, Predicate<DataValue> match)
        {
            lock (received)
            {
                return received.Exists(match);
            }
        }
    }
}
