/*
 * Builds the reactive publishing pipeline that turns configured data sets into sent network
 * messages, plus helpers that shape data-change batches and compare definitions by NodeId. Each
 * start event subscribes to a config-changed stream, and every item it emits clears the factory
 * caches and rebuilds the pipeline. For each enabled connection, a timer polls the sender and
 * connects it, and once the sender is usable the streams of all data sets on that connection are
 * merged. Each data-set stream runs subscription samples through key-frame marking, encoding per
 * writer, per-transport sequence numbering, buffering and keep-alive before network encoding. The
 * IPublisherFactory is the shared state throughout, handing out senders, encoders and subscription
 * observables and receiving connection status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.Reactive;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher
{
    /// <summary>
    /// Stateless extension methods; all per-stream state lives in closures created when each stream
    /// is built.
    /// </summary>
    public static class PubSubOperators
    {
        /// <summary>
        /// Emits the first message alone and without delay, then batches the rest by publishing
        /// interval, closing a batch early once it holds 100 messages.
        /// </summary>
        public static IObservable<IList<T>> CollectMessages<T>(
          this IObservable<T> dataSetObservable,
          TimeSpan publishingInterval,
          IScheduler scheduler,
          IRxLogger logger = null)
        {
            // A zero or MinValue interval turns buffering off, so every message leaves at once as
            // a one-element list.
            if (publishingInterval == TimeSpan.Zero || publishingInterval == TimeSpan.MinValue)
                return dataSetObservable.Select(message => new[] { message });

            // Publish shares one subscription to the source between the Take(1) and Skip(1)
            // branches; without it the source would be subscribed twice and each branch would see
            // its own sequence.
            return dataSetObservable.Publish(xs =>
            {
                IObservable<IList<T>> firstMessage = xs.Take(1).Select(message => new[] { message });
                // For example, with a 1 s interval and messages at 0 s, 0.2 s and 0.5 s, the first
                // goes out at 0 s and the other two go out together when the current buffer window
                // closes.
                IObservable<IList<T>> bufferedMessages = xs.Skip(1).Buffer(publishingInterval, 100, scheduler);
                return firstMessage
                    .Merge(bufferedMessages)
                    .Where(list => list != null && list.Count > 0)
                    .Log(logger, $"CollectMessages {publishingInterval.TotalSeconds}", LogLevel.Trace,
                        (Func<IList<T>, int, bool>)null, list => $"Count {list.Count}");
            });
        }

        /// <summary>
        /// Returns a new array in both branches, holding either the gzip form of the first
        /// bytesRead bytes or a plain copy of them.
        /// </summary>
        internal static byte[] Compress(byte[] buffer, int bytesRead, bool compress)
        {
            byte[] dataBytes;

            if (compress)
            {
                MemoryStream memoryStream = new MemoryStream();
                // The GZipStream must be disposed before ToArray, because disposal writes the
                // final compressed block and the gzip footer into memoryStream; ToArray still
                // works after the stream is closed.
                using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionLevel.Optimal))
                {
                    gzipStream.Write(buffer, 0, bytesRead);
                }

                dataBytes = memoryStream.ToArray();
            }
            else
            {
                dataBytes = new byte[bytesRead];
                Array.Copy(buffer, dataBytes, bytesRead);
            }

            return dataBytes;
        }

        /// <summary>
        /// Each array is taken whole, so its full length is passed as bytesRead.
        /// </summary>
        public static IObservable<byte[]> Compress(this IObservable<byte[]> byteObservable, bool compress)
        {
            return byteObservable.Select(b => Compress(b, b.Length, compress));
        }

        /// <summary>
        /// Polls the connection's sender on every tick from time zero, starts a connect attempt
        /// when it is NotConnected or Disconnected, and reports status to the factory.
        /// </summary>
        private static IObservable<ConnectionParameter> CreateSingleConnectionStream(
          this ConnectionParameter conn,
          TimeSpan interval,
          IScheduler scheduler,
          IPublisherFactory publisherFactory,
          IRxLogger logger)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"CreateSingleConnectionStream for {conn.AddressMasked}");

            // Captured by the tick closure and updated on every tick, so status-change logging and
            // status reporting compare against the value seen on the previous tick.
            var previousStatus = SenderStatus.NotConnected;

            return
                Observable
                    .Timer(TimeSpan.Zero, interval, scheduler)
                    .Select(l =>
                    {
                        // The sender is fetched again from the factory on each tick, so a sender
                        // replaced after a cache clear is picked up on the next tick.
                        var sender = publisherFactory.GetMessageSender(conn);
                        if (sender.Status != previousStatus)
                        {
                            logger?.Write(LogLevel.Trace, "createSingleConnectionStream",
                                $"Checked connection {conn.AddressMasked} status changed from {previousStatus} to {sender.Status}", null);
                        }

                        if (sender.Status == SenderStatus.NotConnected ||
                            sender.Status == SenderStatus.Disconnected)
                        {
                            sender.ConnectClient();
                        }

                        // Reports the status from the previous tick; previousStatus is updated
                        // only after this call.
                        publisherFactory.SetConnectionStatus(conn, previousStatus, logger);
                        // Read after ConnectClient, so a connect that changed the status is
                        // recorded here and seen by the Where below.
                        previousStatus = sender.Status;

                        return new
                        {
                            Sender = sender,
                            Conn = conn,
                        };
                    })
                    .Where(a1 => a1.Sender.Status != SenderStatus.Disconnected)
                    .Select(a => a.Conn)
                    .Catch<ConnectionParameter, Exception>(ex =>
                    {
                        // Any exception ends polling: the message is reported as connection
                        // status, and Never keeps the stream open but silent, so it neither
                        // completes nor fails.
                        publisherFactory.SetConnectionStatus(conn, ex.Message, logger);
                        logger?.Write(LogLevel.Error, "createSingleConnection",
                          $" failed {conn.AddressMasked}", ex);
                        return Observable.Never<ConnectionParameter>();
                    })
                    .DistinctUntilChanged()
                    .Log(logger, "single_connection_distinct", LogLevel.Debug, (Func<ConnectionParameter, int, bool>)null,
                        arg => $"{arg.AddressMasked?.ToString()} name: {arg.Name}");
        }

        /// <summary>
        /// Writers that share a MessageParameter share one subscription observable, and each sample
        /// with data is encoded once for every writer in that group.
        /// </summary>
        private static IObservable<DataSetMessage> CreateDataSetMessagesStream(
          WriterGroupParameter writerGroupParameter,
          PublishedDataSetDefinition dataSetDefinition,
          ConnectionParameter connection,
          IScheduler scheduler,
          IPublisherFactory publisherFactory,
          IMessageEncoder messageEncoder,
          IRxLogger logger = null)
        {
            PublishedDataSetDefinition ds = dataSetDefinition;

            return writerGroupParameter.Writers
                .GroupBy(wp => wp.MessageParameter)
                .Select(gr => publisherFactory.CreateSubscriptionObservable(ds, connection, scheduler, logger)
                    .Log(logger, "afterCreateSubscriptionObservable", LogLevel.Trace,
                        (Func<DataSetSample, int, bool>)null, d => d.DataSetDefinition.Name)
                    .SetKeyFrameFlag(gr.Key.KeyFrameCount, writerGroupParameter.PublishingInterval, scheduler)
                    .Where(sample => sample.HasData)
                    .SelectMany(sample => gr.Select(w =>
                        messageEncoder.EncodeDataSetMessage(sample, w.WriterId, writerGroupParameter.HasDataSetHeader,
                            w.MessageParameter, w.TransportParameter))))
                .Merge()
                .Do(message => { },
                    ex => logger?.Write(LogLevel.Error, "createDataSetMessagesError",
                        " for dataSet " + dataSetDefinition.Name + "!", ex))
                .RetryWithDelay(TimeSpan.FromSeconds(10), scheduler);
        }

        /// <summary>
        /// One encoder per connection serves all writer groups. Within each writer group, messages
        /// are split by TransportParameter so that each queue gets its own sequence numbers,
        /// buffering and keep-alive.
        /// </summary>
        public static IObservable<NetworkMessage> CreateObservableForDataSet(
          this PublishedDataSetDefinition dataSetDefinition,
          IScheduler scheduler,
          IPublisherFactory publisherFactory,
          PubSubConnectionDefinition conn,
          IRxLogger logger = null)
        {
            IMessageEncoder messageEncoder = publisherFactory.GetEncoder(conn.ConnectionParameter);

            return conn.WriterGroups
                .Select(wgPar =>
                    CreateDataSetMessagesStream(wgPar, dataSetDefinition, conn.ConnectionParameter, scheduler,
                            publisherFactory, messageEncoder, logger)
                        .Log(logger, "messagesStream created.", LogLevel.Trace,
                            (Func<DataSetMessage, int, bool>)null, d => "WriterId: " + d.DataSetWriterId)
                        .GroupBy(message => message.TransportParameter)
                        .SelectMany(transportGrp => transportGrp
                            .IncrementSequenceNumber()
                            .Log(logger, "msg_" + conn.ConnectionParameter.Address.Host, LogLevel.Trace,
                                (Func<DataSetMessage, int, bool>)null,
                                m => DescribeMessage(conn.ConnectionParameter, m))
                            .CollectMessages(wgPar.PublishingInterval, scheduler, logger)
                            .Log(logger, "buffer_" + conn.ConnectionParameter.Address.Host + "_" + transportGrp.Key.QueueName,
                                LogLevel.Trace, (Func<IList<DataSetMessage>, int, bool>)null,
                                list => $"{list.Count} msgs")
                            .KeepAlive<IList<DataSetMessage>>(wgPar.KeepAliveTime, new List<DataSetMessage>(), scheduler)
                            .SelectMany(messages =>
                                messageEncoder.EncodeNetworkMessage(messages, conn.ConnectionParameter, wgPar, transportGrp.Key)))
                        .Log(logger, "send_" + conn.ConnectionParameter.Address.Host, LogLevel.Trace,
                            (Func<NetworkMessage, int, bool>)null,
                            message => $"{message.Parameter.QueueName}:{message.Payload.Length} bytes"))
                .Merge();
        }

        /// <summary>
        /// Flattens (data set, connection) pairs and drops disabled connections. Pairs are then
        /// grouped by ConnectionParameter, so all data sets on one connection share a single status
        /// poll.
        /// </summary>
        public static IObservable<NetworkMessage> CreateConnectionDrivenDataStream(
          this IEnumerable<PublishedDataSetDefinition> dataSetDefinitions,
          IScheduler scheduler,
          IPublisherFactory publisherFactory,
          TimeSpan interval,
          IRxLogger logger)
        {
            return dataSetDefinitions
                .SelectMany(definition => definition.Connections.Select(connParam => new
                {
                    connParam,
                    data = definition,
                }))
                .Where(a => !a.connParam.ConnectionParameter.IsDisabled)
                .GroupBy(args => args.connParam.ConnectionParameter)
                .Select(connectionGroup =>
                    Observable
                        .Repeat(
                            CreateSingleConnectionStream(connectionGroup.Key,
                                  interval,
                                  scheduler,
                                  publisherFactory,
                                  logger)
                                .SelectMany(connection =>
                                    connectionGroup
                                        .Select(connParamDataSetDefinition =>
                                            CreateObservableForDataSet(connParamDataSetDefinition.data,
                                                scheduler,
                                                publisherFactory,
                                                connParamDataSetDefinition.connParam,
                                                logger))
                                        .Merge())
                                .Do(m => publisherFactory.GetMessageSender(m.ConnectionParameter).Send(m))
                                .TakeWhile(m => publisherFactory.GetMessageSender(m.ConnectionParameter).Status != SenderStatus.Disconnected)))
                .ToList()
                .Merge();
        }

        /// <summary>
        /// Each start event opens its own config-driven pipeline. Each config-changed item replaces
        /// the previous data stream through Switch, which disposes the old one.
        /// </summary>
        public static IObservable<NetworkMessage> CreatePublisherStream(
          this IObservable<EventArgs> start,
          TimeSpan interval,
          Func<IEnumerable<PublishedDataSetDefinition>> getDataSets,
          IScheduler scheduler,
          IPublisherFactory publisherFactory,
          IRxLogger logger = null)
        {
            return start
                .SelectMany(e => publisherFactory
                    .CreateConfigChangedObservable(ObjectIds.PublishSubscribe)
                    .Do(ea =>
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("CreatePublisherStream Init");
                        // Persistence is reset and caches are cleared before the new stream is
                        // built, so it creates new senders and data sources.
                        FileTransfer.TransmissionPersistence.File.Reset();
                        FileTransfer.TransmissionPersistence.TriggeredFile.Reset();
                        publisherFactory.ClearDataSourcesCash();
                        publisherFactory.ClearSenderCash();
                    })
                    .Select(x => CreateConnectionDrivenDataStream(
                        getDataSets.Invoke().Where(d => d != null), scheduler, publisherFactory, interval, logger))
                    .Switch())
                .Finally(() =>
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("CreateConnectionDrivenDataStream CleanUp");
                    publisherFactory.ClearDataSourcesCash();
                    publisherFactory.ClearSenderCash();
                });
        }

        /// <summary>
        /// Sorts changes by effective timestamp and cuts a new group whenever a node repeats inside
        /// the current group or the gap to the previous change exceeds half the sampling interval.
        /// For example, with half = 50 ms and A@0, B@30, A@40, C@120, the groups are {A,B}, {A} and
        /// {C}. Empty input yields one empty list.
        /// </summary>
        public static IEnumerable<IList<DataChange>> GroupBySamplingInterval(
          this IEnumerable<DataChange> changes,
          double minSamplingInterval = -1)
        {
            List<IList<DataChange>> source = new List<IList<DataChange>>();
            Dictionary<NodeId, DataChange> dictionary = new Dictionary<NodeId, DataChange>();
            DataChange[] array =
              changes as DataChange[] ?? changes.ToArray<DataChange>();
            // A non-positive minSamplingInterval means the interval is taken from the changes' own
            // monitored items.
            double halfInteval = minSamplingInterval <= 0.0
              ? array.GetMinCurrentSamplingInterval() / 2.0
              : minSamplingInterval / 2.0;
            DataChange dataChange1 = null;
            foreach (DataChange change in array.OrderBy<DataChange, DateTime>(new Func<DataChange, DateTime>(Timestamp)))
            {
                TimeSpan timeSpan = TimeSpan.Zero;
                if (dataChange1 != null)
                    timeSpan = Timestamp(change) - Timestamp(dataChange1);
                if (dictionary.ContainsKey(change.MonitoredItem.NodeId) ||
                    timeSpan.TotalMilliseconds > halfInteval)
                {
                    source.Add(dictionary.Values.ToList<DataChange>());
                    // Clearing here keeps the Add below from ever meeting a duplicate NodeId.
                    dictionary.Clear();
                }

                dataChange1 = change;
                dictionary.Add(change.MonitoredItem.NodeId, change);
            }

            // The last open group is always added, even when it is empty.
            source.Add(dictionary.Values.ToList<DataChange>());
            return source;
        }

        public static IObservable<DataSetMessage> IncrementSequenceNumber(
          this IObservable<DataSetMessage> observable)
        {
            // Overwrites SequenceNumber on the message object itself with its index in this
            // subscription, starting at 0.
            return observable.Select((message, i) =>
            {
                message.SequenceNumber = (uint)i;
                return message;
            });
        }

        /// <summary>
        /// Flags samples as key frames on a period of keyFrameCount publishing intervals, for
        /// example 5 × 200 ms = 1 s. A count of 0 or a zero interval leaves samples unchanged.
        /// </summary>
        public static IObservable<DataSetSample> SetKeyFrameFlag(
          this IObservable<DataSetSample> observable,
          uint keyFrameCount,
          TimeSpan publishingInterval,
          IScheduler scheduler)
        {
            if (keyFrameCount == 0U || publishingInterval.Equals(TimeSpan.Zero))
                return observable;
            return observable.Publish<DataSetSample, DataSetSample>((Func<IObservable<DataSetSample>, IObservable<DataSetSample>>)(xs =>
            {
                TimeSpan timeout = TimeSpan.FromTicks((long)keyFrameCount * publishingInterval.Ticks);
                // ReplayAfterTimeOut's output is cloned before being flagged, so setting
                // IsKeyFrame does not change the sample instance that the main branch also emits.
                IObservable<DataSetSample> observable1 = xs.ReplayAfterTimeOut(timeout, scheduler)
                  .Select<DataSetSample, DataSetSample>((Func<DataSetSample, DataSetSample>)(sample => (DataSetSample)sample.Clone()))
                  .Do<DataSetSample>((Action<DataSetSample>)(sample => sample.IsKeyFrame = true));
                return xs.Window<DataSetSample>(timeout, scheduler)
                  .SelectMany<IObservable<DataSetSample>, DataSetSample>((Func<IObservable<DataSetSample>, IObservable<DataSetSample>>)(win => win.Select<DataSetSample, DataSetSample>((Func<DataSetSample, int, DataSetSample>)((sample, i) =>
                  {
                      // The first sample in each window is a key frame, and with keyFrameCount 1
                      // every sample is.
                      sample.IsKeyFrame = i == 0 || keyFrameCount == 1U;
                      return sample;
                  }))))
                  .Merge<DataSetSample>(observable1);
            }));
        }

        /// <summary>
        /// The minimum interval is computed once, from the configured monitored items, when the
        /// operator is built, and every batch is grouped with that same value.
        /// </summary>
        public static IObservable<IEnumerable<IEnumerable<DataChange>>> SplitToSingleDataSets(
          this IObservable<IEnumerable<DataChange>> observable,
          [NotNull] IEnumerable<MonitoredItem> monitoredItems)
        {
            if (monitoredItems == null)
                throw new ArgumentNullException(nameof(monitoredItems));
            // The helper always returns a positive value, so GroupBySamplingInterval uses it
            // rather than deriving an interval from each batch.
            double min = monitoredItems.GetMinCurrentSamplingInterval();
            return observable.Select<IEnumerable<DataChange>, IEnumerable<IList<DataChange>>>((Func<IEnumerable<DataChange>, IEnumerable<IList<DataChange>>>)(changes => changes.GroupBySamplingInterval(min)));
        }

        /// <summary>
        /// Returns the earliest and latest effective timestamps; Min and Max throw on an empty
        /// list.
        /// </summary>
        public static Tuple<DateTime, DateTime> TimeRange(
          this IList<DataChange> changes)
        {
            return new Tuple<DateTime, DateTime>(changes.Min<DataChange, DateTime>((Func<DataChange, DateTime>)(change => Timestamp(change))), changes.Max<DataChange, DateTime>((Func<DataChange, DateTime>)(change => Timestamp(change))));
        }

        private static DateTime Timestamp(DataChange change)
        {
            // A SourceTimestamp of DateTime.MinValue counts as unset, and the server timestamp is
            // used instead.
            return change.Value.SourceTimestamp == DateTime.MinValue
              ? change.Value.ServerTimestamp
              : change.Value.SourceTimestamp;
        }

        /// <summary>
        /// Returns the smallest positive effective interval, taking CurrentSamplingInterval when it
        /// is positive and SamplingInterval otherwise. For example, items with (0, 250) and (500,
        /// 1000) give 250. Null, empty or non-positive results fall back to 100.
        /// </summary>
        internal static double GetMinCurrentSamplingInterval(
          this IEnumerable<MonitoredItem> monitoredItems)
        {
            if (monitoredItems == null)
                return 100.0;
            MonitoredItem[] array =
              monitoredItems as MonitoredItem[] ?? monitoredItems.ToArray<MonitoredItem>();
            if (!array.Any<MonitoredItem>())
                return 100.0;
            double val2_1 = array.Min<MonitoredItem>((Func<MonitoredItem, double>)(item =>
                item.CurrentSamplingInterval <= 0.0
                    ? item.SamplingInterval
                    : item.CurrentSamplingInterval));
            return val2_1 > 0.0 ? val2_1 : 100.0;
        }

        /// <summary>
        /// Runs the item-based overload on the monitored item behind each change.
        /// </summary>
        internal static double GetMinCurrentSamplingInterval(
          this IEnumerable<DataChange> changes)
        {
            return changes.Select<DataChange, MonitoredItem>((Func<DataChange, MonitoredItem>)(c => (MonitoredItem)c.MonitoredItem)).GetMinCurrentSamplingInterval();
        }

        /// <summary>
        /// Builds trace text as host-queue -&gt; message # content mask.
        /// </summary>
        internal static string DescribeMessage(ConnectionParameter con, DataSetMessage message)
        {
            return con.Address.Host + "-" + message.TransportParameter.QueueName + " -> " +
                   $"{message} # {message.MessageParameter.DataSetMessageContentMask}";
        }

        /// <summary>
        /// The handler is attached when the stream is subscribed and removed when it is disposed,
        /// and each event yields its DataChanges list.
        /// </summary>
        public static IObservable<IList<DataChange>> ToDataChangedObservable(
          this IOpcSubscription subscription,
          IScheduler scheduler)
        {
            return Observable
                .FromEventPattern<DataChangedEventArgs>(h => subscription.DataChanged += h,
                  h => subscription.DataChanged -= h,
                  scheduler)
                .Select(pattern => pattern.EventArgs.DataChanges);
        }

        /// <summary>
        /// Same pattern as the data-change stream, exposing each event's Events list.
        /// </summary>
        public static IObservable<IList<NewEvent>> ToEventsObservable(
          this IOpcSubscription subscription,
          IScheduler scheduler)
        {
            return Observable
                .FromEventPattern<NewEventsEventArgs>(h => subscription.NewEvents += h,
                  h => subscription.NewEvents -= h,
                  scheduler)
                .Select(pattern => pattern.EventArgs.Events);
        }

        /// <summary>
        /// Treats definitions as equal when their NodeIds are equal. Two definitions without a
        /// NodeId, including null definitions, compare equal, and their hash of 0 stays consistent
        /// with that.
        /// </summary>
        internal sealed class PublishedDataSetByNodeIdComparer : EqualityComparer<PublishedDataSetDefinition>
        {
            private static PublishedDataSetByNodeIdComparer _instance;

            /// <summary>
            /// The property initializer runs once, so Comp always returns the same instance.
            /// </summary>
            public static IEqualityComparer<PublishedDataSetDefinition> Comp { get; } =
                _instance ?? (_instance = new PublishedDataSetByNodeIdComparer());

            public override bool Equals(PublishedDataSetDefinition x, PublishedDataSetDefinition y)
            {
                if (x?.NodeId == null && y?.NodeId == null)
                    return true;
                if (x?.NodeId == null || y?.NodeId == null)
                    return false;
                return x.NodeId.Equals(y.NodeId);
            }

            public override int GetHashCode(PublishedDataSetDefinition obj)
            {
                return obj?.NodeId?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// Null definitions are handled before their NodeIds are compared, and null NodeIds hash to
        /// 0.
        /// </summary>
        internal sealed class PublishedConfigurationComparer : EqualityComparer<PublishedConfigurationDefinition>
        {
            public static PublishedConfigurationComparer Instance = new PublishedConfigurationComparer();

            public override bool Equals(PublishedConfigurationDefinition x, PublishedConfigurationDefinition y)
            {
                if (x == null && y == null)
                    return true;
                if (x == null || y == null)
                    return false;
                return x.NodeId.Equals(y.NodeId);
            }

            public override int GetHashCode(PublishedConfigurationDefinition obj)
            {
                return obj?.NodeId?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// Same NodeId equality as the configuration comparer; callers create their own instances,
        /// since no shared one is exposed.
        /// </summary>
        internal sealed class PublishedVariableByNodeIdComparer : EqualityComparer<PublishedVariableDefinition>
        {
            public override bool Equals(PublishedVariableDefinition x, PublishedVariableDefinition y)
            {
                if (x == null && y == null)
                    return true;
                if (x == null || y == null)
                    return false;
                return x.NodeId.Equals(y.NodeId);
            }

            public override int GetHashCode(PublishedVariableDefinition obj)
            {
                return obj?.NodeId?.GetHashCode() ?? 0;
            }
        }
    }
}
