/*
 * Declares the per-connection services a publisher obtains: encoders and senders, a stream of
 * samples for a published dataset, a signal when configuration under a node changes, connection
 * status updates and clearing of cached senders and data sources.
 */
namespace Landalia.OpcUaPublisher
{
    using System;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using Core.Configuration;
    using Core.DataSetMessage;
    using Core.Protocol;
    using Landalia.Reactive.Logger;
    using NormeTra.UaBase;

    public interface IPublisherFactory
    {
        void ClearSenderCash();
        void ClearDataSourcesCash();
        IObservable<Unit> CreateConfigChangedObservable(NodeId source);

        IObservable<DataSetSample> CreateSubscriptionObservable(PublishedDataSetDefinition dataSet, ConnectionParameter connection,
            IScheduler scheduler, IRxLogger logger);

        IMessageEncoder GetEncoder(ConnectionParameter connection);
        IMessageSender GetMessageSender(ConnectionParameter connection);
        /// <summary>
        /// One overload records status from the sender's previous status, the other from an error
        /// message.
        /// </summary>
        void SetConnectionStatus(ConnectionParameter connection, SenderStatus previousStatus, IRxLogger logger);
        void SetConnectionStatus(ConnectionParameter connection, string errorMessage, IRxLogger logger);
    }
}
