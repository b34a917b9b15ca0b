/*
 * Supplies a publisher with message senders, encoders and data-set observables for OPC UA PubSub
 * connections. Senders are built per connection from its transport schema and cached until
 * ClearSenderCash or Dispose disposes them, while encoders come from a fixed table keyed by
 * encoding schema. CreateSubscriptionObservable picks an OPC session by publisher identity, server
 * URI and locale, then blocks until that session's namespaces are marked initialized. Only then
 * does it wrap a cached data source matching the definition's runtime type in Observable.Using.
 * Connection status goes back through the repository's default session, and configuration changes
 * become a stream of Unit values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using Landalia.OpcUaModel;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.DataSources;
using Landalia.OpcUaPublisher.DataSources.TriggeredFile;
using Landalia.OpcUaPublisher.MessageEncoder.Json;
using Landalia.OpcUaPublisher.MqttTransport;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher
{
    using LandaliaLog = TraceModule;
    using KeyValueDictionary = IDictionary<string, IMessageEncoder>;

    public class OpcUaPublisherFactory : IPublisherFactory
    {
        #region Private Fields

        /// <summary>
        /// Seconds to wait between failed attempts in CreateConfigChangedObservable; it is
        /// multiplied by 1000 because Thread.Sleep takes milliseconds.
        /// </summary>
        private const uint RetrySleepTimeout = 3;

        /// <summary>
        /// Keyed by ConnectionParameter, so reuse of a sender depends on that type's equality;
        /// entries leave only through ClearSenderCash.
        /// </summary>
        private readonly ConcurrentDictionary<ConnectionParameter, IMessageSender> senderCash = new ConcurrentDictionary<ConnectionParameter, IMessageSender>();

        /// <summary>
        /// Holds one shared encoder instance for "uajson", so every connection using that schema
        /// gets the same object.
        /// </summary>
        private readonly KeyValueDictionary encoderFactory = new Dictionary<string, IMessageEncoder>
        {
            {"uajson", new JsonDataSetMessageEncoder()},
        };

        /// <summary>
        /// Stores constructors rather than instances so each cached connection gets its own sender;
        /// both schemes use the same class and differ only by the scheme string.
        /// </summary>
        private readonly IDictionary<string, Func<IMessageSender>> senderFactory = new Dictionary<string, Func<IMessageSender>>
        {
            {"mqtt", () => new MqttMessageSender("mqtt")},
            {"mqtts", () => new MqttMessageSender("mqtts")},
        };

        #endregion

        private IOpcSessionRepository SessionRepository { get; }

        #region Initialization

        internal OpcUaPublisherFactory(IOpcSessionRepository sessionRepository)
        {
            SessionRepository = sessionRepository;
        }

        private DataSourcesCash DataSourcesCash { get; } = new DataSourcesCash();

        #endregion

        #region IDisposable

        public void Dispose()
        {
            LandaliaLog.ProgramFlow(nameof(OpcUaPublisherFactory));

            DataSourcesCash?.Dispose();

            ClearSenderCash();
        }

        #endregion

        #region IPublisherFactory

        /// <summary>
        /// The second argument is true when no sender is cached or the cached sender has failed
        /// (then with its error message), and false only when a live sender's status differs from
        /// previousStatus. An unchanged status writes nothing, and exceptions are logged rather
        /// than rethrown.
        /// </summary>
        public void SetConnectionStatus([NotNull]ConnectionParameter connection, SenderStatus previousStatus, IRxLogger logger)
        {
            IMessageSender messageSender;

            try
            {
                if (!senderCash.TryGetValue(connection, out messageSender))
                {
                    SessionRepository.DefaultSession.SetConnectionStatus(connection.ConnectionNodeId, true);
                    return;
                }

                if (messageSender.Status == SenderStatus.Failed)
                {
                    SessionRepository.DefaultSession.SetConnectionStatus(connection.ConnectionNodeId,
                        true, messageSender.ErrorMessage);
                }
                else if (messageSender.Status != previousStatus)
                {
                    SessionRepository.DefaultSession.SetConnectionStatus(connection.ConnectionNodeId, false);
                }
            }
            catch (Exception exception)
            {
                LandaliaLog.Warning(exception, $" for {connection.Address.AbsoluteUri}!");
            }
        }

        /// <summary>
        /// Always writes true together with the given message; failures are logged as warnings and
        /// swallowed.
        /// </summary>
        public void SetConnectionStatus([NotNull]ConnectionParameter connection, string errorMessage, IRxLogger logger)
        {
            try
            {
                SessionRepository.DefaultSession.SetConnectionStatus(connection.ConnectionNodeId, true, errorMessage);
            }
            catch (Exception exception)
            {
                LandaliaLog.Warning(exception, $" for {connection.Address.AbsoluteUri}!");
            }
        }

        /// <summary>
        /// Returns the cached sender for this connection or creates one on first request; an
        /// unknown transport schema yields null.
        /// </summary>
        public IMessageSender GetMessageSender([NotNull] ConnectionParameter connection)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection));

            IMessageSender CreateMessageSender(ConnectionParameter parameter)
            {
                // Reads the schema from the captured outer connection; this is the same object
                // GetOrAdd passes in as the key.
                if (!senderFactory.TryGetValue(connection.TransportSchema, out Func<IMessageSender> senderFunc))
                {
                    return null;
                }

                return senderFunc().WithConnectionParameter(parameter);
            }

            return senderCash.GetOrAdd(connection, CreateMessageSender);
        }

        public void ClearSenderCash()
        {
            if (senderCash.IsEmpty) return;

            // Senders that implement IDisposable are disposed before the dictionary is emptied, so
            // callers must not keep using them afterwards.
            foreach (var pair in senderCash)
            {
                (pair.Value as IDisposable)?.Dispose();
            }
            senderCash.Clear();
        }

        /// <summary>
        /// Drops cached data sources so later subscriptions build fresh ones.
        /// </summary>
        public void ClearDataSourcesCash()
        {
            DataSourcesCash.Reset();
        }

        #region Create observer

        public IObservable<DataSetSample> CreateSubscriptionObservable(PublishedDataSetDefinition dataSet, [NotNull]ConnectionParameter connection,
            IScheduler scheduler, IRxLogger logger)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection));

            // The identity depends only on AdvancedAccessRights, so connections with and without
            // those rights get different sessions.
            var identity = GetPublisherIdentity(connection);

            // Locale comes from the PreferredLanguage connection property, falling back to en-US
            // when absent.
            var localeId = connection.ConnectionProperties.FirstOrDefault(
                pair => EnumMqttClientConfigurationParameters.PreferredLanguage.ToString() == pair.Key.Name)?.Value.ToString() ?? "en-US";

            IOpcSession session = SessionRepository.GetSession(identity, dataSet.OpcServerUri, localeId);

            // Marks namespaces initialized as soon as the session raises a Connected update. It is
            // detached once the wait below ends.
            void OnSessionOnConnectionStatusUpdate(object o, ServerConnectionStatusUpdateEventArgs args)
            {
                if (args.Status == ServerConnectionStatus.Connected)
                {
                    session.NamespacesInitialized = true;
                }
            }

            session.ConnectionStatusUpdate += OnSessionOnConnectionStatusUpdate;

            // Polls every 100 ms until the flag is set, either by the handler or by finding the
            // session already connected.
            var count = 0;
            while (!session.NamespacesInitialized)
            {
                count++;

                if (session.ConnectionStatus == ServerConnectionStatus.Connected)
                {
                    session.NamespacesInitialized = true;
                }

                Thread.Sleep(100);

                // Fires once, at the 1000th poll (about 100 seconds); the loop keeps waiting after
                // that.
                if (count == 1000)
                {
                    LandaliaLog.Warning($"Wait until 100 seconds for a connection to {dataSet.OpcServerUri} of session {session.SessionName}!");
                }
            }
            
            session.ConnectionStatusUpdate -= OnSessionOnConnectionStatusUpdate;

            // Reports slow connections past 50 polls, for example 73 polls gives 7.3 seconds in
            // the message.
            if (count > 50)
            {
                LandaliaLog.Warning($"Connected after {TimeSpan.FromMilliseconds(count*100).TotalSeconds} seconds for a connection to {dataSet.OpcServerUri} of session {session.SessionName}!");
            }

            // The cases differ only in source type and the interval passed to GetDataSource: 500
            // ms for items, 100 ms for events, 1 s for both file kinds. Observable.Using disposes
            // the source when the subscription ends, and a null source yields an empty sequence.
            switch (dataSet)
            {                    
                case PublishedDataItemsDefinition dataItemsDefinition:
                {
                    return Observable.Using(
                        () => DataSourcesCash.GetDataSource<OpcDataItemsSource, PublishedDataItemsDefinition>(dataItemsDefinition,
                            connection.AdvancedAccessRights, session, TimeSpan.FromMilliseconds(500)),
                        s => s?.ToObservable(scheduler, logger) ?? Observable.Empty<DataSetSample>());
                }
                case PublishedEventsDefinition eventsDefinition:
                {
                    return Observable.Using(
                        () => DataSourcesCash.GetDataSource<OpcNotificationSource, PublishedEventsDefinition>(eventsDefinition,
                            connection.AdvancedAccessRights, session, TimeSpan.FromMilliseconds(100)),
                        s => s?.ToObservable(scheduler, logger) ?? Observable.Empty<DataSetSample>());
                }
                case PublishedFileDefinition fileDefinition:
                {
                    return Observable.Using(
                        () => DataSourcesCash.GetDataSource<OpcFileContentSource, PublishedFileDefinition>(fileDefinition,
                            connection.AdvancedAccessRights, session, TimeSpan.FromSeconds(1)),
                        s => s?.ToObservable(scheduler, logger) ?? Observable.Empty<DataSetSample>());
                }
                case PublishedTriggeredFileDefinition fileDefinition:
                {
                    return Observable.Using(
                        () => DataSourcesCash.GetDataSource<OpcTriggeredFileSource, PublishedTriggeredFileDefinition>(fileDefinition,
                            connection.AdvancedAccessRights, session, TimeSpan.FromSeconds(1)),
                        s => s?.ToObservable(scheduler, logger) ?? Observable.Empty<DataSetSample>());
                }
            }

            // Reached for any definition type not matched above.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Blocks the caller and retries every RetrySleepTimeout seconds until creation succeeds.
        /// The subscription is assigned only after Create returns, so a failed attempt is never
        /// kept.
        /// </summary>
        public IObservable<Unit> CreateConfigChangedObservable(NodeId source)
        {
            PubSubConfiguration.ConfigurationChangedSubscription subscription = null;

            while (subscription==null)
            {
                try
                {
                    var newSubscription = new PubSubConfiguration.ConfigurationChangedSubscription(SessionRepository.DefaultSession, source);
                    newSubscription.Create(TimeSpan.FromMilliseconds(500));
                    subscription = newSubscription;
                }
                catch (Exception exception)
                {
                    LandaliaLog.Warning(exception, $"Failed to create ConfigurationChangedSubscription for {source}. Try again in {RetrySleepTimeout} seconds.");
                    Thread.Sleep((int)RetrySleepTimeout*1000);
                }
            }

            LandaliaLog.Info($"Successfully created EventSubscription with sourceNode {source}");

            // Each notification is reduced to Unit, and Finally disposes the subscription when the
            // sequence completes, errors or is unsubscribed.
            return subscription.ToObservable().Select((list) => Unit.Default).
                Finally((() => { subscription?.Dispose(); }));
        }

        #endregion

        #region Encoder

        /// <summary>
        /// Unlike GetMessageSender, an unknown encoding schema throws instead of returning null.
        /// </summary>
        public  IMessageEncoder GetEncoder([NotNull] ConnectionParameter connection)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection));

            return encoderFactory.TryGetValue(connection.EncodingSchema, out var encoder)
                ? encoder
                : throw new InvalidOperationException($"Unknown Message format schema \"{connection.EncodingSchema}\"");
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Advanced access rights select LocalLandalia; otherwise LocalObserver is used.
        /// </summary>
        private PublisherIdentity GetPublisherIdentity(ConnectionParameter connection)
        {
            return connection.AdvancedAccessRights ? PublisherIdentity.LocalLandalia : PublisherIdentity.LocalObserver;
        }

        #endregion
    }
}
