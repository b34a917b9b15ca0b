namespace NormeTra.UaClient
{
    #region Using Directives

    using System;
    using System.Threading;
    using System.Collections;
    using System.Collections.Generic;
    using NormeTra.UaBase;
    using TraceStackSession = NormeTra.UaBase.TraceBase<NormeTra.UaClient.TraceClientModuleInfo>;
    using TraceStackTransport = NormeTra.UaBase.TraceBase<NormeTra.UaBase.TraceStackModuleInfo>;

    #endregion

    /// <summary>
    /// Provides access to a subscription on the server.
    /// </summary>
    public class Subscription
    {
        #region Private Members
        
        /// <summary>
        /// The state of the subscription.
        /// </summary>
        private enum State
        {
            /// <summary>
            /// The subscription is deleted.
            /// </summary>
            Deleted = 0,

            /// <summary>
            /// The subscription is created.
            /// </summary>
            Created = 1,

            /// <summary>
            /// The subscription is in a error state.
            /// </summary>
            Error = 2
        }

        /// <summary>
        /// The format version used for saving the settings.
        /// </summary>
        private enum SubscritionBinaryFormatVersion
        {
            /// <summary>
            /// The version released in 2.5.1.
            /// </summary>
            Version_2_5_1 = 0,

            /// <summary>
            /// The version released in 2.5.3.
            /// </summary>
            Version_2_5_3 = 1,

            /// <summary>
            /// The version used internally
            /// </summary>
            NotReleased = 2
        }

        /// <summary>
        /// An async result for ModifySubscription operations.
        /// </summary>
        private class ModifyAsyncResult : AsyncResultBase
        {
            public ModifyAsyncResult(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The optional settings that governs how the request is made.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }

            /// <summary>
            /// Whether the publishing mode for the monitored item was updated.
            /// </summary>
            public bool UpdatePublishingEnabled { get; set; }

            /// <summary>
            /// The publishing mode for the monitored item.
            /// </summary>
            public bool PublishingEnabled { get; set; }
        }

        /// <summary>
        /// The state used to republish messages after a transfer.
        /// </summary>
        private class TransferCallbackData : AsyncResultBase
        {
            public TransferCallbackData(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }
         
            /// <summary>
            /// The Session to use for the request.
            /// </summary>
            public Session Session { get; set; }

            /// <summary>
            /// The optional settings that governs how the request is made.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }

            /// <summary>
            /// The list of available Sequence Numbers to Republish
            /// </summary>
            public List<UInt32> AvailableSequenceNumbers { get; set; }
            
            /// <summary>
            /// The current Index to republish
            /// </summary>
            public int Index { get; set; }
        }

        /// <summary>
        /// An async result for CreateMonitoredItems operations.
        /// </summary>
        private class CreateMonitoredItemsAsyncResult : AsyncResultBase
        {
            public CreateMonitoredItemsAsyncResult(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The Session to use for the request.
            /// </summary>
            public Session Session { get; set; }
            
            /// <summary>
            /// The timestamps that should be returned.
            /// </summary>
            public TimestampsToReturn TimestampsToReturn { get; set; }

            /// <summary>
            /// The optional settings that governs how the request is made.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }
            
            /// <summary>
            /// The monitored items to create.
            /// </summary>
            public IList<MonitoredItem> MonitoredItems { get; set; }
            
            /// <summary>
            /// The results of the request.
            /// </summary>
            public List<StatusCode> Results { get; set; }
            
            /// <summary>
            /// The overall request being processed.
            /// </summary>
            internal int CurrentCreateMonitoredItemsCall { get; set; }

            /// <summary>
            /// The overall request being processed.
            /// </summary>
            internal List<List<StatusCode>> CreateMonitoredItemsResults { get; set; }

            /// <summary>
            /// The overall request being processed.
            /// </summary>
            internal int ExpectedCreateMonitoredItemsCalls { get; set; }
            
            /// <summary>
            /// The overall request being processed.
            /// </summary>
            internal int CreateMonitoredItemsCalls { get; set; }
        }
        
        /// <summary>
        /// An async result for SetTriggering operation.
        /// </summary>
        private class SetTriggeringAsyncResult : AsyncResultBase
        {
            public SetTriggeringAsyncResult(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The Session to use for the request.
            /// </summary>
            public Session Session { get; set; }
            
            /// <summary>
            /// The optional settings that governs how the request is made.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }
            
            /// <summary>
            /// The triggering monitored item.
            /// </summary>
            public MonitoredItem TriggeringItem { get; set; }

            /// <summary>
            /// The monitored items linked by the triggering item.
            /// </summary>
            public IList<MonitoredItem> LinksToAdd { get; set; }
            
            /// <summary>
            /// The monitored items that should not be linked to the triggering item.
            /// </summary>
            public IList<MonitoredItem> LinksToRemove { get; set; }
            
            /// <summary>
            /// The results of the request.
            /// </summary>
            public SetTriggeringResult Result { get; set; }
        }
        
        /// <summary>
        /// An async result for Republish operation.
        /// </summary>
        private class RepublishAsyncResult : AsyncResultBase
        {
            public RepublishAsyncResult(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The Session to use for the request.
            /// </summary>
            public Session Session { get; set; }
            
            /// <summary>
            /// The optional settings that governs how the request is made.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }
            
            /// <summary>
            /// The sequence number of the requested notification message.
            /// </summary>
            public uint RetransmitSequenceNumber { get; set; }
            
            /// <summary>
            /// The notification message.
            /// </summary>
            public NotificationMessage Message { get; set; }
        }
        #endregion

        #region Private Fields

        private Session m_session;
        private uint m_subscriptionId;
        private State m_state;
        private Dictionary<uint, MonitoredItem> m_monitoredItemsByClientHandle;
        private MonitoredItem[] m_monitoredItems; // used as a cache.
        private Dictionary<MonitoredItem, List<MonitoredItem>> m_links;
        private Timer m_watchdogTimer;
        private long m_lastPublishReceived;
        private uint m_lastNumberInSequence;
        private bool m_lastNotificationWasKeepAlive;
        private uint m_largestSequenceNumber;
        private List<uint> m_availableSequenceNumbers;
        private List<uint> m_confirmedSequenceNumbers;
        private int m_itemCounter;
        private object m_lock = new object();
        #endregion
        
        #region Constructors & Destructor
        /// <summary>
        /// Initializes the subscription with with the default publishing rate
        /// and requesting hourly keep alive messages.
        /// </summary>
        /// <param name="session">The session.</param>
        public Subscription(Session session)
        {
            m_session = session;
            m_monitoredItemsByClientHandle = new Dictionary<uint, MonitoredItem>();
            m_monitoredItems = new MonitoredItem[0];
            PublishingEnabled = true;
            PublishingInterval = 500;
            // The lifetime defaults to the session's revised timeout and the keep-alive to half
            // the session watchdog timeout, both in milliseconds.
            Lifetime = session.RevicedSessionTimeout;
            MaxKeepAliveTime = session.WatchdogTimeout/2d;
            DefaultRequestSettings = session.DefaultRequestSettings;
            m_lastNotificationWasKeepAlive = false;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the session that owns the subscription.
        /// </summary>
        /// <value>The session.</value>
        public Session Session
        {
            get { return m_session; }
        }
        
        /// <summary>
        /// Gets the status information for the subscription.
        /// </summary>
        /// <value>
        /// The connection status.
        /// </value>
        public SubscriptionConnectionStatus ConnectionStatus { get; private set; }

        /// <summary>
        /// Gets the subscription identification number.
        /// </summary>
        /// <value>The subscription id.</value>
        public uint SubscriptionId
        {
            get { return m_subscriptionId; }
            set { m_subscriptionId = value; }
        }

        /// <summary>
        /// Gets or sets custom data associated with the subscription.
        /// </summary>
        /// <value>The user data.</value>
        public object UserData { get; set; }

        /// <summary>
        /// Gets or sets the timestamps to return.
        /// </summary>
        /// <value>The timestamps to return.</value>
        public TimestampsToReturn DefaultTimestampsToReturn { get; set; }

        /// <summary>
        /// Gets or sets the default request settings.
        /// </summary>
        /// <value>The default request settings.</value>
        public RequestSettings DefaultRequestSettings { get; set; }

        #region Subscription Parameters
        /// <summary>
        /// Gets the result the publishing interval setting.
        /// </summary>
        /// <value>The requested publishing interval.</value>
        public double PublishingInterval { get; set; }
        
        /// <summary>
        /// Gets the current publishing interval.
        /// </summary>
        /// <value>The current publishing interval.</value>
        public double CurrentPublishingInterval { get; internal set; }

        /// <summary>
        /// Gets or sets the lifetime.
        /// </summary>
        /// <value>The requested lifetime assigned to the Subscription.</value>
        public double Lifetime { get; set; }
        
        /// <summary>
        /// Gets the current lifetime assigned to the subscription.
        /// </summary>
        /// <value>The lifetime assigned to the subscription.</value>
        public double CurrentLifetime { get; internal set; }
        
        /// <summary>
        /// Gets or sets the maximum time that should elapse
        /// before the server sends a keep alive if there is no data.
        /// </summary>
        /// <value>The requested max keep alive time.</value>
        public double MaxKeepAliveTime { get; set; }
        
        /// <summary>
        /// Gets the max keep alive time assigned to the subscription.
        /// </summary>
        /// <value>The current max keep alive time.</value>
        public double CurrentMaxKeepAliveTime { get; internal set; }
        
        /// <summary>
        /// Gets the maximum number of notifications that can be sent per publish.
        /// </summary>
        /// <value>The maximum number of notification per request.</value>
        public uint MaxNotificationsPerPublish { get; set; }
        
        /// <summary>
        /// Gets the maximum number of notifications assigned to the subscription.
        /// </summary>
        /// <value>The maximum number of notification sent per request.</value>
        public uint CurrentMaxNotificationsPerPublish { get; internal set; }
        
        /// <summary>
        /// Gets the publishing enabled state assigned to the subscription.
        /// </summary>
        /// <value>When publishing is enabled the server will immediately
        /// send the subscription is created.</value>
        public bool PublishingEnabled { get; set; }
        
        /// <summary>
        /// Gets the publishing enabled state assigned to the subscription.
        /// </summary>
        /// <value>When publishing is enabled the server will immediately
        /// send the subscription is created.</value>
        public bool CurrentPublishingEnabled { get; internal set; }
        
        /// <summary>
        /// Gets or sets the priority assigned to subscription.
        /// </summary>
        /// <value>The priority relative to other subscriptions on the same session.</value>
        public byte Priority { get; set; }
        
        /// <summary>
        /// Gets the priority assigned to subscription.
        /// </summary>
        /// <value>The priority assigned by the server.</value>
        public byte CurrentPriority { get; internal set; }
        #endregion

        /// <summary>
        /// Gets the current monitored items.
        /// </summary>
        /// <value>The monitored items.</value>
        public MonitoredItem[] MonitoredItems {
            get { return m_monitoredItems; }
        }
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Saves the settings to an encoder.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public virtual void Save(IEncoder encoder)
        {
            lock (m_lock)
            {
                encoder.PushNamespace("http://opcfoundation.org/UA/");
                encoder.WriteInt32("DefaultTimestampsToReturn", (int)DefaultTimestampsToReturn);
                encoder.WriteDouble("PublishingInterval", PublishingInterval);
                encoder.WriteDouble("Lifetime", Lifetime);
                encoder.WriteDouble("MaxKeepAliveTime", MaxKeepAliveTime);
                encoder.WriteUInt32("MaxNotificationsPerPublish", MaxNotificationsPerPublish);
                encoder.WriteByte  ("Priority", Priority);
                encoder.WriteBoolean("PublishingEnabled", PublishingEnabled);
                encoder.PopNamespace();
            }
        }

        /// <summary>
        /// Loads the settings from a decoder.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public virtual void Load(IDecoder decoder)
        {
            lock (m_lock)
            {
                decoder.PushNamespace("http://opcfoundation.org/UA/");
                DefaultTimestampsToReturn = (TimestampsToReturn)decoder.ReadInt32("DefaultTimestampsToReturn");
                PublishingInterval = decoder.ReadDouble("PublishingInterval");
                Lifetime = decoder.ReadDouble("Lifetime");
                MaxKeepAliveTime = decoder.ReadDouble("MaxKeepAliveTime");
                MaxNotificationsPerPublish = decoder.ReadUInt32("MaxNotificationsPerPublish");
                Priority = decoder.ReadByte("Priority");
                PublishingEnabled = decoder.ReadBoolean("PublishingEnabled");
                decoder.PopNamespace();
            }
        }

        /// <summary>
        /// Saves the settings including the items in the list.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public virtual void SaveAll(BinaryEncoder encoder)
        {
            // The version is written before the settings, and LoadAll reads it back first to
            // choose the format.
            encoder.WriteInt32("FormatVersion", (int)SubscritionBinaryFormatVersion.Version_2_5_3);
            Save(encoder);

            encoder.PushNamespace("http://opcfoundation.org/UA/");
            encoder.WriteUInt32("SubscriptionId", SubscriptionId);
            encoder.WriteDouble("CurrentPublishingInterval", CurrentPublishingInterval);
            encoder.WriteDouble("CurrentLifetime", CurrentLifetime);
            encoder.WriteDouble("CurrentMaxKeepAliveTime", CurrentMaxKeepAliveTime);
            encoder.WriteUInt32("CurrentMaxNotificationsPerPublish", CurrentMaxNotificationsPerPublish);
            encoder.WriteByte("CurrentPriority", CurrentPriority);
            encoder.WriteBoolean("CurrentPublishingEnabled", CurrentPublishingEnabled);
            encoder.WriteInt32("ItemCounter", m_itemCounter);
            encoder.WriteInt32("Count", MonitoredItems.Length);
            encoder.PopNamespace();

            foreach (MonitoredItem monitoredItem in MonitoredItems)
            {
                // A flag before each item tells LoadAll which item type to construct.
                encoder.WriteBoolean("IsDataMonotiredItem", monitoredItem is DataMonitoredItem);
                monitoredItem.SaveAll(encoder);
            }
        }

        /// <summary>
        /// Loads the settings including the items in the list.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public virtual void LoadAll(BinaryDecoder decoder)
        {
            // Loading is allowed only on a subscription not yet created, because it replaces the
            // items and the subscription id.
            CheckInState(State.Deleted);

            int version = decoder.ReadInt32("FormatVersion");

            // Only the 2.5.3 format is accepted. Older data is rejected and newer values are not
            // supported.
            if (version < (int)SubscritionBinaryFormatVersion.Version_2_5_3)
            {
                throw new ArgumentException("The format version of the saved subscription is outdated and is not backward compatible.");
            }

            if (version >= (int)SubscritionBinaryFormatVersion.NotReleased)
            {
                throw new ArgumentException("The format version of the saved subscription is not supported.");
            }
            
            // for version 2.5.3.
            Load(decoder);

            decoder.PushNamespace("http://opcfoundation.org/UA/");
            SubscriptionId = decoder.ReadUInt32("SubscriptionId");
            CurrentPublishingInterval = decoder.ReadDouble("CurrentPublishingInterval");
            CurrentLifetime = decoder.ReadDouble("CurrentLifetime");
            CurrentMaxKeepAliveTime = decoder.ReadDouble("CurrentMaxKeepAliveTime");
            CurrentMaxNotificationsPerPublish = decoder.ReadUInt32("CurrentMaxNotificationsPerPublish");
            CurrentPriority = decoder.ReadByte("CurrentPriority");
            CurrentPublishingEnabled = decoder.ReadBoolean("CurrentPublishingEnabled");
            // The counter is restored so handles generated after loading do not collide with
            // loaded ones.
            m_itemCounter = decoder.ReadInt32("ItemCounter");
            int count = decoder.ReadInt32("Count");
            m_monitoredItems = new MonitoredItem[count];
            decoder.PopNamespace();

            for (int ii = 0; ii < m_monitoredItems.Length; ii++)
            {
                MonitoredItem monitoredItem;
                if(decoder.ReadBoolean("IsDataMonotiredItem"))
                {
                    monitoredItem = new DataMonitoredItem((NodeId)null);
                }
                else
                {
                    monitoredItem = new EventMonitoredItem(null);
                }
                
                m_monitoredItems[ii] = monitoredItem;
                
                monitoredItem.LoadAll(decoder);
                monitoredItem.Subscription = this;                
                // Items are indexed under their saved client handles so notifications can find
                // them after a transfer.
                m_monitoredItemsByClientHandle[monitoredItem.ClientHandle] = monitoredItem;
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Raised when a data changed notification is received for the subscription.
        /// </summary>
        public event DataChangedEventHandler DataChanged;

        /// <summary>
        /// Raised when an events notification is received for the subscription.
        /// </summary>
        public event NewEventsEventHandler NewEvents;
        
        /// <summary>
        /// Raised when the status for the subscription changes.
        /// </summary>
        /// <remarks>
        /// A client using the OPC UA Client Controls would use this method to detect when
        /// a subscription transistions to/from an error state.
        /// 
        /// A client that implements the OPC UA Client API would instead check the Status
        /// property to get the error details. Transfer events generated events generated
        /// by the API are only available if the client application supports the
        /// Recreate method for subscriptions and monitored items.
        /// </remarks>
        public event SubscriptionStatusChangedEventHandler StatusChanged;

        /// <summary>
        /// Raised when a notification message is received for the subscription.
        /// </summary>
        public event NotificationMessageReceivedEventHandler NotificationMessageReceived;

        /// <summary>
        /// Raised when an notification messages that needs to be republished could not be requested.
        /// </summary>
        /// <remarks>
        /// A client using the OPC UA Client Controls would use this method to detect when
        /// acknowledgements are being sent too slowly.
        /// 
        /// A client that implements the OPC UA Client API can republish missing sequence
        /// numbers. Server events generated by the API are only available if the client 
        /// application supports the Recreate method for subscriptions and monitored items.
        /// </remarks>
        public event MissingSequenceNumberEventHandler MissingSequenceNumber;

        /// <summary>
        /// Raised when a subscription is re-created due to a Transfer error.
        /// </summary>
        public event SubscriptionRecreatedEventHandler Recreated;
        #endregion
        
        #region Create Methods
        /// <summary>
        /// Creates a new subscription.
        /// </summary>
        public void Create()
        {
            IAsyncResult result = BeginCreate(null, null, null);
            EndCreate(result);
        }
        
        /// <summary>
        /// Creates a new subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public void Create(RequestSettings settings)
        {
            IAsyncResult result = BeginCreate(settings, null, null);
            EndCreate(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to create a subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginCreate(RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginCreate(SessionId={0})", 
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                CheckInState(State.Deleted);
                
                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription {");
                    TraceStackSession.Data(block, "   PublishingInterval={0}", PublishingInterval);
                    TraceStackSession.Data(block, "   Lifetime={0}", Lifetime);
                    TraceStackSession.Data(block, "   MaxKeepAliveTime={0}", MaxKeepAliveTime);
                    TraceStackSession.Data(block, "   MaxNotificationsPerPublish={0}", MaxNotificationsPerPublish);
                    TraceStackSession.Data(block, "   Priority={0}", Priority);
                    TraceStackSession.Data(block, "   PublishingEnabled={0}", PublishingEnabled);
                    TraceStackSession.Data(block, "   UserData={0}", UserData);
                    TraceStackSession.Data(block, "} Subscription");
                    
                    TraceStackSession.EndDataBlock(block);
                }

                // take the current monitored items so they are created again with the subscription.
                List<MonitoredItem> monitoredItems;
                // The current items are detached so they are created again under the new
                // subscription. New client handles are assigned to them in
                // BeginCreateMonitoredItems.
                lock (m_lock)
                {
                    monitoredItems = new List<MonitoredItem>(m_monitoredItemsByClientHandle.Values);
                    m_monitoredItemsByClientHandle.Clear();
                    m_monitoredItems = new MonitoredItem[0];
                }
                
                // create callback data.
                CreateMonitoredItemsAsyncResult asyncResult = new CreateMonitoredItemsAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.RequestSettings = (settings != null) ? settings : DefaultRequestSettings;
                asyncResult.TimestampsToReturn = DefaultTimestampsToReturn;
                asyncResult.MonitoredItems = monitoredItems;
                asyncResult.AsyncState = userData;

                // send request to the server.
                m_session.BeginCreateSubscription(this, asyncResult.RequestSettings, OnCreateComplete, asyncResult);
                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {
                    TraceStackSession.InterfaceCall("<= Subscription.BeginCreate");
                }
            }
        }

        /// <summary>
        /// Waits for the request to create the subscription.
        /// </summary>
        /// <param name="result">The result.</param>
        public void EndCreate(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndCreate(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndCreate");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginCreateSubscription call completes.
        /// </summary>
        /// <param name="result"></param>
        /// <remarks>
        /// Does not throw because no one is waiting for the response.
        /// </remarks>
        private void OnCreateComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {       
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnCreateComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                
            CreateMonitoredItemsAsyncResult request = (CreateMonitoredItemsAsyncResult)result.AsyncState;
            
            try
            {
                // check any errors.
                m_session.EndCreateSubscription(result);
                
                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription {");
                    TraceStackSession.Data(block, "   SubscriptionId={0}", SubscriptionId);
                    TraceStackSession.Data(block, "   CurrentPublishingInterval={0}", CurrentPublishingInterval);
                    TraceStackSession.Data(block, "   CurrentLifetime={0}", CurrentLifetime);
                    TraceStackSession.Data(block, "   CurrentMaxKeepAliveTime={0}", CurrentMaxKeepAliveTime);
                    TraceStackSession.Data(block, "   CurrentMaxNotificationsPerPublish={0}", MaxNotificationsPerPublish);
                    TraceStackSession.Data(block, "   CurrentPriority={0}", Priority);
                    TraceStackSession.Data(block, "   CurrentPublishingEnabled={0}", PublishingEnabled);
                    TraceStackSession.Data(block, "} Subscription");
                    
                    TraceStackSession.EndDataBlock(block);
                }
                
                // update the subscription status. 
                UpdateStatus(SubscriptionConnectionStatus.Created, StatusCodes.Good);
                
                // the subscription was created successfully so start process publish responses.
                m_session.StartPublishing();
                
                // create the monitored items belonging to the subscription.
                if (request.MonitoredItems.Count > 0)
                {
                    // Items are grouped by their own timestamp setting, because one
                    // CreateMonitoredItems call carries a single TimestampsToReturn value.
                    List<MonitoredItem> monitoredItemsNeither = new List<MonitoredItem>();
                    List<MonitoredItem> monitoredItemsBoth = new List<MonitoredItem>();
                    List<MonitoredItem> monitoredItemsServer = new List<MonitoredItem>();
                    List<MonitoredItem> monitoredItemsSource = new List<MonitoredItem>();
                    List<MonitoredItem> monitoredItemsRequestSettings = new List<MonitoredItem>();

                    foreach (MonitoredItem monitoredItem in request.MonitoredItems)
                    {
                        switch (monitoredItem.TimestampsToReturn)
                        {
                            case TimestampsToReturn.Neither: monitoredItemsNeither.Add(monitoredItem); break;
                            case TimestampsToReturn.Both:    monitoredItemsBoth.Add(monitoredItem); break;
                            case TimestampsToReturn.Server:  monitoredItemsServer.Add(monitoredItem); break;
                            case TimestampsToReturn.Source:  monitoredItemsSource.Add(monitoredItem); break;
                            case TimestampsToReturn.RequestSettings: monitoredItemsRequestSettings.Add(monitoredItem); break;
                        }
                    }

                    // determine the total number of all service calls we expect.
                    if (monitoredItemsNeither.Count > 0)
                    {
                        request.ExpectedCreateMonitoredItemsCalls++;
                    }

                    if (monitoredItemsBoth.Count > 0)
                    {
                        request.ExpectedCreateMonitoredItemsCalls++;
                    }

                    if (monitoredItemsServer.Count > 0)
                    {
                        request.ExpectedCreateMonitoredItemsCalls++;
                    }

                    if (monitoredItemsSource.Count > 0)
                    {
                        request.ExpectedCreateMonitoredItemsCalls++;
                    }

                    if (monitoredItemsRequestSettings.Count > 0)
                    {
                        request.ExpectedCreateMonitoredItemsCalls++;
                    }

                    request.CreateMonitoredItemsResults = new List<List<StatusCode>>();

                    // Each slot stays null until its call completes; completion is detected when
                    // no null slot remains.
                    for (int ii = 0; ii < request.ExpectedCreateMonitoredItemsCalls; ii++)
                    {
                        request.CreateMonitoredItemsResults.Add(null);
                    }

                    // call the service for each request.
                    int ii2 = 1;

                    if (monitoredItemsNeither.Count > 0)
                    {
                        // This only counts the calls started. Each callback takes the next free
                        // result slot from CreateMonitoredItemsCalls as it completes.
                        request.CurrentCreateMonitoredItemsCall = ii2++;
                        BeginCreateMonitoredItems(monitoredItemsNeither, TimestampsToReturn.Neither, request.RequestSettings, OnCreateMonitoredItemsAfterCreateComplete, request);
                    }

                    if (monitoredItemsBoth.Count > 0)
                    {
                        request.CurrentCreateMonitoredItemsCall = ii2++;
                        BeginCreateMonitoredItems(monitoredItemsBoth, TimestampsToReturn.Both, request.RequestSettings, OnCreateMonitoredItemsAfterCreateComplete, request);
                    }

                    if (monitoredItemsServer.Count > 0)
                    {
                        request.CurrentCreateMonitoredItemsCall = ii2++;
                        BeginCreateMonitoredItems(monitoredItemsServer, TimestampsToReturn.Server, request.RequestSettings, OnCreateMonitoredItemsAfterCreateComplete, request);
                    }

                    if (monitoredItemsSource.Count > 0)
                    {
                        request.CurrentCreateMonitoredItemsCall = ii2++;
                        BeginCreateMonitoredItems(monitoredItemsSource, TimestampsToReturn.Source, request.RequestSettings, OnCreateMonitoredItemsAfterCreateComplete, request);
                    }

                    if (monitoredItemsRequestSettings.Count > 0)
                    {
                        request.CurrentCreateMonitoredItemsCall = ii2++;
                        // Items set to RequestSettings are created with the request's
                        // TimestampsToReturn, the DefaultTimestampsToReturn that BeginCreate set.
                        BeginCreateMonitoredItems(monitoredItemsRequestSettings, request.TimestampsToReturn, request.RequestSettings, OnCreateMonitoredItemsAfterCreateComplete, request);
                    }
                }

                // no items to create.    
                else
                {
                    // Without items to create, the operation completes as soon as the subscription
                    // exists.
                    request.OperationCompleted();
                }
            }
            catch (Exception e)
            {
                // save the error for later.
                request.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnCreateComplete");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginCreateMonitoredItems call triggered by BeginCreate completes.
        /// This is required to avoid unnessary requests to the server when no items are present.
        /// This is a special version to avoid the flooding of MonitoredItems to the server.
        /// That's the normal Subscription.Create() use.
        /// </summary>
        // Does not throw because no one is waiting for the response.
        private void OnCreateMonitoredItemsAfterCreateComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {                
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnCreateMonitoredItemsAfterCreateComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                       
            CreateMonitoredItemsAsyncResult request = (CreateMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                List<StatusCode> results = EndCreateMonitoredItems(result);

                // wait until all service calls made by OnCreateComplete have finished before saving a result.
                if (request.ExpectedCreateMonitoredItemsCalls == 1)
                {
                    request.Results = results;
                    request.OperationCompleted();
                }
                else
                {
                    lock (m_lock)
                    {
                        request.CreateMonitoredItemsResults[request.CreateMonitoredItemsCalls++] = results;

                        if (request.Results == null)
                        {
                            request.Results = new List<StatusCode>(new StatusCode[request.MonitoredItems.Count]);
                        }

                        IList<MonitoredItem> partialItems = ((CreateMonitoredItemsAsyncResult)result).MonitoredItems;

                        for (int ii = 0; ii < partialItems.Count; ii++)
                        {
                            request.Results[request.MonitoredItems.IndexOf(partialItems[ii])] = results[ii];
                        }
                    
                        bool complete = true;
                        
                        foreach (List<StatusCode> partialResults in request.CreateMonitoredItemsResults)
                        {
                            if (partialResults == null)
                            {
                                complete = false;
                            }
                        }

                        if (complete)
                        {
                            // Results have been placed at the index of their item in
                            // request.MonitoredItems.
                            request.OperationCompleted();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // save the error for later.
                request.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnCreateMonitoredItemsAfterCreateComplete");
                }
            }
        }
        #endregion

        #region Modify Methods
        /// <summary>
        /// Modifies the subscription.
        /// </summary>
        public void Modify()
        {
            IAsyncResult result = BeginModify(null, null, null);
            EndModify(result);
        }
        
        /// <summary>
        /// Modifies the subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public void Modify(RequestSettings settings)
        {
            IAsyncResult result = BeginModify(settings, null, null);
            EndModify(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to modify the subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginModify(RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {       
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginModify(SubscriptionId={0}, SessionId={1})", 
                    SubscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                CheckInState(State.Created);
                
                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription {");
                    TraceStackSession.Data(block, "   PublishingInterval={0}", PublishingInterval);
                    TraceStackSession.Data(block, "   Lifetime={0}", Lifetime);
                    TraceStackSession.Data(block, "   MaxKeepAliveTime={0}", MaxKeepAliveTime);
                    TraceStackSession.Data(block, "   MaxNotificationsPerPublish={0}", MaxNotificationsPerPublish);
                    TraceStackSession.Data(block, "   Priority={0}", Priority);
                    TraceStackSession.Data(block, "   PublishingEnabled={0}", PublishingEnabled);
                    TraceStackSession.Data(block, "   UserData={0}", UserData);
                    TraceStackSession.Data(block, "} Subscription");
                    
                    TraceStackSession.EndDataBlock(block);
                }
                
                // create async result job.
                ModifyAsyncResult asyncResult = new ModifyAsyncResult(callback, userData, 0);
                
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                // Recorded before the request is sent so the publishing-mode change is detected
                // from the values at call time.
                asyncResult.UpdatePublishingEnabled = (PublishingEnabled != CurrentPublishingEnabled);
                asyncResult.PublishingEnabled = PublishingEnabled;
                
                // modify the subscription.
                m_session.BeginModifySubscription(this, asyncResult.RequestSettings, OnModifyComplete, asyncResult);
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginModify");
                }
            }
        }

        /// <summary>
        /// Waits for the request to modify the subscription.
        /// </summary>
        /// <param name="result">The result.</param>
        public void EndModify(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndModify(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndModify");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginModifySubscription call completes.
        /// </summary>
        // Does not throw because no one is waiting for the response.
        private void OnModifyComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnModifyComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                    
            ModifyAsyncResult request = (ModifyAsyncResult)result.AsyncState;
            
            try
            {
                // check any errors.
                m_session.EndModifySubscription(result);
                
                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription {");
                    TraceStackSession.Data(block, "   CurrentPublishingInterval={0}", PublishingInterval);
                    TraceStackSession.Data(block, "   CurrentLifetime={0}", Lifetime);
                    TraceStackSession.Data(block, "   CurrentMaxKeepAliveTime={0}", MaxKeepAliveTime);
                    TraceStackSession.Data(block, "   CurrentMaxNotificationsPerPublish={0}", MaxNotificationsPerPublish);
                    TraceStackSession.Data(block, "   CurrentPriority={0}", Priority);
                    TraceStackSession.Data(block, "} Subscription");
                    
                    TraceStackSession.EndDataBlock(block);
                }
                
                // change the publishing mode.
                if (PublishingEnabled != CurrentPublishingEnabled)
                {
                    m_session.BeginSetPublishingMode(this, request.PublishingEnabled, request.RequestSettings, OnSetPublishingModeComplete, request);
                }

                // no change to publishing state.
                else
                {
                    request.OperationCompleted();
                }
            }
            catch (Exception e)
            {
                // save the error for later.
                request.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnModifyComplete");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginSetPublishingMode call completes.
        /// </summary>
        // Does not throw because no one is waiting for the response.
        private void OnSetPublishingModeComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {                
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnSetPublishingModeComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                       
            ModifyAsyncResult request = (ModifyAsyncResult)result.AsyncState;
            
            try
            {
                // check any errors.
                m_session.EndSetPublishingMode(result);
                
                if (TraceStackSession.IncludeData)
                {
                    TraceStackSession.Data("Subscription {{ CurrentPublishingEnabled={0} }}", PublishingEnabled);
                }

                request.OperationCompleted();
            }
            catch (Exception e)
            {
                // save the error for later.
                request.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnSetPublishingModeComplete");
                }
            }
        }
        #endregion

        #region Delete Methods
        /// <summary>
        /// Deletes the subscription.
        /// </summary>
        public void Delete()
        {
            IAsyncResult result = BeginDelete(null, null, null);
            EndDelete(result);
        }
        
        /// <summary>
        /// Deletes the subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public void Delete(RequestSettings settings)
        {
            IAsyncResult result = BeginDelete(settings, null, null);
            EndDelete(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to delete the subscription.
        /// </summary>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginDelete(RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginDelete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            try
            {
                CheckNotInState(State.Deleted);
                
                // create async result job.
                AsyncResultBase asyncResult = new AsyncResultBase(
                    callback, 
                    userData, 
                    (settings != null)?settings.OperationTimeout:Session.DefaultRequestSettings.OperationTimeout);
                
                // delete the subscription.
                m_session.BeginDeleteSubscription(m_subscriptionId, this.DefaultRequestSettings, OnDeleteComplete, asyncResult);
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginDelete");
                }
            }
        }

        /// <summary>
        /// Waits for the request to delete the subscription.
        /// </summary>
        /// <param name="result">The result.</param>
        public void EndDelete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndDelete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndDelete");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginDeleteSubscription call completes.
        /// </summary>
        // Does not throw because no one is waiting for the response.
        private void OnDeleteComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnDeleteComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                    
            AsyncResultBase request = (AsyncResultBase)result.AsyncState;
            
            try
            {
                // check any errors.
                m_session.EndDeleteSubscription(result);

                UpdateStatus(SubscriptionConnectionStatus.Deleted, StatusCodes.Good);
                
                // job completed successfully.
                request.OperationCompleted();
            }
            catch (Exception e)
            {
                // save the error for later.
                request.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnDeleteComplete");
                }
            }
        }
        #endregion

        #region Transfer Methods
        /// <summary>
        /// Attaches the subscription to a new session.
        /// </summary>
        /// <param name="session">The session.</param>
        internal void ChangeSession(Session session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            m_session = session;
        }

        /// <summary>
        /// Used to cleanly activate a recreated subscription.
        /// </summary>
        public void Transfer(uint subscriptionId, List<uint> availableSequenceNumbers, RequestSettings settings)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.Transfer(SubscriptionId={0}, SessionId={1})", 
                    subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                     
            try
            {
                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription {");
                    TraceStackSession.Data(block, "   SubscriptionId={0}", subscriptionId);
                    TraceStackSession.Data(block, "   PublishingInterval={0}", PublishingInterval);
                    TraceStackSession.Data(block, "   Lifetime={0}", Lifetime);
                    TraceStackSession.Data(block, "   MaxKeepAliveTime={0}", MaxKeepAliveTime);
                    TraceStackSession.Data(block, "   MaxNotificationsPerPublish={0}", MaxNotificationsPerPublish);
                    TraceStackSession.Data(block, "   PublishingEnabled={0}", PublishingEnabled);
                    TraceStackSession.Data(block, "   Priority={0}", Priority);
                    TraceStackSession.Data(block, "   UserData={0}", UserData);
                    TraceStackSession.Data(block, "} Subscription");
                    
                    TraceStackSession.EndDataBlock(block);
                }

                m_subscriptionId = subscriptionId;
                UpdateStatus(SubscriptionConnectionStatus.Transferred, StatusCodes.Good);

                if (availableSequenceNumbers != null && availableSequenceNumbers.Count > 0)
                {
                    // No callback or user data is given because nothing waits on this result; the
                    // completion handler only chains further republish calls.
                    TransferCallbackData callbackData = new TransferCallbackData(null, null, 0);
                    callbackData.RequestSettings = (settings != null) ? settings : DefaultRequestSettings;
                    callbackData.AvailableSequenceNumbers = availableSequenceNumbers;

                    BeginRepublish(callbackData.AvailableSequenceNumbers[0], callbackData.RequestSettings, OnRepublishAfterTransferComplete, callbackData);
                }
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.Transfer");
                }
            }
        }
        
        /// <summary>
        /// Creates a new subscription to use when the same one cannot
        /// be reactivated after a long/bad connection
        /// </summary>
        public void Recreate(RequestSettings settings)
        {
            Recreate(null, settings);
        }

        /// <summary>
        /// Creates a new subscription to use when the same one cannot
        /// be reactivated after a long/bad connection
        /// </summary>
        /// <param name="oldNamespaceUris">The Namespace table before the recreate</param>
        /// <param name="settings"></param>
        public void Recreate(NamespaceTable oldNamespaceUris, RequestSettings settings)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {
                TraceStackSession.InterfaceCall(
                    "=> Subscription.Recreate(SessionId={0})", 
                    (m_session != null)?m_session.SessionId:null);
            }

            SubscriptionRecreatedEventArgs args = new SubscriptionRecreatedEventArgs();
            args.OldNamespaceUris = oldNamespaceUris;

            try
            {
                // Namespace indexes are remapped only when an old table is given and it differs
                // from the session's table.
                if (oldNamespaceUris != null && !oldNamespaceUris.Equals(Session.NamespaceUris))
                {
                    MapNamespacesForMonitoredItems(oldNamespaceUris, args);
                }

                // remove the old subscription.
                m_session.RemoveSubscription(SubscriptionId);
                UpdateStatus(SubscriptionConnectionStatus.Deleted, StatusCodes.Good);
                BeginCreate(settings, OnRecreateComplete, args);
            }
            catch (Exception e)
            {
                TraceStackSession.Error(e, "Unexpected error re-creating a subscription.");
                args.Exception = e;
                args.RemovedMonitoredItems.AddRange(MonitoredItems);

                // add the subscription back to the session.                
                m_session.AddSubscription(this);
                
                RaiseRecreatedEvent(args);
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {
                    TraceStackSession.InterfaceCall("<= Subscription.Recreate");
                }
            }
        }

        /// <summary>
        /// Maps the NamespaceIndexes for MonitoredItems on the subscription, after recreate subscription on another server.
        /// </summary>
        /// <param name="namespaceUris">the new (maybe old) list of namespaces of this server.</param>
        /// <param name="args"></param>
        private void MapNamespacesForMonitoredItems(NamespaceTable namespaceUris, SubscriptionRecreatedEventArgs args)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {
                TraceStackSession.ProgramFlow("=> Subscription.MapNamespacesForMonitoredItems(SubscriptionId={0})", SubscriptionId);
            }

            try
            {
                // The mapping gives the new index for each old namespace index. UInt16.MaxValue
                // marks a namespace that does not exist on this server.
                ushort[] index = Session.NamespaceUris.CreateMapping(namespaceUris, false);
                List<ushort> separateUris = new List<ushort>();

                // find all indexes that will change.
                for (int i = 0; i < index.Length; i++)
                {
                    // Only indexes whose value changes need remapping.
                    if (i != index[i])
                    {
                        separateUris.Add((ushort)i);
                    }
                }

                // all namespaces match.
                if (separateUris.Count == 0)
                {
                    return;
                }

                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();

                    TraceStackSession.Data(block, "Mapping of Namespaces of MonitoredItems required:");

                    foreach (ushort idxOld in separateUris)
                    {
                        TraceStackSession.Data(block, "--  {0} -> {1}", idxOld, index[idxOld]);
                    }

                    TraceStackSession.EndDataBlock(block);
                }

                // remap the namespace indexes.
                // MonitoredItems in namespaces that not exist on the new server will be removed from the subscription.
                foreach (MonitoredItem monitoredItem in MonitoredItems)
                {
                    if (separateUris.Contains(monitoredItem.NodeId.NamespaceIndex))
                    {
                        ushort newNamespaceIndex = index[monitoredItem.NodeId.NamespaceIndex];

                        // Items in missing namespaces are dropped from the handle table and
                        // reported. They are therefore not created again by BeginCreate.
                        if (newNamespaceIndex == UInt16.MaxValue)
                        {
                            args.NotMappedMonitoredItems.Add(monitoredItem);
                            m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                        }
                        else
                        {
                            monitoredItem.NodeId = new NodeId(monitoredItem.NodeId.IdType, monitoredItem.NodeId.Identifier,
                                                              newNamespaceIndex);
                        }
                    }
                }
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {
                    TraceStackSession.ProgramFlow("<= Subscription.MapNamespacesForMonitoredItems(SubscriptionId={0})", SubscriptionId);
                }
            }
        }

        /// <summary>
        /// Called the loss of connection to the server is not detected.
        /// The Close()/CreateSession()/Transfer() sequence has happened too fast.
        /// This method is called by the client on a reconnect to remove event lists and resend any pending acknowledgements.
        /// </summary>
        internal void Reactivate(RequestSettings settings)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {
                TraceStackSession.InterfaceCall(
                    "=> Subscription.Reactivate(SessionId={0})",
                    (m_session != null) ? m_session.SessionId : null);
            }

            try
            {
                // After a keep-alive, the last number in sequence belongs to the keep-alive
                // itself, so that number is requested again. After a data message, the request
                // starts at the following number.
                BeginRepublish(
                    (m_lastNotificationWasKeepAlive)?m_lastNumberInSequence:m_lastNumberInSequence + 1, 
                    settings,
                    OnRepublishAfterReactivateComplete,
                    settings);
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {
                    TraceStackSession.InterfaceCall("<= Subscription.Reactivate");
                }
            }
        }

        /// <summary>
        /// Called when the BeginRepublish call triggered by Reactivate completes.
        /// </summary>
        /// <param name="result"></param>
        // Does not throw because no one is waiting for the response.
        private void OnRepublishAfterReactivateComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnRepublishAfterReactivateComplete(SubscriptionId={0}, SessionId={1})",
                    m_subscriptionId,
                    (m_session != null) ? m_session.SessionId : null);
            }

            try
            {
                // The chain keeps asking for the next number after the last in-sequence one. It
                // stops at the first StatusException, and then normal publishing resumes.
                bool republishNext = true;

                try
                {
                    EndRepublish(result);
                }
                catch (StatusException e)
                {
                    // An invalid subscription id means the server no longer has this subscription,
                    // so it is recreated instead of republished.
                    if (e.StatusCode == StatusCodes.BadSubscriptionIdInvalid)
                    {
                        TraceStackSession.Error(e, "Recreating subscription on republish error.");
                        Recreate(null);
                        return;
                    }

                    // Message-not-available and invalid sequence number are the expected ways the
                    // chain ends, so only other codes are traced.
                    if (e.StatusCode != StatusCodes.BadMessageNotAvailable && e.StatusCode != StatusCodes.BadSequenceNumberInvalid)
                    {
                        TraceStackSession.Error(e, "Unexpected error during republish.");
                    }

                    republishNext = false;
                }

                if (republishNext)
                {
                    // request the next 
                    BeginRepublish(m_lastNumberInSequence + 1, (RequestSettings)result.AsyncState, OnRepublishAfterReactivateComplete, result.AsyncState);
                }

                // all subscriptions republished successfully so can use Publish to fetch remaing messages.
                else
                {
                    m_session.StartPublishing();
                }
            }
            catch (Exception e)
            {
                TraceStackSession.Error(e, "Unexpected error sending next request to republish.");
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {
                    TraceStackSession.ProgramFlow("<= Subscription.OnRepublishAfterTransferComplete");
                }
            }
        }

        /// <summary>
        /// Called when the BeginRepublish call completes for transferring requests.
        /// </summary>
        /// <param name="result">The result.</param>        
        // Does not throw because no one is waiting for the response.
        private void OnRepublishAfterTransferComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnRepublishAfterTransferComplete(SubscriptionId={0}, SessionId={1})",
                    m_subscriptionId,
                    (m_session != null) ? m_session.SessionId : null);
            }

            TransferCallbackData transferData = (TransferCallbackData)result.AsyncState;

            try
            {
                try
                {
                    EndRepublish(result);
                }
                catch (StatusException e)
                {
                    // A message the server no longer holds is skipped so the rest of the
                    // transferred numbers are still requested. Any other status stops the chain
                    // and is traced below.
                    if (e.StatusCode != StatusCodes.BadMessageNotAvailable)
                    {
                        throw new StatusException(e, StatusCodes.BadUnexpectedError);
                    }

                    // message could not be republished
                }
                
                // There are more Requests to republish.
                transferData.Index += 1;

                if (transferData.Index < transferData.AvailableSequenceNumbers.Count)
                {           
                    // request the next 
                    BeginRepublish(transferData.AvailableSequenceNumbers[transferData.Index], transferData.RequestSettings, OnRepublishAfterTransferComplete, transferData);
                }

                // all subscriptions republished successfully so can use Publish to fetch remaing messages.
                else
                {
                    m_session.StartPublishing();
                }
            }
            catch(Exception e)
            {
                TraceStackSession.Error(e, "Unexpected error sending next request to republish.");
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnRepublishAfterTransferComplete");
                }
            }
        }

        /// <summary>
        /// Called when the BeginCreate call triggered by Recreate completes.
        /// </summary>
        /// <param name="result"></param>
        // Does not throw because no one is waiting for the response.
        private void OnRecreateComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnRecreateComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                    
            // AsyncState holds the event args passed to BeginCreate, and the result itself holds
            // the per-item results.
            SubscriptionRecreatedEventArgs args = result.AsyncState as SubscriptionRecreatedEventArgs;
            CreateMonitoredItemsAsyncResult request = result as CreateMonitoredItemsAsyncResult;
            
            try
            {
                EndCreate(result);
                
                // A bad result index is paired with the item at the same index in
                // request.MonitoredItems.
                for (int ii = 0; ii < request.MonitoredItems.Count; ii++)
                {
                    if (request.Results[ii].IsBad())
                    {
                       args.RemovedMonitoredItems.Add(request.MonitoredItems[ii]);
                       args.StatusCodes.Add(request.Results[ii]);
                    }
                }

                if (m_links != null)
                {
                    RecreateLinks(args);
                }
                
                // all done.
                RaiseRecreatedEvent(args);
            }
            catch (Exception e)
            {
                TraceStackSession.Error(e, "Unexpected error re-creating a subscription.");
                            
                args.RemovedMonitoredItems.AddRange(request.MonitoredItems);
                args.Exception = e;

                // add the subscription back to the session.                
                m_session.AddSubscription(this);
                
                RaiseRecreatedEvent(args);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnRecreateComplete");
                }
            }
        }
        
        /// <summary>
        /// Recreates the triggered links under the current subscription.
        /// </summary>
        private void RecreateLinks(SubscriptionRecreatedEventArgs args)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.RecreateLinks(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                    
            try
            { 
                Dictionary<MonitoredItem,List<MonitoredItem>> savedLinks = null;
                
                lock (m_lock)
                {
                    // The saved links are taken and cleared under the lock, and rebuilt as
                    // SetTriggering succeeds.
                    savedLinks = m_links;
                    m_links = null;
                }
                
                if (savedLinks != null)
                {
                    Dictionary<MonitoredItem,List<MonitoredItem>> failedLinks = new Dictionary<MonitoredItem,List<MonitoredItem>>();

                    foreach (KeyValuePair<MonitoredItem,List<MonitoredItem>> link in savedLinks)
                    {
                        try
                        {
                            SetTriggeringResult results = SetTriggering(link.Key, link.Value, null, null);
                            
                            List<MonitoredItem> partialFailed = new List<MonitoredItem>();
                            
                            for (int ii = 0; ii < results.AddResults.Count; ii++)
                            {
                                if (results.AddResults[ii].IsBad())
                                {
                                    // Add results line up index by index with link.Value.
                                    partialFailed.Add(link.Value[ii]);
                                }
                            }
                            
                            if (partialFailed.Count > 0)
                            {
                                failedLinks.Add(link.Key, partialFailed);
                            }
                        }
                        catch (Exception)
                        {
                            // If the whole call fails, every link of this triggering item is
                            // reported as removed.
                            failedLinks.Add(link.Key, link.Value);
                        }
                    }
                    
                    if (failedLinks.Count > 0)
                    {
                        args.RemovedLinks = failedLinks;
                    }
                }
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow(
                        "<= Subscription.RecreateLinks(SubscriptionId={0}, SessionId={1})", 
                        m_subscriptionId, 
                        (m_session != null)?m_session.SessionId:null);
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginSetTriggering call triggered by RecreateLinks completes.
        /// </summary>
        // Does not throw because no one is waiting for the response.
        private void OnSetTriggeringAfterRecreateComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnSetTriggeringAfterRecreateComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
                       
            try
            {
                EndSetTriggering(result);
            }
            catch (Exception e)
            {
                TraceStackSession.Error(e, "Unexpected error when calling SetTriggering after Recreate");
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnSetTriggeringAfterRecreateComplete");
                }
            }
        }
        #endregion
        
        #region MonitoredItem Create Methods
        /// <summary>
        /// Creates the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        public List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems)
        {
            IAsyncResult result = BeginCreateMonitoredItems(monitoredItems, DefaultTimestampsToReturn, null, null, null);
            return EndCreateMonitoredItems(result);
        }
        
        /// <summary>
        /// Creates the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems, RequestSettings settings)
        {
            IAsyncResult result = BeginCreateMonitoredItems(monitoredItems, DefaultTimestampsToReturn, settings, null, null);
            return EndCreateMonitoredItems(result);
        }
        
        /// <summary>
        /// Creates the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> CreateMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            IAsyncResult result = BeginCreateMonitoredItems(monitoredItems, timestampsToReturn, settings, null, null);
            return EndCreateMonitoredItems(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation create the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginCreateMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            return BeginCreateMonitoredItems(monitoredItems, DefaultTimestampsToReturn, settings, callback, userData);
        }
        
        /// <summary>
        /// Start an asynchronous operation create the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginCreateMonitoredItems(
            IList<MonitoredItem> monitoredItems,  
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginCreateMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                // An empty or null list is rejected before any handles are assigned.
                if (monitoredItems == null || monitoredItems.Count == 0)
                {
                    throw new ArgumentException("At least one monitored item must be specified.", "monitoredItems");
                }
                
                // save monitored items.
                foreach (MonitoredItem monitoredItem in monitoredItems)
                {  
                    monitoredItem.TimestampsToReturn = timestampsToReturn;
                    // Handles come from an ever-increasing counter, so a handle is never reused in
                    // this instance.
                    monitoredItem.ClientHandle = (uint)Utils.IncrementIdentifier(ref m_itemCounter);
                    lock (m_lock)
                    {
                        m_monitoredItemsByClientHandle[monitoredItem.ClientHandle] = monitoredItem;
                    }

                    if (TraceStackSession.IncludeData)
                    {
                        DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;
                        EventMonitoredItem eventMonitoredItem = monitoredItem as EventMonitoredItem;

                        TraceBlock block = TraceStackSession.StartDataBlock();

                        TraceStackSession.Data(block, "MonitoredItem {");
                        TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                        TraceStackSession.Data(block, "   NodeId={0}", monitoredItem.NodeId);
                        TraceStackSession.Data(block, "   AttributeId={0}", monitoredItem.AttributeId);

                        if (dataMonitoredItem != null)
                        {
                            TraceStackSession.Data(block, "   IndexRange={0}", dataMonitoredItem.IndexRange);
                            TraceStackSession.Data(block, "   DataEncoding={0}", dataMonitoredItem.DataEncoding);
                        }

                        TraceStackSession.Data(block, "   SamplingInterval={0}", monitoredItem.SamplingInterval);
                        TraceStackSession.Data(block, "   QueueSize={0}", monitoredItem.QueueSize);
                        TraceStackSession.Data(block, "   DiscardOldest={0}", monitoredItem.DiscardOldest);
                        TraceStackSession.Data(block, "   MonitoringMode={0}", monitoredItem.MonitoringMode);

                        if (dataMonitoredItem != null)
                        {
                            TraceStackSession.Data(block, "   DeadbandType={0}", dataMonitoredItem.DeadbandType);
                            TraceStackSession.Data(block, "   Deadband={0}", dataMonitoredItem.Deadband);
                            TraceStackSession.Data(block, "   DataChangeTrigger={0}", dataMonitoredItem.DataChangeTrigger);
                        }

                        if (eventMonitoredItem != null)
                        {
                            TraceStackSession.Data(block, "   EventFilter={0}", eventMonitoredItem.Filter);
                        }

                        TraceStackSession.Data(block, "   UserData={0}", monitoredItem.UserData);
                        TraceStackSession.Data(block, "} MonitoredItem");

                        TraceStackSession.EndDataBlock(block);
                    }
                }

                // create async result job.
                CreateMonitoredItemsAsyncResult asyncResult = new CreateMonitoredItemsAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.TimestampsToReturn = timestampsToReturn;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.MonitoredItems = monitoredItems;
                
                // the subscription has not been created on the server yet.
                if (m_state == State.Deleted)
                {
                    lock (m_lock)
                    {
                        asyncResult.Results = new List<StatusCode>();
                        foreach (MonitoredItem monitoredItem in monitoredItems)
                        {     
                            monitoredItem.Subscription = this;
                            m_monitoredItemsByClientHandle[monitoredItem.ClientHandle] = monitoredItem;               
                            asyncResult.Results.Add(StatusCodes.GoodCallAgain);
                        }

                        // The array cache is rebuilt from the dictionary so readers never see a
                        // half-updated array.
                        m_monitoredItems = new List<MonitoredItem>(m_monitoredItemsByClientHandle.Values).ToArray();
                    }
                    
                    asyncResult.OperationCompleted();

                    return asyncResult;
                }
                
                CheckInState(State.Created);

                // send the request to the server.
                asyncResult.Session.BeginCreateMonitoredItems(
                    this, 
                    monitoredItems, 
                    timestampsToReturn, 
                    asyncResult.RequestSettings, 
                    OnCreateMonitoredItemsComplete, 
                    asyncResult);

                return asyncResult;
            }
            catch (Exception)
            {
                lock (m_lock)
                {
                    // Handles assigned above are rolled back so a failed call leaves no unused
                    // entries.
                    foreach (MonitoredItem monitoredItem in monitoredItems)
                    {                        
                        m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                    }
                }
                
                throw;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginCreateMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Waits for the require monitored item creation request to complete.
        /// </summary>
        /// <param name="result">The result.</param>
        public List<StatusCode> EndCreateMonitoredItems(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndCreateMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Results;
            }
            catch (Exception)
            {
                // remove items from session after an error.
                lock (m_lock)
                {
                    foreach (MonitoredItem monitoredItem in asyncResult.MonitoredItems)
                    {                        
                        m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                    }
                }
                
                throw;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndCreateMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Called when the BeginCreateMonitoredItems call completes.
        /// </summary>
        private void OnCreateMonitoredItemsComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnCreateMonitoredItemsComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                List<StatusCode> results = asyncResult.Session.EndCreateMonitoredItems(result);
                
                lock (m_lock)
                {
                    for (int ii = 0; ii < asyncResult.MonitoredItems.Count; ii++)
                    {
                        MonitoredItem monitoredItem = asyncResult.MonitoredItems[ii];
                        monitoredItem.Subscription = this;

                        if (TraceStackSession.IncludeData)
                        {
                            TraceBlock block = TraceStackSession.StartDataBlock();
                            
                            TraceStackSession.Data(block, "MonitoredItem {");
                            TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                            TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                            TraceStackSession.Data(block, "   CurrentSamplingInterval={0}", monitoredItem.CurrentSamplingInterval);
                            TraceStackSession.Data(block, "   CurrentQueueSize={0}", monitoredItem.CurrentQueueSize);
                            TraceStackSession.Data(block, "   CurrentDiscardOldest={0}", monitoredItem.CurrentDiscardOldest);
                            TraceStackSession.Data(block, "   CurrentMonitoringMode={0}", monitoredItem.CurrentMonitoringMode);
                            TraceStackSession.Data(block, "   Result={0}", results[ii]);
                            TraceStackSession.Data(block, "} MonitoredItem");
                            
                            TraceStackSession.EndDataBlock(block);
                        }

                        // remove bad items. 
                        if (results[ii].IsBad())
                        {   
                            m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                        }
                    }

                    m_monitoredItems = new List<MonitoredItem>(m_monitoredItemsByClientHandle.Values).ToArray();
                }

                asyncResult.Results = results;
                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                lock (m_lock)
                {
                    foreach (MonitoredItem monitoredItem in asyncResult.MonitoredItems)
                    {                        
                        m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                    }
                }

                // save the error.
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnCreateMonitoredItemsComplete");
                }
            }        
        }
        #endregion

        #region MonitoredItem Modify Methods
        /// <summary>
        /// Modifies the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        public List<StatusCode> ModifyMonitoredItems(IList<MonitoredItem> monitoredItems)
        {
            IAsyncResult result = BeginModifyMonitoredItems(monitoredItems, DefaultTimestampsToReturn, null, null, null);
            return EndModifyMonitoredItems(result);
        }
        
        /// <summary>
        /// Modifies the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> ModifyMonitoredItems(IList<MonitoredItem> monitoredItems, RequestSettings settings)
        {
            IAsyncResult result = BeginModifyMonitoredItems(monitoredItems, DefaultTimestampsToReturn, settings, null, null);
            return EndModifyMonitoredItems(result);
        }
        
        /// <summary>
        /// Modifies the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> ModifyMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            IAsyncResult result = BeginModifyMonitoredItems(monitoredItems, timestampsToReturn, settings, null, null);
            return EndModifyMonitoredItems(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to modifies the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginModifyMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            return BeginModifyMonitoredItems(monitoredItems, DefaultTimestampsToReturn, settings, callback, userData);
        }
        
        /// <summary>
        /// Start an asynchronous operation to modify the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginModifyMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginModifyMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                if (monitoredItems == null || monitoredItems.Count == 0)
                {
                    throw new ArgumentException("At least one monitored item must be specified.", "monitoredItems");
                }
                
                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    if (this != monitoredItem.Subscription)
                    {
                        throw new ArgumentException("One or more of the monitored items does not belong to this subscription.", "monitoredItems");
                    }
                    
                    if (TraceStackSession.IncludeData)
                    {
                        DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;
                        
                        TraceBlock block = TraceStackSession.StartDataBlock();
                        
                        TraceStackSession.Data(block, "MonitoredItem {");
                        TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                        TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                        TraceStackSession.Data(block, "   SamplingInterval={0}", monitoredItem.SamplingInterval);
                        TraceStackSession.Data(block, "   QueueSize={0}", monitoredItem.QueueSize);
                        TraceStackSession.Data(block, "   DiscardOldest={0}", monitoredItem.DiscardOldest);
                        TraceStackSession.Data(block, "   MonitoringMode={0}", monitoredItem.MonitoringMode);
                        
                        if (dataMonitoredItem != null)
                        {
                            TraceStackSession.Data(block, "   DeadbandType={0}", dataMonitoredItem.DeadbandType);
                            TraceStackSession.Data(block, "   Deadband={0}", dataMonitoredItem.Deadband);
                            TraceStackSession.Data(block, "   DataChangeTrigger={0}", dataMonitoredItem.DataChangeTrigger);
                        }
                        
                        TraceStackSession.Data(block, "   UserData={0}", monitoredItem.UserData);
                        TraceStackSession.Data(block, "} MonitoredItem");
                        
                        TraceStackSession.EndDataBlock(block);
                    }
                }

                CheckInState(State.Created);
                
                // create async result job.
                CreateMonitoredItemsAsyncResult asyncResult = new CreateMonitoredItemsAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.TimestampsToReturn = timestampsToReturn;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.MonitoredItems = monitoredItems;

                // modify subscription.
                asyncResult.Session.BeginModifyMonitoredItems(
                    this, 
                    monitoredItems, 
                    timestampsToReturn, 
                    asyncResult.RequestSettings, 
                    OnModifyMonitoredItemsComplete, 
                    asyncResult);
                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginModifyMonitoredItems");
                }
            }
        }
        
        /// <summary>
        /// Waits for the request to modify items.
        /// </summary>
        /// <param name="result">The result.</param>
        public List<StatusCode> EndModifyMonitoredItems(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndModifyMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Results;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndModifyMonitoredItems");
                }
            }
        }
        
        /// <summary>
        /// Called when the BeginModifyMonitoredItems call completes.
        /// </summary>
        private void OnModifyMonitoredItemsComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnModifyMonitoredItemsComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                List<StatusCode> results = asyncResult.Session.EndModifyMonitoredItems(result);
                
                if (TraceStackSession.IncludeData)
                {
                    for (int ii = 0; ii < asyncResult.MonitoredItems.Count; ii++)
                    {
                        MonitoredItem monitoredItem = asyncResult.MonitoredItems[ii];
                        
                        TraceBlock block = TraceStackSession.StartDataBlock();
                        
                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "MonitoredItem {");
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   ServerHandle={0}", monitoredItem.ServerHandle);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   ClientHandle={0}", monitoredItem.ClientHandle);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   CurrentSamplingInterval={0}", monitoredItem.CurrentSamplingInterval);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   CurrentQueueSize={0}", monitoredItem.CurrentQueueSize);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   CurrentDiscardOldest={0}", monitoredItem.CurrentDiscardOldest);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   CurrentMonitoringMode={0}", monitoredItem.CurrentMonitoringMode);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "   Result={0}", results[ii]);
                        }

                        if (TraceStackSession.IncludeData)
                        {
                            TraceStackSession.Data(block,
                                "} MonitoredItem");
                        }
                        
                        TraceStackSession.EndDataBlock(block);
                    }
                }

                asyncResult.Results = results;
                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnModifyMonitoredItemsComplete");
                }
            }        
        }
        #endregion
        
        #region MonitoredItem Delete Methods
        /// <summary>
        /// Deletes the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        public List<StatusCode> DeleteMonitoredItems(IList<MonitoredItem> monitoredItems)
        {
            IAsyncResult result = BeginDeleteMonitoredItems(monitoredItems, null, null, null);
            // This overload waits through EndModifyMonitoredItems, which uses the same result
            // type, so it returns the same list.
            return EndModifyMonitoredItems(result);
        }
        
        /// <summary>
        /// Deletes the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> DeleteMonitoredItems(IList<MonitoredItem> monitoredItems, RequestSettings settings)
        {
            IAsyncResult result = BeginDeleteMonitoredItems(monitoredItems, settings, null, null);
            return EndDeleteMonitoredItems(result);
        }

        /// <summary>
        /// Start an asynchronous operation to delete the monitored items.
        /// </summary>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginDeleteMonitoredItems(
            IList<MonitoredItem> monitoredItems, 
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginDeleteMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                if (monitoredItems == null || monitoredItems.Count == 0)
                {
                    throw new ArgumentException("At least one monitored item must be specified.", "monitoredItems");
                }
                
                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    if (this != monitoredItem.Subscription)
                    {
                        throw new ArgumentException("One or more of the monitored items does not belong to this subscription.", "monitoredItems");
                    }
                }

                CheckInState(State.Created);
                
                // create async result job.
                CreateMonitoredItemsAsyncResult asyncResult = new CreateMonitoredItemsAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.MonitoredItems = monitoredItems;
                
                lock (m_lock)
                {
                    // update cached list.
                    foreach (MonitoredItem monitoredItem in monitoredItems)
                    {                        
                        // Items are removed from the client tables before the server confirms, so
                        // notifications for them are dropped right away.
                        m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                        
                        if (TraceStackSession.IncludeData)
                        {
                            TraceBlock block = TraceStackSession.StartDataBlock();
                            
                            TraceStackSession.Data(block, "MonitoredItem {");
                            TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                            TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                            TraceStackSession.Data(block, "   UserData={0}", monitoredItem.UserData);
                            TraceStackSession.Data(block, "} MonitoredItem");
                            
                            TraceStackSession.EndDataBlock(block);
                        }
                    }
                    m_monitoredItems = new List<MonitoredItem>(m_monitoredItemsByClientHandle.Values).ToArray();
                }

                // delete monitored items.
                asyncResult.Session.BeginDeleteMonitoredItems(
                    this, 
                    monitoredItems, 
                    asyncResult.RequestSettings, 
                    OnDeleteMonitoredItemsComplete, 
                    asyncResult);
                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginDeleteMonitoredItems");
                }
            }
        }
        
        /// <summary>
        /// Waits for the request to delete items.
        /// </summary>
        /// <param name="result">The result.</param>
        public List<StatusCode> EndDeleteMonitoredItems(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndDeleteMonitoredItems(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Results;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndDeleteMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Called when the BeginDeleteMonitoredItems call completes.
        /// </summary>
        private void OnDeleteMonitoredItemsComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnDeleteMonitoredItemsComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result.AsyncState;
            
            try
            {
                List<StatusCode> results = asyncResult.Session.EndDeleteMonitoredItems(result);
                
                // update monitored items.
                for (int ii = 0; ii < asyncResult.MonitoredItems.Count; ii++)
                {
                    MonitoredItem monitoredItem = asyncResult.MonitoredItems[ii];
                    // Each item's LastError is set from the result at the same index.
                    monitoredItem.LastError = results[ii];
                    
                    if (TraceStackSession.IncludeData)
                    {
                        TraceBlock block = TraceStackSession.StartDataBlock();
                        
                        TraceStackSession.Data(block, "MonitoredItem {");
                        TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                        TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                        TraceStackSession.Data(block, "   Result={0}", results[ii]);
                        TraceStackSession.Data(block, "} MonitoredItem");
                        
                        TraceStackSession.EndDataBlock(block);
                    }
                }

                asyncResult.Results = results;
                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                // save error for later.
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnDeleteMonitoredItemsComplete");
                }
            }        
        }
        #endregion
        
        #region MonitoredItem Set Methods
        /// <summary>
        /// Sets the client handle for the monitored item.
        /// </summary>
        /// <remarks>
        /// This method is intended to soley to mitigate race conditions when a 
        /// subscription is recreated. Since client handles for monitored items can 
        /// change each time a subscription is re-created a client can object when 
        /// it changes. If the monitored item is returned in a notification the client
        /// will not know
        /// </remarks>
        /// <param name="monitoredItem">The monitored item.</param>
        /// <param name="clientHandle">The client handle.</param>
        private void SetClientHandle(MonitoredItem monitoredItem, uint clientHandle)
        {
            CheckInState(State.Deleted);

            if (monitoredItem == null)
            {
                throw new ArgumentNullException("monitoredItem");
            }
            
            lock (m_lock)
            {
                MonitoredItem existingItem;
                
                // The item must be registered under its current handle as the very same instance.
                if (!m_monitoredItemsByClientHandle.TryGetValue(monitoredItem.ClientHandle, out existingItem) ||
                    !Object.ReferenceEquals(existingItem, monitoredItem))
                {
                    throw new ArgumentException("monitoredItem has not been added to the Subscription.");
                }
                
                if (m_monitoredItemsByClientHandle.ContainsKey(clientHandle))
                {
                    throw new ArgumentException("clientHandle is already used by another MonitoredItem of the Subscription.");
                }
                
                m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                monitoredItem.ClientHandle = clientHandle;
                m_monitoredItemsByClientHandle.Add(clientHandle, monitoredItem);
                
                // The counter is raised past any handle set by hand so later generated handles do
                // not collide with it.
                if (m_itemCounter < (int)clientHandle)
                {
                    m_itemCounter = (int)clientHandle;
                }
            }
        }

        /// <summary>
        /// Sets the client handle for the monitored item.
        /// </summary>
        /// <remarks>
        /// This method is intended to soley to mitigate race conditions when a 
        /// subscription is recreated. Since client handles for monitored items can 
        /// change each time a subscription is re-created a client can object when 
        /// it changes. If the monitored item is returned in a notification the client
        /// will not know
        /// </remarks>
        /// <param name="monitoredItems">The monitored item.</param>
        /// <param name="clientHandles">The client handle.</param>
        private void SetClientHandles(IList<MonitoredItem> monitoredItems, IList<uint> clientHandles)
        {
            CheckInState(State.Deleted);

            if (monitoredItems == null)
            {
                throw new ArgumentNullException("monitoredItems");
            }

            if (clientHandles == null)
            {
                throw new ArgumentNullException("clientHandles");
            }

            if (monitoredItems.Count != clientHandles.Count)
            {
                throw new ArgumentException("monitoredItems and clientHandles do not have an eqaul count");
            }

            List<uint> clientHandlesSorted = new List<uint>();

            foreach (uint clientHandle in clientHandles)
            {
                // Duplicate new handles are rejected before anything is changed, so a failure
                // leaves the table intact.
                if (clientHandlesSorted.Contains(clientHandle))
                {
                    throw new ArgumentException("Entry " + clientHandle + " in clientHandles is used multiple times");
                }

                clientHandlesSorted.Add(clientHandle);
            }
            
            lock (m_lock)
            {
                List<uint> existingHandles = new List<uint>();

                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    uint clientHandle = monitoredItem.ClientHandle;

                    MonitoredItem existingItem;

                    if (!m_monitoredItemsByClientHandle.TryGetValue(clientHandle, out existingItem) ||
                        !Object.ReferenceEquals(existingItem, monitoredItem))
                    {
                        throw new ArgumentException("monitoredItem has not been added to the Subscription.");
                    }

                    existingHandles.Add(clientHandle);
                }

                // All old handles are removed first, so items can swap handles without a false
                // collision.
                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    m_monitoredItemsByClientHandle.Remove(monitoredItem.ClientHandle);
                }

                for (int ii = 0; ii < clientHandles.Count; ii++)
                {
                    MonitoredItem monitoredItem = monitoredItems[ii];

                    monitoredItem.ClientHandle = clientHandles[ii];

                    m_monitoredItemsByClientHandle.Add(monitoredItem.ClientHandle, monitoredItem);

                    if (m_itemCounter < (int)clientHandles[ii])
                    {
                        m_itemCounter = (int)clientHandles[ii];
                    }
                }
            }
        }
        
        /// <summary>
        /// Sets the server handle for the monitored item.
        /// </summary>
        /// <remarks>
        /// This method is intended to soley to mitigate race conditions when a 
        /// subscription is recreated. Since client handles for monitored items can 
        /// change each time a subscription is re-created a client can object when 
        /// it changes. If the monitored item is returned in a notification the client
        /// will not know
        /// </remarks>
        /// <param name="monitoredItem">The monitored item.</param>
        /// <param name="serverHandle">The server handle.</param>
        private void SetServerHandle(MonitoredItem monitoredItem, uint serverHandle)
        {
            CheckInState(State.Deleted);

            lock (m_lock)
            {
                MonitoredItem existingItem;
                
                if (!m_monitoredItemsByClientHandle.TryGetValue(monitoredItem.ClientHandle, out existingItem) ||
                    !Object.ReferenceEquals(existingItem, monitoredItem))
                {
                    throw new ArgumentException("monitoredItem has not been added to the Subscription.");
                }
                
                existingItem.ServerHandle = serverHandle;
            }
        }
        
        /// <summary>
        /// Sets the monitoring mode.
        /// </summary>
        /// <param name="monitoringMode">The monitoring mode.</param>
        /// <param name="monitoredItems">The monitored items.</param>
        public List<StatusCode> SetMonitoringMode(MonitoringMode monitoringMode, IList<MonitoredItem> monitoredItems)
        {
            IAsyncResult result = BeginSetMonitoringMode(monitoringMode, monitoredItems, null, null, null);
            return EndSetMonitoringMode(result);
        }
        
        /// <summary>
        /// Sets the monitoring mode.
        /// </summary>
        /// <param name="monitoringMode">The monitoring mode.</param>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        public List<StatusCode> SetMonitoringMode(MonitoringMode monitoringMode, IList<MonitoredItem> monitoredItems, RequestSettings settings)
        {
            IAsyncResult result = BeginSetMonitoringMode(monitoringMode, monitoredItems, settings, null, null);
            return EndSetMonitoringMode(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to set the monitoring mode.
        /// </summary>
        /// <param name="monitoringMode">The monitoring mode.</param>
        /// <param name="monitoredItems">The monitored items.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginSetMonitoringMode(
            MonitoringMode monitoringMode, 
            IList<MonitoredItem> monitoredItems, 
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginSetMonitoringMode(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                if (monitoredItems == null || monitoredItems.Count == 0)
                {
                    throw new ArgumentException("At least one monitored item must be specified.", "monitoredItems");
                }
                
                CheckInState(State.Created);

                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    if (this != monitoredItem.Subscription)
                    {
                        throw new ArgumentException("One or more of the monitored items does not belong to this subscription.", "monitoredItems");
                    }
                    
                    monitoredItem.MonitoringMode = monitoringMode;

                    if (TraceStackSession.IncludeData)
                    {
                        TraceBlock block = TraceStackSession.StartDataBlock();
                        
                        TraceStackSession.Data(block, "MonitoredItem {");
                        TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                        TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                        TraceStackSession.Data(block, "   MonitoringMode={0}", monitoredItem.MonitoringMode);
                        TraceStackSession.Data(block, "   UserData={0}", monitoredItem.UserData);
                        TraceStackSession.Data(block, "} MonitoredItem");
                        
                        TraceStackSession.EndDataBlock(block);
                    }
                }
                
                // create async result job.
                CreateMonitoredItemsAsyncResult asyncResult = new CreateMonitoredItemsAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.MonitoredItems = monitoredItems;

                // set monitoring mode.
                asyncResult.Session.BeginSetMonitoringMode(
                    this, 
                    monitoringMode, 
                    monitoredItems, 
                    asyncResult.RequestSettings, 
                    OnSetMonitoringModeComplete, 
                    asyncResult);
                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginSetMonitoringMode");
                }
            }
        }
        
        /// <summary>
        /// Waits for the request to modify a subscription.
        /// </summary>
        /// <param name="result">The result.</param>
        public List<StatusCode> EndSetMonitoringMode(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndSetMonitoringMode(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Results;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndSetMonitoringMode");
                }
            }
        }

        /// <summary>
        /// Called when the BeginSetMonitoringMode call completes.
        /// </summary>
        private void OnSetMonitoringModeComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnSetMonitoringModeComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            CreateMonitoredItemsAsyncResult asyncResult = (CreateMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                List<StatusCode> results = asyncResult.Session.EndSetMonitoringMode(result);

                // update monitored items.
                for (int ii = 0; ii < asyncResult.MonitoredItems.Count; ii++)
                {
                    MonitoredItem monitoredItem = asyncResult.MonitoredItems[ii];
                    monitoredItem.LastError = results[ii];

                    if (TraceStackSession.IncludeData)
                    {
                        TraceBlock block = TraceStackSession.StartDataBlock();
                        
                        TraceStackSession.Data(block, "MonitoredItem {");
                        TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                        TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                        TraceStackSession.Data(block, "   CurrentMonitoringMode={0}", monitoredItem.CurrentMonitoringMode);
                        TraceStackSession.Data(block, "   Result={0}", results[ii]);
                        TraceStackSession.Data(block, "} MonitoredItem");
                        
                        TraceStackSession.EndDataBlock(block);
                    }
                }

                asyncResult.Results = results;
                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnSetMonitoringModeComplete");
                }
            }        
        }
        
        /// <summary>
        /// Sets the triggering for the monitored items.
        /// </summary>
        /// <param name="triggeringItem">The triggering item.</param>
        /// <param name="linksToAdd">The monitored items to add to list of links.</param>
        /// <param name="linksToRemove">The monitored items to remove from the list of links.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <returns>The results of the operation.</returns>
        public SetTriggeringResult SetTriggering(
            MonitoredItem triggeringItem, 
            IList<MonitoredItem> linksToAdd, 
            IList<MonitoredItem> linksToRemove,
            RequestSettings settings)
        {
            IAsyncResult result = BeginSetTriggering(triggeringItem, linksToAdd, linksToRemove, settings, null, null);
            return EndSetTriggering(result);
        }

        /// <summary>
        /// Sets the triggering for the monitored items.
        /// </summary>
        /// <param name="triggeringItem">The triggering item.</param>
        /// <param name="linksToAdd">The monitored items to add to list of links.</param>
        /// <param name="linksToRemove">The monitored items to remove from the list of links.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginSetTriggering(
            MonitoredItem triggeringItem, 
            IList<MonitoredItem> linksToAdd, 
            IList<MonitoredItem> linksToRemove,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginSetTriggering(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {
                if (triggeringItem == null)
                {
                    throw new ArgumentNullException("triggeringItem", "A triggering monitored item must be specified.");
                }
                
                if (linksToAdd == null || linksToAdd.Count == 0)
                {
                    if (linksToRemove == null || linksToRemove.Count == 0)
                    {
                        throw new ArgumentException("At least one link monitored item must be added or removed.", "linksToAdd");
                    }
                }
                
                CheckInState(State.Created);
                
                // create async result job.
                SetTriggeringAsyncResult asyncResult = new SetTriggeringAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.TriggeringItem = triggeringItem;
                asyncResult.LinksToAdd = linksToAdd;
                asyncResult.LinksToRemove = linksToRemove;

                // set triggering.
                asyncResult.Session.BeginSetTriggering(
                    this, 
                    triggeringItem,
                    linksToAdd,
                    linksToRemove,
                    asyncResult.RequestSettings, 
                    OnSetTriggeringComplete, 
                    asyncResult);
                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginSetTriggering");
                }
            }
        }
        
        /// <summary>
        /// Waits for the request to modify a subscription.
        /// </summary>
        /// <param name="result">The result.</param>
        public SetTriggeringResult EndSetTriggering(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndSetTriggering(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            SetTriggeringAsyncResult asyncResult = (SetTriggeringAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Result;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndSetTriggering");
                }
            }
        }

        /// <summary>
        /// Called when the BeginSetTriggering call completes.
        /// </summary>
        private void OnSetTriggeringComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnSetTriggeringComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            SetTriggeringAsyncResult asyncResult = (SetTriggeringAsyncResult)result.AsyncState;

            try
            {
                // fetch the results.
                SetTriggeringResult results = asyncResult.Session.EndSetTriggering(result);

                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "TriggeringItem {");
                    TraceStackSession.Data(block, "   ServerHandle={0}", asyncResult.TriggeringItem.ServerHandle);
                    TraceStackSession.Data(block, "   ClientHandle={0}", asyncResult.TriggeringItem.ClientHandle);
                    TraceStackSession.Data(block, "} TriggeringItem");

                    if (asyncResult.LinksToAdd != null)
                    {
                        for (int ii = 0; ii < asyncResult.LinksToAdd.Count; ii++)
                        {
                            MonitoredItem monitoredItem = asyncResult.LinksToAdd[ii];

                            TraceStackSession.Data(block, "LinkToAdd {");
                            TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                            TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                            TraceStackSession.Data(block, "   Result={0}", results.AddResults[ii]);
                            TraceStackSession.Data(block, "} LinkToAdd");
                        }
                    }
                    
                    if (asyncResult.LinksToRemove != null)
                    {
                        for (int ii = 0; ii < asyncResult.LinksToRemove.Count; ii++)
                        {
                            MonitoredItem monitoredItem = asyncResult.LinksToRemove[ii];

                            TraceStackSession.Data(block, "LinkToRemove {");
                            TraceStackSession.Data(block, "   ServerHandle={0}", monitoredItem.ServerHandle);
                            TraceStackSession.Data(block, "   ClientHandle={0}", monitoredItem.ClientHandle);
                            TraceStackSession.Data(block, "   Result={0}", results.RemoveResults[ii]);
                            TraceStackSession.Data(block, "} LinkToRemove");
                        }
                    }

                    TraceStackSession.EndDataBlock(block);
                }

                lock (m_lock)
                {
                    // update client-side list of links.
                    for (int ii = 0; ii < results.AddResults.Count; ii++)
                    {
                        if (results.AddResults[ii].IsGood())
                        {
                            // The links dictionary is created on the first successful add and
                            // stays null while there are no links.
                            if (m_links == null)
                            {
                                m_links = new Dictionary<MonitoredItem, List<MonitoredItem>>();
                            }
                            
                            List<MonitoredItem> links = null;

                            if (!m_links.TryGetValue(asyncResult.TriggeringItem, out links))
                            {
                                links = new List<MonitoredItem>();
                                m_links.Add(asyncResult.TriggeringItem, links);
                            }

                            // Add results line up with LinksToAdd index by index.
                            links.Add(asyncResult.LinksToAdd[ii]);
                        }
                    }
                    
                    for (int ii = 0; ii < results.RemoveResults.Count; ii++)
                    {
                        if (results.RemoveResults[ii].IsGood())
                        {
                            List<MonitoredItem> links = null;

                            if (!m_links.TryGetValue(asyncResult.TriggeringItem, out links))
                            {
                                TraceStackSession.Error(
                                    "Internal error when removing link. TriggeringItem {0} not found.",
                                    asyncResult.TriggeringItem);
                                continue;
                            }
                            
                            // Every link to remove is taken out once for each good remove result.
                            // After the first pass the later passes find nothing and trace errors.
                            foreach (MonitoredItem linkToRemove in asyncResult.LinksToRemove)
                            {
                                if (!links.Remove(linkToRemove))
                                {
                                    TraceStackSession.Error(
                                        "Internal error when removing link. Linked item {0} not found.",
                                        linkToRemove.NodeId);
                                }
                            }
                            
                            // A triggering item with no links left is removed so RecreateLinks
                            // does not send empty requests.
                            if (links.Count == 0)
                            {
                                m_links.Remove(asyncResult.TriggeringItem);
                            }
                        }
                    }
                }

                // all done.                
                asyncResult.Result = results;
                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                // pass error to caller.
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnSetTriggeringComplete");
                }
            }        
        }
        #endregion

        #region Republish Methods
        /// <summary>
        /// Republishes the message with the specified sequence number.
        /// </summary>
        /// <param name="retransmitSequenceNumber">The sequence number.</param>
        /// <returns>The requested notification message.</returns>
        public NotificationMessage Republish(uint retransmitSequenceNumber)
        {
            IAsyncResult result = BeginRepublish(retransmitSequenceNumber, null, null, null);
            return EndRepublish(result);
        }

        /// <summary>
        /// Republishes the message with the specified sequence number.
        /// </summary>
        /// <param name="retransmitSequenceNumber">The sequence number.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <returns>The requested notification message.</returns>
        public NotificationMessage Republish(uint retransmitSequenceNumber, RequestSettings settings)
        {
            IAsyncResult result = BeginRepublish(retransmitSequenceNumber, settings, null, null);
            return EndRepublish(result);
        }
        
        /// <summary>
        /// Start an asynchronous operation to republish the message with the specified sequence number.
        /// </summary>
        /// <param name="retransmitSequenceNumber">The sequence number.</param>
        /// <param name="settings">The optional settings that governs how the request is made.</param>
        /// <param name="callback">The callback to invoke when the operation has completed.</param>
        /// <param name="userData">The object that is passed to the callback.</param>
        /// <returns>An object which is used to identify the operation request.</returns>
        public IAsyncResult BeginRepublish(
            uint retransmitSequenceNumber,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.BeginRepublish(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
                        
            try
            {   
                if (TraceStackSession.IncludeData)
                {
                    TraceStackSession.Data(
                        "Subscription.Republish {{ RetransmitSequenceNumber={0} }}", 
                        retransmitSequenceNumber);
                }

                // create async result job.
                RepublishAsyncResult asyncResult = new RepublishAsyncResult(callback, userData, 0);
                asyncResult.Session = m_session;
                asyncResult.RequestSettings = (settings != null)?settings:DefaultRequestSettings;
                asyncResult.RetransmitSequenceNumber = retransmitSequenceNumber;
                
                // request the messages.
                asyncResult.Session.BeginRepublish(this, retransmitSequenceNumber, asyncResult.RequestSettings, OnRepublishComplete, asyncResult);                
                return asyncResult;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.BeginRepublish");
                }
            }
        }
        
        /// <summary>
        /// Waits for the request to republish a message.
        /// </summary>
        /// <param name="result">The result.</param>
        public NotificationMessage EndRepublish(IAsyncResult result)
        {
            if (TraceStackSession.IncludeInterfaceCall)
            {   
                TraceStackSession.InterfaceCall(
                    "=> Subscription.EndRepublish(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId,
                    (m_session != null)?m_session.SessionId:null);
            }
            
            RepublishAsyncResult asyncResult = (RepublishAsyncResult)result;
            
            try
            { 
                AsyncResultBase.WaitForComplete(result);
                return asyncResult.Message;
            }
            finally
            {
                if (TraceStackSession.IncludeInterfaceCall)
                {   
                    TraceStackSession.InterfaceCall("<= Subscription.EndRepublish");
                }
            }
        }

        /// <summary>
        /// Called when the BeginRepublish call completes.
        /// </summary>
        private void OnRepublishComplete(IAsyncResult result)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow(
                    "=> Subscription.OnRepublishComplete(SubscriptionId={0}, SessionId={1})", 
                    m_subscriptionId, 
                    (m_session != null)?m_session.SessionId:null);
            }
            
            RepublishAsyncResult asyncResult = (RepublishAsyncResult)result.AsyncState;

            try
            {
                NotificationMessage message;
                asyncResult.Session.EndRepublish(result, out message);
                asyncResult.Message = message;

                if (TraceStackSession.IncludeData)
                {
                    TraceBlock block = TraceStackSession.StartDataBlock();
                    
                    TraceStackSession.Data(block, "Subscription.Republish {");
                    TraceStackSession.Data(block, "   SequenceNumber={0}", message.SequenceNumber);
                    TraceStackSession.Data(block, "   PublishTime={0:HH:mm:ss.fff}", message.PublishTime.ToLocalTime());
                    TraceStackSession.Data(block, "   SequenceNumber={0}", message.NotificationData);
                    TraceStackSession.Data(block, "} Subscription.Republish");

                    TraceStackSession.EndDataBlock(block);
                }

                // check the sequence number to ensure no updates were lost.
                CheckSequenceNumber(message.SequenceNumber, null);

                // check for notifications.
                RaiseNotificationMessageReceivedEvent(message, true);                

                // raise data changed events.
                RaiseDataChangedEvent(message, true);
                
                // raise events.
                RaiseNewEventsEvent(message, true);

                asyncResult.OperationCompleted();
            }
            catch (Exception e)
            {
                asyncResult.Fault(e);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnRepublishComplete");
                }
            }        
        }
        #endregion

        #region Internal Sessions
        /// <summary>
        /// Raised when a Publish response is received for the subscription.
        /// </summary>
        /// <param name="availableSequenceNumbers">The available sequence numbers from the publish response.</param>
        /// <param name="notificationMessage">The notification message.</param>
        /// <param name="moreNotifications">if set to <c>true</c> there are more notifications.</param>
        internal void PublishReceived(
            List<uint> availableSequenceNumbers,
            bool moreNotifications,
            NotificationMessage notificationMessage)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow("=> Subscription.PublishReceived");
            }

            try
            {
                // get status.
                CheckSequenceNumber(notificationMessage.SequenceNumber, availableSequenceNumbers);

                // send the publish notification to the subscription.
                if (!RaiseNotificationMessageReceivedEvent(notificationMessage, false))
                {
                    // remember the number of the last keep alive.
                    lock (m_lock)
                    {
                        // handle notification.
                        m_lastNotificationWasKeepAlive = true;
                        return;
                    }
                }

                // remember the number of the last notification.
                lock (m_lock)
                {
                    // handle notification.
                    m_lastNotificationWasKeepAlive = false;
                }

                // hook to raise data changed notifications.
                RaiseDataChangedEvent(notificationMessage, false);                

                // hook to notify of event notifications.
                RaiseNewEventsEvent(notificationMessage, false);                

                // hook to notify of publish error.
                CheckStatusChangeNotification(notificationMessage);
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.PublishReceived");
                }
            }
        }        
        
        /// <summary>
        /// Gets the acknowledgements to send
        /// </summary>
        /// <param name="acknowledgements"></param>
        internal void GetAcknowledgements(SubscriptionAcknowledgementCollection acknowledgements)
        {
            lock (m_lock)
            {
                // The list is created lazily, so null simply means nothing has been confirmed yet.
                if (m_confirmedSequenceNumbers != null)
                {
                    foreach (uint sequenceNumber in m_confirmedSequenceNumbers)
                    {
                        acknowledgements.Add(new SubscriptionAcknowledgement() { SubscriptionId = this.SubscriptionId, SequenceNumber = sequenceNumber });
                    }

                    // Cleared after copying so each sequence number is acknowledged only once.
                    m_confirmedSequenceNumbers.Clear();
                }
            }
        }

        /// <summary>
        /// Updates the status with a new error.
        /// </summary>
        /// <param name="newStatus"></param>
        /// <param name="error"></param>
        internal void UpdateStatus(SubscriptionConnectionStatus newStatus, StatusCode error)
        {
            SubscriptionStatusChangedEventArgs args = null;

            lock (m_lock)
            {
                SubscriptionConnectionStatus oldStatus = this.ConnectionStatus;

                // update status.
                this.ConnectionStatus = newStatus;
                State state = m_state;

                switch (newStatus)
                {
                    case SubscriptionConnectionStatus.Created: { m_state = State.Created; break; }
                    case SubscriptionConnectionStatus.Transferred: { m_state = State.Created; break; }
                    case SubscriptionConnectionStatus.WarningKeepAliveLate: { m_state = State.Created; break; }
                    case SubscriptionConnectionStatus.Error: { m_state = State.Error; break; }
                    case SubscriptionConnectionStatus.Deleted: { m_state = State.Deleted; break; }
                }
                
                // check if the state has changed.
                if (state != m_state)
                {
                    // terminate watchdog.
                    if (m_state != State.Error && m_watchdogTimer != null)
                    {
                        m_watchdogTimer.Dispose();
                        m_watchdogTimer = null;
                    }
                    
                    // start watchdog.
                    if (m_state == State.Created)
                    {
                        // The receive time is reset so the new timer does not report a late
                        // keep-alive straight away.
                        m_lastPublishReceived = Utils.GetTickCount();
                        // The due time and period both equal the server-revised keep-alive time,
                        // truncated to whole milliseconds.
                        m_watchdogTimer = new Timer(OnWatchdogCycle, null, (int)this.CurrentMaxKeepAliveTime, (int)this.CurrentMaxKeepAliveTime);
                    }
                }
                                
                // notify of changes.
                if (oldStatus != newStatus)
                {
                    if (TraceStackSession.IncludeInfo)
                    {
                        TraceStackSession.Info("Subscription.StatusChanged [");
                        TraceStackSession.Info("   OldStatus={0}", oldStatus);
                        TraceStackSession.Info("   NewStatus={0}", newStatus);
                        TraceStackSession.Info("   Error={0}", error);
                        TraceStackSession.Info("] Subscription.StatusChanged");
                    }
                    
                    args = new SubscriptionStatusChangedEventArgs(newStatus, oldStatus, error);
                }
            }
            
            // The handler is called outside the lock so it can call back into the subscription
            // without deadlocking.
            if (args != null && this.StatusChanged != null)
            {
                try
                {
                    if (TraceStackSession.IncludeInterfaceCall)
                    {   
                        TraceStackSession.InterfaceCall("Calling StatusChanged EventHandler");
                    }

                    StatusChanged(this, args);
                    
                    if (TraceStackSession.IncludeInterfaceCall)
                    {   
                        TraceStackSession.InterfaceCall("StatusChanged EventHandler returned");
                    }
                }
                catch (Exception e)
                {
                    TraceStackSession.Error(e, "Unexpected error reporting subscription status change.");
                }
            }
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Called by the watchdog timer.
        /// </summary>
        private void OnWatchdogCycle(object state)
        {
            if (TraceStackSession.IncludeProgramFlow)
            {   
                TraceStackSession.ProgramFlow("=> Subscription.OnWatchdogCycle");
            }

            try
            {
                long lastPublishReceived = Utils.GetTickCount();
                SubscriptionConnectionStatus currentStatus = SubscriptionConnectionStatus.Created;

                lock (m_lock)
                {
                    lastPublishReceived = m_lastPublishReceived;
                    currentStatus = this.ConnectionStatus;
                }

                // A deleted subscription is left alone so the watchdog cannot revive its status.
                if (currentStatus == SubscriptionConnectionStatus.Deleted)
                {
                    return;
                }

                // report a late keep alive after one and a half keep alive periods without a publish.
                bool watchdogError = (lastPublishReceived + (CurrentMaxKeepAliveTime*1.5)) < Utils.GetTickCount();
                
                if (TraceStackSession.IncludeData && TraceStackTransport.IncludeData)
                {
                    TraceStackTransport.Data(
                        "Subscription.Watchdog {{ LastPublishReceived={0} CurrentMaxKeepAliveTime={1} WatchdogError={2} }}",
                        lastPublishReceived, 
                        this.CurrentMaxKeepAliveTime, 
                        watchdogError);
                }
                
                if (watchdogError)
                {
                    this.UpdateStatus(
                        SubscriptionConnectionStatus.WarningKeepAliveLate, 
                        new StatusCode(StatusCodes.BadCommunicationError, "Subscription is not receiving publishes."));
                }
                else
                {
                    this.UpdateStatus(
                        SubscriptionConnectionStatus.Created, 
                        StatusCodes.Good);
                }
            }
            catch (Exception e)
            {
                TraceStackSession.Error(e, "Unexpected handling subscription watchdog timer.");
            }
            finally
            {
                if (TraceStackSession.IncludeProgramFlow)
                {   
                    TraceStackSession.ProgramFlow("<= Subscription.OnWatchdogCycle");
                }
            }
        }

        /// <summary>
        /// Raised when a data changed notifcation is received for the subscription.
        /// </summary>
        /// <param name="message">The notification message.</param>
        /// <param name="republish">if set to <c>true</c> the data is being republished.</param>
        private bool RaiseNotificationMessageReceivedEvent(NotificationMessage message, bool republish)
        {
            // must raise the event even if the notifcations are empty because subclass is checking for the arrival 
            // of data change acknowledgements.
            if (TraceStackSession.IncludeData)
            {
                TraceBlock block = TraceStackSession.StartDataBlock();               
                
                TraceStackSession.Data(block, "NotificationMessage {");
                TraceStackSession.Data(block, "   SequenceNumber={0}", message.SequenceNumber);
                TraceStackSession.Data(block, "   PublishTime={0:HH:mm:ss.fff}", message.PublishTime.ToLocalTime());

                if (message.NotificationData != null)
                {
                    foreach (ExtensionObject notification in message.NotificationData)
                    {
                        TraceStackSession.Data(block, "   NotificationData={0}", notification);
                    }
                }

                TraceStackSession.Data(block,
                    "} NotificationMessage");

                TraceStackSession.EndDataBlock(block);
            }
            
            NotificationMessageReceivedEventArgs args = new NotificationMessageReceivedEventArgs(message, republish);

            NotificationMessageReceivedEventHandler callback = NotificationMessageReceived;

            if (callback != null)
            {
                try
                {
                    if (TraceStackSession.IncludeProgramFlow)
                    {   
                        TraceStackSession.ProgramFlow("Calling NotificationMessageReceived EventHandler");
                    }

                    callback(this, args);
                }
                catch (Exception e)
                {
                    TraceStackSession.Error(e, "Unexpected error raising NotificationMessageReceived event.");
                }
            }

            // nothing left to do for empty notifications.
            if (message.NotificationData == null || message.NotificationData.Count == 0)
            {
                return false;
            }

            // save the sequence number of the confirmed notification.
            if (args.Confirmed)
            {
                lock (m_lock)
                {
                    if (m_confirmedSequenceNumbers == null)
                    {
                        m_confirmedSequenceNumbers = new List<uint>();
                    }

                    if (!m_confirmedSequenceNumbers.Contains(message.SequenceNumber))
                    {
                        m_confirmedSequenceNumbers.Add(message.SequenceNumber);
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Raised when a data changed notifcation is received for the subscription.
        /// </summary>
        /// <param name="message">The notification message.</param>
        /// <param name="republish">if set to <c>true</c> the data is being republished.</param>
        private void RaiseDataChangedEvent(NotificationMessage message, bool republish)
        {
            List<DataChange> values = new List<DataChange>();
             
            // Notifications are collected under the lock, and the handler is called afterwards
            // without it.
            lock (m_lock)
            {
                foreach (ExtensionObject notification in message.NotificationData)
                {
                    DataChangeNotification dataChange = notification.Body as DataChangeNotification;
                    
                    if (dataChange == null)
                    {
                        continue;
                    }
                    
                    foreach (MonitoredItemNotification monitoredItemNotification in dataChange.MonitoredItems)
                    {
                        // find the monitored item.
                        MonitoredItem monitoredItem = null;
                        
                        // Notifications for client handles no longer registered, such as deleted
                        // or unmapped items, are dropped.
                        if (!m_monitoredItemsByClientHandle.TryGetValue(monitoredItemNotification.ClientHandle, out monitoredItem))
                        {
                            continue;
                        }
                        
                        DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;

                        // update LastValue.
                        if (dataMonitoredItem != null)
                        {
                            // LastValue is replaced when there is no previous value, when the new
                            // value has no source timestamp, or when it is newer. This keeps a
                            // republished older value from overwriting a newer one.
                            if (dataMonitoredItem.LastValue == null || monitoredItemNotification.Value.SourceTimestamp == DateTime.MinValue || dataMonitoredItem.LastValue.SourceTimestamp < monitoredItemNotification.Value.SourceTimestamp)
                            {
                                dataMonitoredItem.LastValue = monitoredItemNotification.Value;
                            }
                        }

                        DataChange args = new DataChange();                    
                        args.MonitoredItem = monitoredItem as DataMonitoredItem;
                        args.Value = monitoredItemNotification.Value;
                        args.Republish = republish;
                        values.Add(args);
                    }
                }
            } // end lock.
                        
            if (values.Count > 0)
            {
                DataChangedEventHandler callback = this.DataChanged;

                if (callback != null)
                {
                    try
                    {
                        if (TraceStackSession.IncludeProgramFlow)
                        {   
                            TraceStackSession.ProgramFlow("Calling DataChanged EventHandler");
                        }
                        
                        callback(this, new DataChangedEventArgs(values));
                    }
                    catch (Exception e)
                    {
                        TraceStackSession.Error(e, "Unexpected error raising data change event.");
                    }
                }
            }
        }

        /// <summary>
        /// Raised when an event notification is received for the subscription.
        /// </summary>
        /// <param name="message">The notification message that contains the event notification.</param>
        /// <param name="republish">if set to <c>true</c> the data is being republished.</param>
        private void RaiseNewEventsEvent(NotificationMessage message, bool republish)
        {
            List<NewEvent> newEvents = new List<NewEvent>();

            lock (m_lock)
            {
                foreach (ExtensionObject notification in message.NotificationData)
                {
                    EventNotificationList eventList = notification.Body as EventNotificationList;
                    
                    if (eventList == null)
                    {
                        continue;
                    }
                    
                    foreach (EventFieldList eventFieldList in eventList.Events)
                    {
                        // find the monitored item.
                        MonitoredItem monitoredItem = null;
                        
                        if (!m_monitoredItemsByClientHandle.TryGetValue(eventFieldList.ClientHandle, out monitoredItem))
                        {
                            continue;
                        }

                        // create notification arguments.
                        NewEvent newEvent = new NewEvent();
                        newEvent.MonitoredItem = monitoredItem as EventMonitoredItem;
                        newEvent.Event = eventFieldList;
                        newEvent.Republish = republish;

                        newEvents.Add(newEvent);
                    }
                }
            } // end lock
                        
            if (newEvents.Count > 0)
            {
                NewEventsEventHandler callback = NewEvents;

                if (callback != null)
                {
                    try
                    {
                        if (TraceStackSession.IncludeProgramFlow)
                        {   
                            TraceStackSession.ProgramFlow("Calling NewEvents EventHandler");
                        }
                        
                        callback(this, new NewEventsEventArgs(newEvents));
                    }
                    catch (Exception e)
                    {
                        TraceStackSession.Error(e, "Unexpected error raising events event.");
                    }
                }
            }
        }

        /// <summary>
        /// Raised when a subscription is re-created.
        /// </summary>
        private void RaiseRecreatedEvent(SubscriptionRecreatedEventArgs args)
        {
            SubscriptionRecreatedEventHandler callback = Recreated;

            if (callback != null)
            {
                try
                {
                    if (TraceStackSession.IncludeProgramFlow)
                    {   
                        TraceStackSession.ProgramFlow("Calling Recreated EventHandler");
                    }
                    
                    callback(this, args);
                }
                catch (Exception e)
                {
                    if (TraceStackSession.IncludeError)
                    {   
                        TraceStackSession.Error(e, "Unexpected error raising Recreated event");
                    }
                }
            }
        }

        /// <summary>
        /// Checks a new sequence number for problmes.
        /// </summary>
        /// <param name="sequenceNumber">The sequence number.</param>
        /// <param name="availableSequenceNumbers">The available sequence numbers.</param>
        private void CheckSequenceNumber(uint sequenceNumber, List<uint> availableSequenceNumbers)
        {
            MissingSequenceNumberEventArgs args = null;
            uint largestSequenceNumber = 0;

            lock (m_lock)
            {
                // check for lost data.
                m_lastPublishReceived = Utils.GetTickCount();

                // Advances the in-sequence counter only when the message is exactly the next one;
                // a gap leaves it unchanged. For example, with 5 as the last in sequence, 6
                // advances it to 6, but 8 leaves it at 5 while the largest seen becomes 8.
                if ((m_lastNumberInSequence + 1) == sequenceNumber)
                {
                    m_lastNumberInSequence = sequenceNumber;
                }

                // check if a later sequence number was already received.
                if (m_largestSequenceNumber < sequenceNumber)
                {
                    m_largestSequenceNumber = sequenceNumber;
                }

                // remember the available sequence numbers in the latest publish response.
                if (availableSequenceNumbers != null)
                {
                    m_availableSequenceNumbers = availableSequenceNumbers;

                    // save confirmed sequence numbers.
                    for (int ii = 0; ii < m_availableSequenceNumbers.Count; ii++)
                    {
                        // Every available number strictly below the last in-sequence number is
                        // queued for acknowledgement. Numbers at or above it stay unacknowledged
                        // so they can still be republished.
                        if (m_lastNumberInSequence > m_availableSequenceNumbers[ii])
                        {
                            if (m_confirmedSequenceNumbers == null)
                            {
                                m_confirmedSequenceNumbers = new List<uint>();
                            }

                            if (!m_confirmedSequenceNumbers.Contains(m_availableSequenceNumbers[ii]))
                            {
                                m_confirmedSequenceNumbers.Add(m_availableSequenceNumbers[ii]);
                            }
                        }
                    }

                    // sequence numbers are not consecutive so remember them and try
                    // republishing.
                    if (m_largestSequenceNumber > (m_lastNumberInSequence + 2))
                    {
                        // The missing-sequence event is raised only while the subscription is in
                        // the Created state. The largest number is still saved below so that a
                        // reset can apply it.
                        if (m_state == State.Created)
                        {
                            args = new MissingSequenceNumberEventArgs(
                                sequenceNumber, 
                                m_lastNumberInSequence, 
                                m_largestSequenceNumber, 
                                availableSequenceNumbers);
                        }
                        
                        // save the largest sequence number to restart after the republish.
                        largestSequenceNumber = m_largestSequenceNumber;
                    }
                }
            } // end lock.

            if (TraceStackSession.IncludeData)
            {
                TraceBlock block = TraceStackSession.StartDataBlock();
                
                TraceStackSession.Data(block, "SequenceNumbers {");
                TraceStackSession.Data(block, "   SubscriptionId={0}", m_subscriptionId);
                TraceStackSession.Data(block, "   CurrentSequenceNumber={0}", sequenceNumber);
                TraceStackSession.Data(block, "   LastNumberInSequence={0}", m_lastNumberInSequence);
                TraceStackSession.Data(block, "   LargestSequenceNumber={0}", m_largestSequenceNumber);
                TraceStackSession.Data(block, "   AvailableSequenceNumbers={0}", new Variant((IEnumerable<uint>)availableSequenceNumbers));
                TraceStackSession.Data(block, "} SequenceNumbers");
                
                TraceStackSession.EndDataBlock(block);
            }

            if (args != null)
            {
                MissingSequenceNumberEventHandler callback = MissingSequenceNumber;

                if (callback != null)
                {
                    try
                    {
                        if (TraceStackSession.IncludeProgramFlow)
                        {   
                            TraceStackSession.ProgramFlow("Calling MissingSequenceNumber EventHandler");
                        }
                        
                        callback(this, args);
                        
                        // reset the last number in the sequence.
                        if (args.Reset)
                        {
                            // The lock is taken again because the handler ran outside it and other
                            // threads may have advanced the counter meanwhile.
                            lock (m_lock)
                            {
                                if (m_lastNumberInSequence < largestSequenceNumber)
                                {
                                    m_lastNumberInSequence = largestSequenceNumber;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        TraceStackSession.Error(e, "Unexpected error raising RepublishError event.");
                    }
                }
            }
        }
        
        /// <summary>
        /// Checks the status change notificatoin for errors.
        /// </summary>
        private void CheckStatusChangeNotification(NotificationMessage message)
        {
            lock (m_lock)
            {
                foreach (ExtensionObject notification in message.NotificationData)
                {
                    StatusChangeNotification statusChange = notification.Body as StatusChangeNotification;

                    if (statusChange == null)
                    {
                        continue;
                    }

                    StatusCode status = statusChange.Status;

                    // the subscription is no longer available on this session.
                    if (status.Code == StatusCodes.GoodSubscriptionTransferred || status.Code == StatusCodes.BadTimeout)
                    {
                        UpdateStatus(SubscriptionConnectionStatus.Deleted, statusChange.Status);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the state.
        /// </summary>
        private void CheckInState(State state)
        {
            // Operations require an exact state. For example, Modify fails while the subscription
            // is in the Error state.
            if (m_state != state)
            {
                throw new InvalidOperationException("The operation is not available because the subscription is in the '" + m_state.ToString() + "' state.");
            }
        }
        
        /// <summary>
        /// Checks that the state.
        /// </summary>
        private void CheckNotInState(State state)
        {
            if (m_state == state)
            {
                throw new InvalidOperationException("The operation is not available because the subscription is in the '" + m_state.ToString() + "' state.");
            }
        }
        #endregion        
    }
}
