/*
 * Tests KRL variables end to end. The constructor writes a $CONFIG.DAT declaring CELL_COUNT=3 and
 * SPEED=0.5 into R1/System of the KRL variable mirror. It then starts a server with the KRL
 * variable source and an in-memory structure provider rooted at krlVar:/R1, named KrlVariables,
 * with a depth of 5 and writable. One test reads CELL_COUNT, writes 7 through OPC UA and checks
 * the value with the controller's own variable service. The other test subscribes to SPEED,
 * changes it on the controller to 1.25 and waits for that value to arrive as a data change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;
using PrimaryInterOp.Cross3Krc;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.KSS.KrlVariables;
using Xunit;
using Session = NormeTra.UaClient.Session;
using Subscription = NormeTra.UaClient.Subscription;
using DataMonitoredItem = NormeTra.UaClient.DataMonitoredItem;
using MonitoredItem = NormeTra.UaClient.MonitoredItem;

namespace TorteRen.Framework.Components.Windows.KSS.Tests
{
    /// The KRL variables of the controller's data lists, published by the variables provider over 007's KRL
    /// variable source, read and written on the controller through 009's Cross reader and writer.
    public sealed class KrlVariableTests : IDisposable
    {
        private readonly WindowsKssTestServer server;

        public KrlVariableTests()
        {
            string root = WindowsKssTestServer.NewRoot();
            File.WriteAllText(Path.Combine(WindowsKssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR, "R1", "System"), "$CONFIG.DAT"),
                "&ACCESS RV\r\nDEFDAT $CONFIG\r\nDECL INT CELL_COUNT=3\r\nDECL REAL SPEED=0.5\r\nENDDAT\r\n");
            server = WindowsKssTestServer.Start(root, new[] { typeof(KrlVariableSource) },
                (typeof(InMemoryVariablesStructureProvider), WindowsKssTestServer.Config(WindowsKssTestServer.ManagementUri,
                    ("StartPath", "krlVar:/R1"), ("BrowseName", "KrlVariables"), ("MaxDepth", "5"), ("Writable", "true"))));
        }

        [Fact]
        public void AKrlVariable_IsReadFromTheController_AndAWrittenValueReachesIt()
        {
            // The browse path follows the data list: the System folder, then the module $CONFIG,
            // then the variable.
            NodeId cellCount = server.Child(ObjectIds.ObjectsFolder, "KrlVariables", "System", "$CONFIG", "CELL_COUNT");
            using (Session session = server.Connect())
            {
                // Assert.Equal compares the boxed value, so the declared INT must arrive as an
                // Int32 3, not as another numeric type or as text.
                Assert.Equal(3, session.Read(new[] { new ReadValueId { NodeId = cellCount, AttributeId = Attributes.Value } })[0].WrappedValue.Value);

                List<StatusCode> written = session.Write(new[] { new WriteValue { NodeId = cellCount, AttributeId = Attributes.Value, Value = new DataValue(new Variant(7)) } });

                Assert.True(StatusCode.IsGood(written[0]), written[0].ToString());
                // ShowVar gives the controller's text form of the value, so the written 7 is
                // compared as "7".
                Assert.Equal("7", Controller().ShowVar("CELL_COUNT"));
                session.Disconnect();
            }
        }

        [Fact]
        public void ASubscribedKrlVariable_ReportsAChangeMadeOnTheController()
        {
            NodeId speed = server.Child(ObjectIds.ObjectsFolder, "KrlVariables", "System", "$CONFIG", "SPEED");
            using (Session session = server.Connect())
            {
                Subscription subscription = new Subscription(session) { PublishingInterval = 100, PublishingEnabled = true };
                List<object> received = new List<object>();
                ManualResetEventSlim changed = new ManualResetEventSlim(false);
                subscription.DataChanged += (sender, e) =>
                {
                    lock (received)
                    {
                        received.AddRange(e.DataChanges.Select(change => change.Value.WrappedValue.Value));
                        // The value type is not fixed here, so each value is converted to double;
                        // the first notification with 0.5 stays in received but does not set the
                        // event.
                        if (received.Any(value => Equals(Convert.ToDouble(value), 1.25)))
                        {
                            changed.Set();
                        }
                    }
                };
                subscription.Create();
                // Sampling every 50 ms, half the 100 ms publishing interval, so a change on the
                // controller is picked up before the next publish.
                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(speed) { SamplingInterval = 50 } });
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());

                Controller().SetVar("SPEED", "1.25");

                // On timeout the message lists every value that did arrive, which shows whether
                // updates came at all.
                Assert.True(changed.Wait(TimeSpan.FromSeconds(20)), "no data change with the controller's new value; received: " + string.Join(", ", received));
                subscription.Delete();
                session.Disconnect();
            }
        }

        public void Dispose() => server.Dispose();

        /// The controller's variable service, as another client of the controller uses it.
        private static ICKSyncVar2 Controller() => (ICKSyncVar2)new KrcServiceFactoryClass().GetService("WBC_KrcLib.SyncVar", "KrlVariableTests");
    }
}
