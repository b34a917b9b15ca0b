using System;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.Wrapper
{
    /// <summary>
    /// A monitored opc subscription.
    /// </summary>
    public interface IOpcSubscription : IDisposable
    {
        /// <summary>
        /// Occurs when data changs are received from the server.
        /// </summary>
        event EventHandler<DataChangedEventArgs> DataChanged;

        /// <summary>
        /// Occurs when a missing sequence number in the notfication 
        /// message primitive service was detected.
        /// </summary>
        event EventHandler<MissingSequenceNumberEventArgs> MissingSequenceNumber;

        /// <summary>
        /// Occurs when events are received from the server.
        /// </summary>
        event EventHandler<NewEventsEventArgs> NewEvents;

        /// <summary>
        /// Occurs when a notification message was received.
        /// </summary>
        event EventHandler<NotificationMessageReceivedEventArgs> NotificationMessageReceived;

        /// <summary>
        /// Occurs when a subscription was recreated by the stack after its lifetime expired.
        /// </summary>
        event EventHandler<SubscriptionRecreatedEventArgs> Recreated;

        /// <summary>
        /// Occurs when subscription status changes or when
        /// a publish operation for the subscription has timed out.
        /// </summary>
        event EventHandler<SubscriptionStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// The current lifetime.
        /// </summary>
        /// <value>The current lifetime.</value>
        double CurrentLifetime { get; }

        /// <summary>
        /// The current maximum keep alive time.
        /// </summary>
        /// <value>The current maximum keep alive time.</value>
        double CurrentMaxKeepAliveTime { get; }

        /// <summary>
        /// The current publishing enabled mode.
        /// </summary>
        /// <value><c>true</c> if the publishing mode is enabled; otherwise, <c>false</c>.</value>
        bool CurrentPublishingEnabled { get; }

        /// <summary>
        /// The current publishing interval.
        /// </summary>
        /// <value>The current publishing interval.</value>
        double CurrentPublishingInterval { get; }

        /// <summary>
        /// The default settings used for requests sent to the server.
        /// </summary>
        /// <value>The default settings used for requests sent to the server.</value>
        RequestSettings DefaultRequestSettings { get; set; }

        /// <summary>
        /// The default value for the timestamps to return parameter.
        /// </summary>
        /// <value>The default value for the timestamps to return parameter.</value>
        TimestampsToReturn DefaultTimestampsToReturn { get; set; }

        /// <summary>
        /// The lifetime.
        /// </summary>
        /// <value>The lifetime.</value>
        double Lifetime { get; set; }

        /// <summary>
        /// The maximum keep alive time.
        /// </summary>
        /// <value>The maximum keep alive time.</value>
        double MaxKeepAliveTime { get; set; }

        /// <summary>
        /// The monitored items in the subscription.
        /// </summary>
        /// <value>The monitored items in the subscription.</value>
        MonitoredItem[] MonitoredItems { get; }

        /// <summary>
        /// The publishing enabled mode.
        /// </summary>
        /// <value><c>true</c> if the publishing mode is enabled; otherwise, <c>false</c>.</value>
        bool PublishingEnabled { get; set; }

        /// <summary>
        /// The publishing interval in milliseconds
        /// </summary>
        /// <value>The publishing interval.</value>
        double PublishingInterval { get; set; }

        /// <summary>
        /// The session that the subscription is in.
        /// </summary>
        /// <value>The session.</value>
        IOpcSession Session { get; }

        /// <summary>
        /// The subscription id.
        /// </summary>
        /// <value>The subscription id.</value>
        uint SubscriptionId { get; set; }

        #region Methods
        #region Public Methods

        /// <summary>
        /// Creates a new subscription in the server.
        /// </summary>
        void Create();

        /// <summary>
        /// Creates a new subscription in the server.
        /// </summary>
        /// <param name="settings">The settings used for the request.</param>
        void Create(RequestSettings settings);

        /// <summary>
        /// Creates new monitored items in the server.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <returns>
        /// The status codes for each of the items to be created.
        /// </returns>
        List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems);

        /// <summary>
        /// Creates new monitored items in the server.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The settings used for the request.</param>
        /// <returns>
        /// The status codes for each of the items to be created.
        /// </returns>
        List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems,
            RequestSettings settings);

        /// <summary>
        /// Creates new monitored items in the server.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The settings used for the request.</param>
        /// <returns>
        /// The status codes for each of the items to be created.
        /// </returns>
        List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems,
            TimestampsToReturn timestampsToReturn, RequestSettings settings);

        /// <summary>
        /// Deletes the subscriptions from the server.
        /// </summary>
        void Delete();

        /// <summary>
        /// Deletes the subscriptions from the server.
        /// </summary>
        /// <param name="settings">The settings used for the request.</param>
        void Delete(RequestSettings settings);

        /// <summary>
        /// Modifies the subscription parameters in the server.
        /// </summary>
        void Modify();

        /// <summary>
        /// Modifies the subscription parameters in the server.
        /// </summary>
        /// <param name="settings">The settings used for the request.</param>
        void Modify(RequestSettings settings);

        #endregion
        #endregion
    }
}
