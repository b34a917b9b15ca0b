/*
 * Publishes Windows event logs as objects in the server's address space, each fed by a binding
 * from the event data source. Startup resolves the node manager and the event data source, then
 * turns configuration options into the public properties. CreateAsync then builds nodes on a
 * worker thread. It finds or creates a folder named by BrowseName under ParentNodeId, adds each
 * log listed in LogNames, and, when StartPath is set, queries logs below it and mirrors their
 * relative paths as folders. Each added log is kept in eventSources so that Shutdown can stop its
 * watcher, which makes Startup a precondition for CreateAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Framework.Components.Windows.EventLog;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.UaLandaliaRobotics;
using AccessLevels = NormeTra.UaBase.AccessLevels;
using DataTypeIds = NormeTra.UaBase.DataTypeIds;
using ObjectTypeIds = NormeTra.UaBase.ObjectTypeIds;
using VariableTypeIds = NormeTra.UaBase.VariableTypeIds;

namespace TorteRen.Framework.Components.Windows
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	public class EventLogProvider : IStructureProvider
	{
		/// <summary>
		/// Only configuration may be null; each of the other arguments throws ArgumentNullException
		/// when null.
		/// </summary>
		public EventLogProvider([NotNull] IDataSourceRepository repository, [NotNull] IKxrResourceManager kxrResourceManager, [NotNull] IClock clock,
			[CanBeNull] TelbeliaComponentConfig configuration)
		{
			this.configuration = configuration;
			this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
			this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
			KxrResourceManager = kxrResourceManager ?? throw new ArgumentNullException(nameof(kxrResourceManager));
		}

		/// <summary>
		/// This is the runtime type's name, so a subclass reports its own name in every trace
		/// message.
		/// </summary>
		public string DisplayName => GetType().Name;

		public void Startup(IStructureProviderManager nodeMgr)
	    {
	        // A manager of any other type also fails with ArgumentNullException, even though the
	        // argument itself is not null.
	        nodeManager = nodeMgr as IFrameworkNodeManager;
	        if (nodeManager == null)
	            throw new ArgumentNullException(nameof(nodeMgr));

	        // This is a direct cast, so a data source of another type fails here with
	        // InvalidCastException.
	        messageSource =
	            (EventDataSource<WinEventSourceProfile>)repository.GetDataSource(WinEventSourceProfile.Instance);
	        // This has to run after nodeManager is set, because ReadConfiguration uses its
	        // namespace table and browse-path lookup.
	        ReadConfiguration();
	    }

		public void AfterReconfig()
		{
		}

		public void BeforeReconfig()
		{
		}

		public Task CreateAsync()
		{
			TraceModule.ProgramFlow(DisplayName + " started.");
			// The returned task completes when the nodes are built; exceptions thrown outside
			// CreateInternal's own handlers fault it.
			return Task.Run(CreateInternal);
		}

		public void Shutdown()
		{
			// Each watcher count is reset before its watcher is disposed, and the list is then
			// cleared so that a second Shutdown does nothing.
			foreach (var eventSource in eventSources)
			{
				eventSource.LogWatcherCount = 0;
				eventSource.LogWatcher?.Dispose();
			}

			eventSources.Clear();

		}

        public string BrowseName { get; set; }
        public List<string> LogNames { get; set; }
        public int MaxDepth { get; set; }
        public NodeId ParentNodeId { get; set; }
        public string StartPath { get; set; }

	    private IKxrResourceManager KxrResourceManager { get; }

        /// <summary>
        /// Any other data info type gets only a warning. Exceptions from the node steps are logged
        /// and swallowed, so one failing log does not stop the others from being added.
        /// </summary>
        private void AddEventLog([NotNull] IDataInfo dataInfo, NodeId logNode)
	    {
	        var eventDataInfo = dataInfo as WinEventDataDataInfo;
	        if (eventDataInfo == null)
	        {
	            TraceModule.Warning("DataInfo is not an instance of WinEventDataInfo.");
	            return;
	        }

	        try
	        {
	            var eventLogObject = nodeManager.CreateObject(logNode, // parent node
	                    eventDataInfo.LogName, // browse name
	                    ObjectTypeIds.BaseObjectType, ReferenceTypeIds.HasComponent, eventDataInfo.Description)
	                ;

                eventLogObject.UserData = messageSource.CreateBinding(eventDataInfo, eventLogObject.NodeId, nodeManager);
                eventDataInfo.Bind((BaseNodeManager)nodeManager, eventLogObject.NodeId);
	            // The entry is recorded before the notifier and property steps, so it stays
	            // registered for Shutdown even if those steps throw.
	            eventSources.Add(eventDataInfo);

	            // This lets clients subscribe to the log's events and read their history.
	            eventLogObject.EventNotifier = EventNotifiers.HistoryRead |
	                                           EventNotifiers.SubscribeToEvents;
	            // This adds a HasNotifier reference between the log object and logNode, which is
	            // the folder the log was placed in.
	            nodeManager.AddReference(nodeManager.Server.DefaultRequestContext, eventLogObject.NodeId,
	                ReferenceTypeIds.HasNotifier, true, logNode, true);

                CreateVariableSettings settings = new CreateVariableSettings();
                settings.ParentNodeId = eventLogObject.NodeId;
                settings.ReferenceTypeId = ReferenceTypeIds.HasProperty;
                // The node id is derived from the log object's id and the property name.
                settings.RequestedNodeId = nodeManager.CreateNextNodeId(eventLogObject.NodeId, "HistoricalEventFilter", NodeClass.Variable);
                settings.BrowseName = "HistoricalEventFilter";
                settings.AccessLevel = AccessLevels.CurrentRead;
                settings.DataType = DataTypeIds.EventFilter;
                settings.ValueRank = ValueRanks.Scalar;
                settings.MinimumSamplingInterval = 0;
                settings.Historizing = false;
                settings.TypeDefinitionId = VariableTypeIds.PropertyType;                
                // The read-only property exposes the data info's Filter.
                settings.Value = new Variant(eventDataInfo.Filter);
                nodeManager.CreateVariable(nodeManager.Server.DefaultRequestContext, settings);

            }
	        catch (Exception ex)
	        {
	            TraceModule.Error(ex, "Cannot add event log " + dataInfo.BrowseName + "!");
	        }
	    }

	    private void CreateInternal()
		{
			var sw = clock.StartNewStopwatch();

            // This makes sure a Diagnosis folder exists under the motion device system node,
            // searching up to 7 levels deep.
            if (nodeManager.FindNodeByBrowsePath<ObjectNode>(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem, new[] { "Diagnosis" }, 7) == null)
                nodeManager.CreateObject(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem, "Diagnosis", ObjectTypeIds.FolderType, ReferenceTypeIds.HasComponent);

            // ReadConfiguration fills ParentNodeId from the same lookup; if that ran before
            // Diagnosis existed, the value is null and is resolved here instead.
            if (ParentNodeId == null)
                ParentNodeId = nodeManager.FindNodeIdByBrowsePath(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem, new[] { "Diagnosis" }, 7);

            var logBookNode = default(NodeId);
            // Holding the shared in-memory node lock keeps the find and the create together, so
            // other code taking this lock cannot create the same folder in between.
            lock (nodeManager.InMemoryNodeLock)
			{
				logBookNode = nodeManager.FindNodeIdByBrowsePath(ParentNodeId, new[] { BrowseName }, 7);
				if (logBookNode == null)
				{
					try
					{
						logBookNode = nodeManager.CreateObject(ParentNodeId, BrowseName, ObjectTypeIds.FolderType, ReferenceTypeIds.Organizes).NodeId;
					}
					catch (Exception ex)
					{
						// If the folder cannot be created, no log is added and the timing is still
						// traced before returning.
						TraceModule.Error(ex, "Cannot create " + DisplayName + "!");
                        TraceModule.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", GetType().Name + ".CreateAsync");
                        return;
					}
				}
			}

            // Each name becomes an "event:#name" address; names the source does not know return
            // null and are skipped.
            var directLogNames = LogNames
                .Select(logName => messageSource.Get(new DataAddress(new Uri($"event:#{logName}"))))
                .Where(logDataInfo => logDataInfo != null);

		    foreach (var logDataInfo in directLogNames)
		        AddEventLog(logDataInfo, logBookNode);

            if (string.IsNullOrEmpty(StartPath))
                return;

            // The query results are materialised with ToList before any folders are created.
            var query =
		        messageSource.Query(new DataAddress(new Uri($"krcMessage:{StartPath}")), 10).ToList();

		    // reverse select logs under a certain branch which belongs in the folder state
		    foreach (var logDataInfo in query)
		    {
		        // For example, StartPath "/Sys" and normalized path "/Sys/App/Svc" give
		        // "/App/Svc", then "App/Svc" after trimming; the log is then placed in folder Svc
		        // inside folder App.
		        var localPath = logDataInfo.Address.NormalizedLocalPath.Substring(StartPath.Length).TrimStart('/');
		        if (!string.IsNullOrEmpty(localPath))
		        {
		            var ogPath = localPath.Split(new[] { '/' });
		            var parentFolderNode = CreateOrGetParentNode(logBookNode, ogPath);
		            if (parentFolderNode != null)
		                AddEventLog(logDataInfo, parentFolderNode);
		        }
		        else
		        {
		            // A log whose path equals StartPath goes directly into the log book folder.
		            AddEventLog(logDataInfo, logBookNode);
		        }
		    }
            TraceModule.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", GetType().Name + ".CreateAsync");
        }

	    /// <summary>
	    /// Walks the segments in order, reusing an existing child with that browse name and
	    /// otherwise creating a folder with an Organizes reference, then returns the last segment's
	    /// node.
	    /// </summary>
	    private NodeId CreateOrGetParentNode(NodeId startNode, string[] path)
	    {
	        var parentNode = startNode;

		    foreach (var nodeName in path)
	        {
	            var node = nodeManager.FindNodeIdByBrowsePath(parentNode, new[] {nodeName}, 7);
	            if (node != null)
	            {
                    parentNode = node;
	            }
	            else
	            {
	                parentNode = nodeManager.CreateObject(parentNode, nodeName, ObjectTypeIds.FolderType, ReferenceTypeIds.Organizes).NodeId;
	            }
	        }
	        return parentNode;
	    }


        /// <summary>
        /// Missing or empty options fall back to defaults: BrowseName "LogBook", MaxDepth 10, no
        /// LogNames, and an empty StartPath. A non-numeric MaxDepth throws a FormatException out of
        /// Startup.
        /// </summary>
        private void ReadConfiguration()
        {
            string browseName = null, maxDepth = null, parentNodeId = null, logNames = null, startPath = null;
            if (configuration != null)
            {
                configuration.Options.TryGetValue("BrowseName", out browseName);
                configuration.Options.TryGetValue("MaxDepth", out maxDepth);
                configuration.Options.TryGetValue("ParentNodeId", out parentNodeId);
                configuration.Options.TryGetValue("LogNames", out logNames);
                configuration.Options.TryGetValue("StartPath", out startPath);
            }
            
            // The option is parsed as an expanded node id and resolved against the server's
            // namespace table.
            ParentNodeId = !string.IsNullOrEmpty(parentNodeId) ? ExpandedNodeId.Parse(parentNodeId).ToNodeId(nodeManager.Server.NamespaceUris) : nodeManager.FindNodeIdByBrowsePath(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem, new[] { "Diagnosis" }, 7);
            BrowseName = !string.IsNullOrEmpty(browseName) ? browseName : "LogBook";
            MaxDepth = !string.IsNullOrEmpty(maxDepth) ? int.Parse(maxDepth) : 10;
            // For example, "Security;;System" gives ["Security", "System"], because empty entries
            // are dropped.
            LogNames = !string.IsNullOrEmpty(logNames) ? logNames.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>();
            StartPath = !string.IsNullOrEmpty(startPath) ? startPath : "";
        }


	    private IFrameworkNodeManager nodeManager;
	    private readonly IList<WinEventDataDataInfo> eventSources = new List<WinEventDataDataInfo>();

	    private readonly IClock clock;
	    private readonly TelbeliaComponentConfig configuration;
	    private readonly IDataSourceRepository repository;

	    private EventDataSource<WinEventSourceProfile> messageSource;
	}
}
