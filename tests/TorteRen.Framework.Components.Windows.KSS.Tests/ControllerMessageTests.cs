/*
 * Follows controller messages through the Cross3Krc interop. A message added through the async
 * message service must reach an OPC UA event subscription as a condition. Confirming it in the
 * consumer's message table must then disable that condition and call back the sender. Three more
 * tests work directly on the message singleton: a server message, a server dialog and a controller
 * message. When handled from the consumer side, each must raise Confirmed, Answered or Removed.
 * The subscription gathers events under a lock on the received list, and WaitFor wakes on the
 * handler's pulses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;
using PrimaryInterOp.Cross3Krc;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using Xunit;
using EventMonitoredItem = NormeTra.UaClient.EventMonitoredItem;
using MonitoredItem = NormeTra.UaClient.MonitoredItem;
using NewEvent = NormeTra.UaClient.NewEvent;
using Session = NormeTra.UaClient.Session;
using Subscription = NormeTra.UaClient.Subscription;

namespace TorteRen.Framework.Components.Windows.KSS.Tests
{
    /// A message of the controller's message list reaches OPC UA through 009's message source and the KRC event
    /// provider as a condition of the KRC controller node; confirming it goes back to the controller.
    public sealed class ControllerMessageTests : IDisposable
    {
        private readonly WindowsKssTestServer server;

        public ControllerMessageTests()
        {
            string root = WindowsKssTestServer.NewRoot();
            // The entry for message 1234 is written before Start; the first test raises that
            // number.
            File.WriteAllText(Path.Combine(WindowsKssTestServer.Folder(root, KnownFolder.ServiceData, "etc"), "MeDataInfo.xml"),
                "<MeDataInfo><Message Number=\"1234\" StopReaction=\"RampStop\" BlockReaction=\"None\" /></MeDataInfo>");
            // No extra source types; only the KRC event provider is configured.
            server = WindowsKssTestServer.Start(root, Type.EmptyTypes, (typeof(KrcEventProvider), WindowsKssTestServer.Config()));
        }

        [Fact]
        public void AnAcknowledgeMessage_BecomesAnEnabledCondition_AndConfirmingItConfirmsItOnTheController()
        {
            using (Session session = server.Connect())
            {
                // A 100 ms publishing interval keeps delivery well inside WaitFor's 20 s limit.
                Subscription subscription = new Subscription(session) { PublishingInterval = 100, PublishingEnabled = true };
                EventMonitoredItem item = new EventMonitoredItem(ObjectIds.Server);
                item.Filter.SelectClauses.Add(new QualifiedName("ConditionName"));
                // EnabledState/Id is selected through BaseEventType; it is the flag tested below
                // to tell the enabling event from the disabling one.
                item.Filter.SelectClauses.Add(ObjectTypeIds.BaseEventType, new[] { new QualifiedName("EnabledState"), new QualifiedName("Id") });
                item.Filter.SelectClauses.Add(new QualifiedName("Severity"));
                // NotificationCategory lives in the robotics namespace, so its browse name needs
                // that index.
                item.Filter.SelectClauses.Add(new QualifiedName("NotificationCategory", server.RoboticsIndex));
                List<NewEvent> received = new List<NewEvent>();
                // Adds events under the lock on received and pulses, so a waiting WaitFor rechecks
                // at once instead of on its 200 ms timeout.
                subscription.NewEvents += (sender, e) =>
                {
                    lock (received)
                    {
                        received.AddRange(e.Events);
                        Monitor.PulseAll(received);
                    }
                };
                subscription.Create();
                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { item });
                // created holds one status per item, here only the event item.
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());

                // Passed to AddMessage so the controller side's OnConfirm call can be checked.
                ConfirmRecorder sender = new ConfirmRecorder();
                // The number 1234 matches the entry in MeDataInfo.xml; the type is the acknowledge
                // kind, which the category check below expects.
                TKMessage message = new TKMessage
                {
                    eMessageType = EKMessageType.ek_MsgType_Quitt, bstrCause = "Controller", nMessage = 1234, bstrDBModule = "CrossMeld",
                    bstrDBMessage = "DriveOverheated", varParams = Array.Empty<string>(), varDBParams = Array.Empty<bool>()
                };
                // The returned handle keys the consumer's message table and is what OnConfirm must
                // report.
                int handle = ((ICKAsyncMessage)new KrcServiceFactoryClass().GetService("WBC_KrcLib.AsyncMessage", "Controller")).AddMessage(sender, 1, ref message);

                // The condition name is KSS plus the message number, so 1234 gives KSS1234; Id
                // true marks it enabled.
                NewEvent added = WaitFor(received, e => e.Get<string>(new QualifiedName("ConditionName")) == "KSS1234" && e.Get<bool>(new QualifiedName("Id")));
                Assert.Equal((ushort)700, added.Get<ushort>(new QualifiedName("Severity")));
                Assert.Equal("Acknowledge", added.Get<string>(new QualifiedName("NotificationCategory", server.RoboticsIndex)));

                ((MessageConsumerImpl)MessageImpl.Instance.Consumer).MessageTable[handle].Confirm();

                // Confirming must bring a second event for the same condition with Id false.
                WaitFor(received, e => e.Get<string>(new QualifiedName("ConditionName")) == "KSS1234" && !e.Get<bool>(new QualifiedName("Id")));
                // OnConfirm must have run exactly once, with the handle AddMessage returned.
                Assert.Equal(new[] { handle }, sender.Confirmed);
                subscription.Delete();
                session.Disconnect();
            }
        }

        [Fact]
        public void AMessageOfTheServer_ConfirmedOnTheController_TellsItsConfirmedSubscribers()
        {
            // A message raised by the server side; after Add, its Handle finds the consumer's copy
            // in the table.
            var sent = new MessageDataImpl(MessageData.MessageTypes.Quitt, "OpcUaService", 4321, "CrossMeld", "DriveOverheated", Array.Empty<string>(), Array.Empty<bool>(), DateTime.UtcNow);
            List<object> confirmed = new List<object>();
            sent.Confirmed += (sender, e) => confirmed.Add(sender);
            MessageImpl.Instance.Add(sent);

            ((MessageConsumerImpl)MessageImpl.Instance.Consumer).MessageTable[sent.Handle].Confirm();

            // The Confirmed sender is the server's own object, not the table entry that was
            // confirmed.
            Assert.Equal(new object[] { sent }, confirmed);
        }

        [Fact]
        public void AMessageOfTheController_RemovedOnTheController_TellsItsRemovedSubscribers()
        {
            TKMessage message = new TKMessage
            {
                eMessageType = EKMessageType.ek_MsgType_Quitt, bstrCause = "Controller", nMessage = 1234, bstrDBModule = "CrossMeld",
                bstrDBMessage = "DriveOverheated", varParams = Array.Empty<string>(), varDBParams = Array.Empty<bool>()
            };
            // No callback object: this test only watches the table entry's Removed event.
            int handle = ((ICKAsyncMessage)new KrcServiceFactoryClass().GetService("WBC_KrcLib.AsyncMessage", "Controller")).AddMessage(null, 1, ref message);
            MessageData received = ((MessageConsumerImpl)MessageImpl.Instance.Consumer).MessageTable[handle];
            List<object> removed = new List<object>();
            received.Removed += (sender, e) => removed.Add(sender);

            // Confirming the acknowledge message must remove it, raising Removed once with the
            // entry as sender.
            received.Confirm();

            Assert.Equal(new object[] { received }, removed);
        }

        [Fact]
        public void ADialogOfTheServer_AnsweredOnTheController_TellsItsAnsweredAndRemovedSubscribers()
        {
            // Two answer texts are given; the test sets answer 1 below.
            DialogData sent = MessageImpl.Instance.CreateDialog("OpcUaService", 4322, "CrossMeld", "ContinueProgram", DateTime.UtcNow, "Yes", "No");
            List<object> answered = new List<object>();
            sent.Answered += (sender, e) => answered.Add(sender);
            MessageImpl.Instance.Add(sent);
            // The consumer's table holds its own DialogData for the handle, distinct from sent.
            var received = (DialogData)((MessageConsumerImpl)MessageImpl.Instance.Consumer).MessageTable[sent.Handle];
            List<object> removed = new List<object>();
            received.Removed += (sender, e) => removed.Add(sender);

            // Setting Answer on the received copy must raise Answered on sent and Removed on
            // received, once each.
            received.Answer = 1;

            Assert.Equal(new object[] { sent }, answered);
            Assert.Equal(new object[] { received }, removed);
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Searches the list, then waits on its monitor up to 200 ms at a time until a match
        /// appears or 20 s have passed. Monitor.Wait releases the lock so the handler can add
        /// meanwhile. It returns the first match, and a miss fails with the number of events seen.
        /// </summary>
        private static NewEvent WaitFor(List<NewEvent> received, Func<NewEvent, bool> match)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            lock (received)
            {
                NewEvent found;
                while ((found = received.FirstOrDefault(match)) == null && DateTime.UtcNow < end)
                {
                    Monitor.Wait(received, TimeSpan.FromMilliseconds(200));
                }

                Assert.True(found != null, $"no such event among {received.Count}");
                return found;
            }
        }

        /// The controller side that raised the message: it hears when the message is confirmed.
        private sealed class ConfirmRecorder : ICKCallbackMessage
        {
            /// <summary>
            /// The handles OnConfirm received, in call order.
            /// </summary>
            public List<int> Confirmed { get; } = new List<int>();

            /// <summary>
            /// Answers are not recorded: only confirmation is checked.
            /// </summary>
            public void OnAnswer(int nID, int nMessageHandle, short nAnswer)
            {
            }

            public void OnConfirm(int nID, int nMessageHandle) => Confirmed.Add(nMessageHandle);
        }
    }
}
