using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Trace;
using TorteRen.Core.XmlResourceManager;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using Landalia.Reactive;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Windows.KSS.Cross
{
    public class CrossMessagesSource : IReconfigNotifier
    {
        private const string KeyPrefix = "M_";

        private const string KssModuleName = "CrossMeld";

        internal const string KssShortCut = "KSS";

        /// <summary>
        /// An error message that would require a reconfiguration of the active messages.
        /// </summary>
        private const string ReconfigMessage = "KSS14012";

        private readonly IEnvironment environment;

        private readonly IKxrResourceManager kxrResourceManager;

        public CrossMessagesSource([NotNull] IEnvironment environment, [NotNull] IKxrResourceManager kxrResourceManager)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.kxrResourceManager = kxrResourceManager ?? throw new ArgumentNullException(nameof(kxrResourceManager));
        }

        /// <summary>
        /// Event from the <see cref="IReconfigNotifier"/>() interface that is raised when an reconfiguration of the messages ends
        /// </summary>
        public event EventHandler ReconfigEnd;

        /// <summary>
        /// Event from the <see cref="IReconfigNotifier"/>() interface that is raised when an reconfiguration of the messages starts
        /// </summary>
        public event EventHandler ReconfigStart;

        /// <summary>
        /// A regular expression that can be used to filter events tied to specific messages.
        /// </summary>
        /// <remarks>
        /// This regular expression only applies for System Variables and OPC UA events!
        /// </remarks>
        public static readonly Regex Regex = new Regex("^[a-z A-Z]+[0]*");

        /// <summary>
        /// The stop and block reactions of the messages, by message number.
        /// </summary>
        private static IDictionary<int, Tuple<string, string>> messageProperties;

        private IObservable<MessageEventArgs> crossMessageObservable;

        private IDisposable disposable;

        /// <summary>
        /// Has the <see cref="CrossMessagesSource"/> been properly initialized?
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// An observable stream to the current active messages.
        /// </summary>
        private IObservable<MessageEventArgs> ActiveMessages => GetActiveMessages().ToObservable();

        /// <summary>
        /// The consumer of the robot controller's messages.
        /// </summary>
        private KrcMessageConsumer MessageConsumer { get; set; }

        /// <summary>
        /// A manager for the OPC UA server.
        /// </summary>
        public NormeTra.UaServer.ServerManager ServerManager { get; set; }

        /// <summary>
        /// Convenience method to convert the given arguments to a <see cref="KrcEventData"/> object.
        /// </summary>
        /// <param name="messageData">The message data.</param>
        /// <param name="type">The event type.</param>
        /// <param name="kxrResourceManager">The resource manager hosting the XML message strings.</param>
        /// <param name="manager">The server manager to access the active locales.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// One of the following events occurred:
        /// <list type="bullet">
        /// <item>
        /// <paramref name="type" /> is unknown not allowed
        /// </item>
        /// <item>
        /// the message type of <paramref name="messageData" /> is unknown not allowed
        /// </item>
        /// </list>
        /// </exception>
        public static KrcEventData ConvertToKrcEventData(MessageData messageData, MessageEventTypes type, IKxrResourceManager kxrResourceManager, NormeTra.UaServer.ServerManager manager)
        {
            // The key is built first because it names the message both in the server's translation
            // table and in the returned text, so the lookup, the added entry and the event agree.
            string key = GetTranslationKey(messageData);
            if (manager is TelbeliaServerManager telbeliaServerManager)
            {
                foreach (string localeId in telbeliaServerManager.ActiveLocals)
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo(localeId);
                    if (culture.IsNeutralCulture)
                    {
                        // A neutral culture such as "de" is swapped for the first specific culture
                        // with the same two-letter language; if none exists the culture stays null
                        // and no translation is added for that locale.
                        culture = CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(info => info.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName);
                    }

                    // The translation is only read to test whether this key already has text for
                    // the locale, so each locale is filled at most once per key.
                    LocalizedText unused = ((NormeTra.UaServer.ServerManager)telbeliaServerManager).ResourceManager.Translate(new string[] { localeId }, key, string.Empty);
                    if (culture != null && string.IsNullOrEmpty(unused.Text))
                    {
                        // The format is stored under the specific culture's name, not the
                        // requested locale id.
                        string message = GetMessageFormat(kxrResourceManager, culture.Name, messageData);
                        ((NormeTra.UaServer.ServerManager)telbeliaServerManager).ResourceManager.Add(key, culture.Name, message);
                    }
                }
            }

            // The English text carries the resolved parameters as arguments, while the event below
            // gets the raw parameter references from GetParameters.
            LocalizedText text = new LocalizedText(key, "en-US", GetMessage(kxrResourceManager, messageData), GetUsedParameters(kxrResourceManager, messageData).Cast<object>().ToArray());
            // The mode combines the message kind with the add or revoke flag, e.g. a Quitt message
            // being added gives Acknowledge | Add.
            KrcEventData krcEvent = new KrcEventData(messageData.Handle, text, GetMessageId(kxrResourceManager, messageData), text.Text, messageData.DateTime, messageData.Source, GetParameters(messageData), Convert(messageData.Type) | Convert(type));
            // Only CrossMeld messages found in the properties file get stop and block reactions;
            // this requires InitializeCommunication to have loaded messageProperties first, or the
            // lookup throws on null.
            if (messageData.DBModuleName == KssModuleName && messageProperties.TryGetValue(messageData.MessageNo, out var properties))
            {
                krcEvent.Severity = GetSeverity(properties.Item1, properties.Item2);
                krcEvent.StopReaction = properties.Item1;
                krcEvent.BlockReaction = properties.Item2;
            }
            else
            {
                // Messages without known reactions are rated Informational with empty reactions
                // rather than null.
                krcEvent.Severity = EventSeverity.Informational;
                krcEvent.StopReaction = string.Empty;
                krcEvent.BlockReaction = string.Empty;
            }

            return krcEvent;
        }

        /// <summary>
        /// Returns a list of all current messages that are active.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<MessageEventArgs> GetActiveMessages()
        {
            // Each call converts the current table again, so translations are added lazily on
            // first sight of a key.
            return MessageConsumer.MessageTable.Values.Select((MessageData data) => new MessageEventArgs(ConvertToKrcEventData(data, MessageEventTypes.Add, kxrResourceManager, ServerManager)));
        }

        /// <summary>
        /// Initializes the observables.
        /// </summary>
        /// <returns></returns>
        public IObservable<MessageEventArgs> InitializeMessages()
        {
            // The observable is built once; later calls return the same stream and do not reload
            // the properties file.
            if (!isInitialized)
            {
                crossMessageObservable = InitializeCommunication();
            }

            isInitialized = true;
            return crossMessageObservable;
        }

        /// <summary>
        /// Returns how the message should be referred to in the in the server address space.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>KSS</b> messages have a key with the format |module name|'#M_'|message number|. E.g. 'CrossMeld#M_12773'.
        /// Other type of messages have a key with the format |module name|'#'|message number|.
        /// </para>
        /// <para>
        /// The <see cref="MessageData.MessageNo"/> is not sufficient to distinguish all messages that can appear at the same time,
        /// so this need to suffice.
        /// </para>
        /// </remarks>
        /// <param name="messageData">Message in question.</param>
        /// <returns></returns>
        private static string GetTranslationKey(MessageData messageData)
        {
            // Only CrossMeld keys get the "M_" prefix, e.g. "CrossMeld#M_12773" versus
            // "Other#12773".
            if (!(messageData.DBModuleName == KssModuleName))
            {
                return $"{messageData.DBModuleName}#{messageData.MessageNo}";
            }

            return $"{messageData.DBModuleName}#{KeyPrefix}{messageData.MessageNo}";
        }

        /// <summary>
        /// Converts the message data's event type to another <see cref="KrcEventData.EventMode"/> object.
        /// </summary>
        /// <param name="eventType">The event type in question.</param>
        /// <returns></returns>
        private static KrcEventData.EventMode Convert(MessageEventTypes eventType)
        {
            // Unknown maps to no mode, so the combined mode then holds only the message kind.
            return eventType switch
            {
                MessageEventTypes.Unknown => KrcEventData.EventMode.None,
                MessageEventTypes.Add => KrcEventData.EventMode.Add,
                MessageEventTypes.Removed => KrcEventData.EventMode.Revoke,
                _ => throw new ArgumentOutOfRangeException(nameof(eventType), eventType, null),
            };
        }

        /// <summary>
        /// Converts the message data's event type to another <see cref="KrcEventData.EventMode"/> object.
        /// </summary>
        /// <param name="eventType">The event type in question.</param>
        /// <returns></returns>
        private static KrcEventData.EventMode Convert(MessageData.MessageTypes eventType)
        {
            return eventType switch
            {
                MessageData.MessageTypes.Info => KrcEventData.EventMode.Information,
                MessageData.MessageTypes.State => KrcEventData.EventMode.State,
                MessageData.MessageTypes.Quitt => KrcEventData.EventMode.Acknowledge,
                MessageData.MessageTypes.Wait => KrcEventData.EventMode.Wait,
                MessageData.MessageTypes.Dialog => KrcEventData.EventMode.Dialog,
                MessageData.MessageTypes.Event => KrcEventData.EventMode.Event,
                _ => throw new ArgumentOutOfRangeException(nameof(eventType), eventType, null),
            };
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="kxrResourceManager">The resource manager.</param>
        /// <param name="messageData">The message data.</param>
        /// <returns></returns>
        private static string GetMessage(IKxrResourceManager kxrResourceManager, MessageData messageData)
        {
            // The English text is looked up with parameters filled in; the final true is passed
            // through to the resource manager unchanged.
            kxrResourceManager.TryGetString(messageData.DBModuleName, messageData.DBMessage, "en-US", messageData.Parameter, messageData.AreParamsDB, out string text, true);
            return text;
        }

        /// <summary>
        /// Gets the message format.
        /// </summary>
        /// <param name="kxrResourceManager">The resource manager.</param>
        /// <param name="languageId">The language ID.</param>
        /// <param name="messageData">The message data.</param>
        /// <returns></returns>
        private static string GetMessageFormat(IKxrResourceManager kxrResourceManager, string languageId, MessageData messageData)
        {
            // Without parameters this returns the raw format for the server to fill in per locale.
            kxrResourceManager.TryGetString(messageData.DBModuleName, messageData.DBMessage, languageId, out string text, true);
            return text;
        }

        /// <summary>
        /// Gets the message id.
        /// </summary>
        /// <param name="kxrResourceManager">The resource manager.</param>
        /// <param name="messageData">The message data.</param>
        /// <returns></returns>
        private static string GetMessageId(IKxrResourceManager kxrResourceManager, MessageData messageData)
        {
            // A shortcut registered in the resource manager wins; otherwise CrossMeld becomes
            // "KSS" and other modules keep their full name, e.g. "KSS14012".
            if (!kxrResourceManager.TryGetModuleShortcut(messageData.DBModuleName, out string shortCut))
            {
                shortCut = ((messageData.DBModuleName == KssModuleName) ? KssShortCut : messageData.DBModuleName);
            }

            return $"{shortCut}{messageData.MessageNo}";
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="msgData">The message data.</param>
        /// <returns></returns>
        private static string[] GetParameters(MessageData msgData)
        {
            // AreParamsDB must have at least as many entries as Parameter, or indexing throws.
            string[] parameters = new string[msgData.Parameter.Length];
            for (int i = 0; i < msgData.Parameter.Length; i++)
            {
                if (msgData.AreParamsDB[i])
                {
                    string substring = msgData.Parameter[i].TrimStart('%');
                    int splitIndex = substring.IndexOf('#');
                    // A database parameter such as "%12" in module CrossMeld becomes
                    // "CrossMeld#12"; one that already names a module keeps it.
                    parameters[i] = ((splitIndex >= 0) ? substring : (msgData.DBModuleName + "#" + substring));
                }
                else
                {
                    parameters[i] = msgData.Parameter[i];
                }
            }

            return parameters;
        }

        /// <summary>
        /// Calculates the severity, used in the KRC UI, from the message's properties.
        /// </summary>
        /// <param name="stopReaction">The stop reaction.</param>
        /// <param name="blockReaction">The block reaction.</param>
        /// <returns></returns>
        private static EventSeverity GetSeverity(string stopReaction, string blockReaction)
        {
            // The stop reaction decides first; only when it is none of the listed ones does a
            // BlockActiveCmd block reaction raise the severity from Warning to Error.
            return stopReaction switch
            {
                "RampStop" => EventSeverity.Error,
                "RampStop_DrivesOff" => EventSeverity.Error,
                "IpoStop" => EventSeverity.Critical,
                "IpoEStop_DrivesOff" => EventSeverity.Critical,
                "ServoSystemStop" => EventSeverity.Alert,
                "EStop_DrivesOff" => EventSeverity.Alert,
                "ShortCircuitStop" => EventSeverity.Emergency,
                _ => (!(blockReaction == "BlockActiveCmd")) ? EventSeverity.Warning : EventSeverity.Error,
            };
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="kxrResourceManager"></param>
        /// <param name="msgData">The message data.</param>
        /// <returns></returns>
        private static string[] GetUsedParameters(IKxrResourceManager kxrResourceManager, MessageData msgData)
        {
            string[] parameters = new string[msgData.Parameter.Length];
            for (int i = 0; i < msgData.Parameter.Length; i++)
            {
                if (msgData.AreParamsDB[i])
                {
                    string substring = msgData.Parameter[i].TrimStart('%');
                    int splitIndex = substring.IndexOf('#');
                    // Text after the first '#' is the message id and text before it the module;
                    // without '#' the message's own module is used.
                    string moduleId = ((splitIndex >= 0) ? substring.Substring(0, splitIndex) : msgData.DBModuleName);
                    string msgId = ((splitIndex >= 0) ? substring.Substring(splitIndex + 1) : substring);
                    // If the referenced text is not found, the original parameter including any
                    // '%' is shown instead.
                    if (!kxrResourceManager.TryGetString(moduleId, msgId, out string sParam, logIfNotFound: false))
                    {
                        parameters[i] = msgData.Parameter[i];
                    }
                    else
                    {
                        parameters[i] = sParam;
                    }
                }
                else
                {
                    parameters[i] = msgData.Parameter[i];
                }
            }

            return parameters;
        }

        /// <summary>
        /// Fires the reconfig event.
        /// </summary>
        /// <param name="obj">If this is a report attention message then the reconfig event is fired.</param>
        private void FireReconfigEvent(MessageEventArgs obj)
        {
            // Only the reconfiguration message triggers the events; the id is compared as the
            // shortcut plus number built by GetMessageId.
            if (!obj.MsgData.MessageId.Equals("KSS14012"))
            {
                return;
            }
            try
            {
                // Add is tested before Revoke, so a mode carrying both raises only ReconfigStart.
                if ((obj.MsgData.Mode & KrcEventData.EventMode.Add) == KrcEventData.EventMode.Add)
                {
                    ReconfigStart?.Invoke(this, EventArgs.Empty);
                }
                else if ((obj.MsgData.Mode & KrcEventData.EventMode.Revoke) == KrcEventData.EventMode.Revoke)
                {
                    ReconfigEnd?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception value)
            {
                // A failing subscriber is logged and swallowed so it cannot end the message
                // stream.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(value, "An Event subscriber failed!");
            }
        }

        /// <summary>
        /// Initializes the communication to the robot and the message events.
        /// </summary>
        /// <returns></returns>
        private IObservable<MessageEventArgs> InitializeCommunication()
        {
            // The properties are static and shared by all instances; each initialization replaces
            // them.
            messageProperties = MessageDataReader.GetMessagePropertiesFromFile(environment.GetFileInfo(KnownFolder.ServiceData, "etc/MeDataInfo.xml"));
            // The consumer is kept across calls so existing event subscriptions stay attached to
            // the same object.
            MessageConsumer = MessageConsumer ?? new KrcMessageConsumer(kxrResourceManager, ServerManager);
            // Confirms and answers of the received messages go through MessageImpl's consumer.
            if (MessageImpl.Instance.Consumer is MessageConsumerImpl consumerImpl) consumerImpl.Consumer = MessageConsumer;
            MessageConsumer.InitMessagesAdvise(false);
            return Observable.Create(delegate (IObserver<MessageEventArgs> observer)
                    {
                        // Only one upstream subscription is kept; a new subscriber or a retry
                        // disposes the previous one.
                        disposable?.Dispose();
                        // Currently active messages are sent first, then live events, so a
                        // subscriber starts with the full state.
                        disposable = ActiveMessages.Concat(InitEvents(MessageData.MessageTypes.All))
                            .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, "msgStream", LogLevel.Verbose, null, (MessageEventArgs info) => $"{info.MsgData.Message}messageKind:{info.MsgData.Mode}", null)
                            .Subscribe(observer);
                        // Advise is renewed after subscribing so events raised by it reach the new
                        // handlers.
                        MessageConsumer.InitMessagesAdvise(false);
                        return disposable;
                    }).SubscribeOn(TaskPoolScheduler.Default)
                    .RetryWithDelay(TimeSpan.FromMilliseconds(2000.0));
        }

        /// <summary>
        /// Initializes the events.
        /// </summary>
        /// <param name="typeFilter">Type of the filter.</param>
        /// <returns></returns>
        private IObservable<MessageEventArgs> InitEvents(MessageData.MessageTypes typeFilter)
        {
            List<IObservable<EventPattern<MessageEventArgs>>> source = new List<IObservable<EventPattern<MessageEventArgs>>>();
            if ((typeFilter & MessageData.MessageTypes.Event) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddEventMsg += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddEventMsg -= h;
                }));
            }

            if ((typeFilter & MessageData.MessageTypes.Info) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddInfoMsg += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddInfoMsg -= h;
                }));
            }

            if ((typeFilter & MessageData.MessageTypes.State) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddStateMsg += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddStateMsg -= h;
                }));
            }

            if ((typeFilter & MessageData.MessageTypes.Quitt) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddQuittMsg += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddQuittMsg -= h;
                }));
            }

            // Wait and Dialog messages both come through the single AddDialog event.
            if ((typeFilter & (MessageData.MessageTypes.Wait | MessageData.MessageTypes.Dialog)) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddDialog += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.AddDialog -= h;
                }));
            }

            // SubMessage carries changes for State, Quitt, Wait and Dialog messages, so it is
            // added once if any of them is requested.
            if ((typeFilter & (MessageData.MessageTypes.State | MessageData.MessageTypes.Quitt | MessageData.MessageTypes.Wait | MessageData.MessageTypes.Dialog)) != 0)
            {
                source.Add(Observable.FromEventPattern(delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.SubMessage += h;
                }, delegate (EventHandler<MessageEventArgs> h)
                {
                    MessageConsumer.SubMessage -= h;
                }));
            }

            // The reconfiguration check runs as a side effect on each live event, not on the
            // initial active messages.
            return source.Merge().Select((EventPattern<MessageEventArgs> ev) => ev.EventArgs).Do(FireReconfigEvent);
        }
    }
}
