/*
 * Exposes remote file directories as location variables in an OPC UA address space and mirrors
 * each directory's files into a cache folder node. Startup checks the options and finds or creates
 * the cache folder. CreateAsync restores the locations saved in a JSON file, starts a polling
 * pipeline, and then recreates the location nodes. The pipeline reads the location variables,
 * drops cache folders that are no longer configured, and syncs files every 60 seconds.
 * FileLocationChangedEvent, raised by the add and delete methods, restarts the pipeline, and those
 * methods also restart a 5-second timer that saves the locations back to the JSON file.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.RemoteFiles;
using TorteRen.Framework.Implementation;
using Landalia.Reactive.Logger;
using Newtonsoft.Json;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// Acts as the structure provider that owns the location container and the cache folder nodes.
    /// Through IMethodDispatcher it also maps the three FileLocationType method calls to the add
    /// and delete handlers below.
    /// </summary>
    [UsedImplicitly]
    public class RemoteFilesProvider : InMemoryVariablesStructureProvider, IMethodDispatcher
    {
        // Exactly what we want, lock a single instance globally accross all instances
        private static readonly object FileLock = new object();

        /// <summary>
        /// The max cache age.
        /// </summary>
        private static readonly TimeSpan MaxCacheAge = TimeSpan.FromDays(10);

        /// <summary>
        /// The landalia environment.
        /// </summary>
        private readonly IEnvironment environment;

        /// <summary>
        /// An abstraction to the filesystem.
        /// </summary>
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// The complete file location configuration.
        /// </summary>
        private RemoteFiles.FileLocationConfig configuration;

        /// <summary>
        /// The folder that contains all cached files.
        /// </summary>
        private NodeId cacheDirFolderNodeId = NodeId.Null;

        /// <summary>
        /// The object id of the object that contains the configuration.
        /// </summary>
        private NodeId configObjectId = NodeId.Null;

        /// <summary>
        /// This class represents the <see cref="IDisposable"/> and can be used
        /// as a return value when subscribing to observables.
        /// </summary>
        private IDisposable disposable = System.Reactive.Disposables.Disposable.Empty;

        /// <summary>
        /// The wildcard used for file filtering.
        /// </summary>
        private Wildcard Filter { get; set; } = new Wildcard("*");

        /// <summary>
        /// Event handler for events on file types configuration changed.
        /// </summary>
        public event NewFileLocationEventHandler  FileLocationChangedEvent;

        /// <summary>
        /// The save timer.
        /// </summary>
        private Timer SaveTimer
        {
            // Null until the first add or delete call, and null again after StopTimer;
            // StartSaveTimer creates it lazily.
            get;
            set;
        }

        /// <summary>
        /// The persistence file name.
        /// </summary>
        private string PersistenceFileName
        {
            // Set to ConfigFileName in CreateInternal; PersistConfiguration combines it with
            // PersistenceFileLocation into the path it writes.
            get;
            set;
        }

        /// <summary>
        /// The persistence file location.
        /// </summary>
        private string PersistenceFileLocation
        {
            // Taken from the DataLandaliaAppsConfigured known folder, the same folder
            // ReadPersistenceFile looks in for ConfigFileName.
            get;
            set;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteFilesProvider"/> class.
        /// </summary>
        /// <param name="dataSourceRepository">Provides access to the data sources.</param>
        /// <param name="fileSystem">An abstraction to the filesystem.</param>
        /// <param name="environment">The landalia environment.</param>
        /// <param name="clock">The clock.</param>
        /// <param name="configuration">The configuration.</param>
        /// <exception cref="ArgumentNullException">Occurs when one of the given parameters are null.</exception>
        public RemoteFilesProvider(
            IDataSourceRepository dataSourceRepository,
            IFileSystem fileSystem,
            IEnvironment environment,
            IClock clock,
            TelbeliaComponentConfig configuration)
            :base(dataSourceRepository,
                clock,
                configuration)
        {
            // Only these two arguments are null-checked here; the others go straight to the base
            // constructor.
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <inheritdoc />
        public override void Startup(IStructureProviderManager frameworkNodeManager)
        {
            // The base Startup call comes before any use of Configuration or NodeManager below.
            base.Startup(frameworkNodeManager);
            if (Configuration == null)
            {
                throw new InvalidOperationException("No configuration for RemoteFilesProvider given.");
            }

            // Each required option is checked before any value is stored. A missing one fails
            // startup with InvalidOperationException and leaves the properties unset. Filter is
            // not among the checked options.
            if (string.IsNullOrWhiteSpace(Configuration.Options["BrowseName"]))
            {
                throw new InvalidOperationException("No BrowseName for RemoteFilesProvider given.");
            }

            if (string.IsNullOrWhiteSpace(Configuration.Options["ConfigFileName"]))
            {
                throw new InvalidOperationException("No ConfigFileName for RemoteFilesProvider given.");
            }

            if (string.IsNullOrWhiteSpace(Configuration.Options["BrowseNameCacheObject"]))
            {
                throw new InvalidOperationException("No BrowseNameCacheObject for RemoteFilesProvider given.");
            }

            if (string.IsNullOrWhiteSpace(Configuration.Options["CacheDirectoryNodeId"]))
            {
                throw new InvalidOperationException("No CacheDirectoryNodeId for RemoteFilesProvider given.");
            }

            if (string.IsNullOrWhiteSpace(Configuration.Options["ParentNodeId"]))
            {
                throw new InvalidOperationException("No ParentNodeId for RemoteFilesProvider given.");
            }

            this.BrowseName = Configuration.Options["BrowseName"];
            this.ConfigFileName = Configuration.Options["ConfigFileName"];
            this.BrowseNameCacheObject = Configuration.Options["BrowseNameCacheObject"];
            // Replaces the default "*" wildcard; UpdateFileSystem copies only remote files whose
            // names match it.
            this.Filter = new Wildcard(Configuration.Options["Filter"]);

            // The option may name its namespace by URI; ToNodeId maps it to the namespace index
            // this server uses now.
            var cacheDirNodeId = ExpandedNodeId.Parse(Configuration.Options["CacheDirectoryNodeId"]);
            this.CacheDirNodeId = cacheDirNodeId.ToNodeId(NodeManager.Server.NamespaceUris);

            var parentNodeId = ExpandedNodeId.Parse(Configuration.Options["ParentNodeId"]);
            this.ParentNodeId = parentNodeId.ToNodeId(NodeManager.Server.NamespaceUris);
            // An existing object named BrowseNameCacheObject under the cache directory node is
            // reused. Otherwise a new FileDirectoryType object is created there with an Organizes
            // reference, and its id becomes the root for all cached location folders.
            var cacheDirFolderNode = NodeManager.FindNodeIdByBrowsePath(this.CacheDirNodeId, new[] { this.BrowseNameCacheObject });

            this.cacheDirFolderNodeId = cacheDirFolderNode == null
                       ? NodeManager.CreateObject(
                               this.CacheDirNodeId,
                               new QualifiedName(this.BrowseNameCacheObject, NodeManager.DefaultNamespaceIndex),
                               ObjectTypeIds.FileDirectoryType,
                               ReferenceTypeIds.Organizes)
                           .NodeId
                       : cacheDirFolderNode;
        }

        /// <summary>
        /// Wird vom System aufgerufen um die Ressourcen freizugeben.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            // StopTimer disposes the timer without invoking OnSave, so a save still waiting on the
            // timer is not performed.
            this.StopTimer();
            // Ends the polling subscription created in CreateInternal. Until then the field holds
            // an empty disposable, so disposing it does nothing.
            this.disposable.Dispose();
        }

        /// <summary>
        /// Creates a file location node for every file location configured at the server.
        /// </summary>
        /// <returns>A task.</returns>
        public override Task CreateAsync()
        {
            // Timed with the injected clock; the finally block logs the elapsed milliseconds
            // whether or not CreateInternal threw.
            var sw = this.Clock.StartNewStopwatch();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{this.DisplayName} started.");

            // Running on the thread pool keeps the caller from blocking on AddConfiguration, which
            // can sleep for long stretches. Exceptions are logged and swallowed, so the returned
            // task completes successfully even when setup failed.
            return Task.Run(
                () =>
                    {
                        try
                        {
                            this.CreateInternal();
                        }
                        catch (Exception ex)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                                ex,
                                $"Fatal error in {this.DisplayName}!");
                        }
                        finally
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"{this.DisplayName} finished {sw.ElapsedMilliseconds}[ms].",
                                this.GetType().Name + ".CreateAsync");
                        }
                    });
        }

        /// <summary>
        /// Gets or sets the browse Name.
        /// </summary>
        private string BrowseName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the browse name of the object that hold the cached files.
        /// </summary>
        private string BrowseNameCacheObject
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the node id of the cacheDirectory.
        /// </summary>
        private NodeId CacheDirNodeId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the ConfigFileName.
        /// </summary>
        private string ConfigFileName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the node id of the parent folder.
        /// Defines where the file locations should be created.
        /// </summary>
        private NodeId ParentNodeId
        {
            get; set;
        }

        /// <summary>
        /// Reads the persistence file and returns <see cref="RemoteFiles.FileLocationConfig"/>.
        /// </summary>
        /// <returns><see cref="RemoteFiles.FileLocationConfig"/>.</returns>
        private RemoteFiles.FileLocationConfig ReadPersistenceFile()
        {
            // An empty name yields an empty config, while a missing file yields null;
            // CreateInternal turns both into an empty FileLocationConfig.
            if (string.IsNullOrEmpty(ConfigFileName))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"ConfigFileName of is null or empty.");
                return new RemoteFiles.FileLocationConfig();
            }

            var file = environment.GetFileInfo(KnownFolder.DataLandaliaAppsConfigured, ConfigFileName);
            if (!file.Exists)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Persistence files does not exist.");
                return null;
            }

            string jsonString;
            // The lock is held only while reading the text, so JSON parsing runs outside the
            // static lock that PersistConfiguration takes for writing.
            lock (FileLock)
            {
                jsonString = fileSystem.File.ReadAllText(file.FullName);
            }

            // A JSON document containing just null deserializes to null, which is replaced by an
            // empty config.
            var config = JsonConvert.DeserializeObject<RemoteFiles.FileLocationConfig>(jsonString) ?? new RemoteFiles.FileLocationConfig();

            // Browse paths are saved with the namespace indexes the server used at save time. Each
            // one is remapped through the saved NamespaceTable to the indexes the server uses now.
            foreach (var remoteConfig in config.RemoteConfigurations)
            {
                if (remoteConfig.BrowsePath == null)
                {
                    continue;
                }

                try
                {
                    // Example: an element saved with index 2, where the saved table lists URI U at
                    // position 2, gets whatever index U has in the current server table, say 4.
                    remoteConfig.BrowsePath = this.AdjustNamespaceIndex(
                        remoteConfig.BrowsePath, 
                        config.NamespaceTable);
                }
                catch (Exception exc)
                {
                    // NamespaceIndex is out of bounds
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(exc, $"Failed to load remoteConfig {remoteConfig.LocationName}. Namespaces changed!");
                    // An index past the end of the saved table makes ElementAt throw. That entry
                    // keeps its original BrowsePath and the loop moves on to the next one.
                    continue;           
                }
            }

            return config;
        }

        /// <summary>
        /// Builds a new collection rather than changing elements in place. Each qualified name
        /// keeps its Name and takes the server's current index for the URI that the saved table
        /// lists at its old index.
        /// </summary>
        private QualifiedNameCollection AdjustNamespaceIndex(
            QualifiedNameCollection browsePath,
            List<string> configNamespaceTable)
        {
            var server = NodeManager.Server;
            var namespaceUris = server.NamespaceUris;
            var updatedBrowsePath = new QualifiedNameCollection();
            foreach (var element in browsePath)
            {
                // ElementAt throws ArgumentOutOfRangeException when the saved index lies beyond
                // the saved table; ReadPersistenceFile catches it.
                var namespaceUri = configNamespaceTable.ElementAt(element.NamespaceIndex);
                var namespaceIndex = (ushort)namespaceUris.IndexOf(namespaceUri);
                updatedBrowsePath.Add(new QualifiedName(element.Name, namespaceIndex));
            }

            return updatedBrowsePath;
        }

        /// <summary>
        /// Adds the configuration.
        /// </summary>
        /// <param name="config">The config.</param>
        private void AddConfiguration(RemoteFiles.FileLocationConfig config)
        {
            // Runs once from CreateInternal on the restored locations to recreate their variables.
            // Each successful add goes through AddNewFileLocation, which raises
            // FileLocationChangedEvent and restarts the save timer.
            foreach (var remoteConfig in config.RemoteConfigurations)
            {
                StatusCode status = StatusCodes.Bad;
                // Entries without a location name, or with neither a path nor a browse path, are
                // skipped; CheckParameter logs why.
                if (!CheckParameter(remoteConfig, out string locationName, out string path))
                {
                    continue;
                }

                if (remoteConfig.BrowsePath != null)
                {
                    // polling as workaround to cover nodestate changes from disabled to enabled due to usermanagement extension
                    var retries = 20;
                    NodeId nodeId = null;
                    // Up to 20 attempts are made, with a 5-second sleep after each failure,
                    // including the last. One unresolved browse path therefore blocks this thread
                    // for about 100 seconds before the next entry is processed.
                    for (int i = 1; i <= retries; i++)
                    {
                        // The first element of the saved path is dropped, and the rest is resolved
                        // starting from RootFolder.
                        nodeId = NodeExtensions.TranslateBrowsePathToNodeId(
                            NodeManager.Server,
                            ObjectIds.RootFolder,
                            new QualifiedNameCollection(remoteConfig.BrowsePath.Skip(1).ToArray()));
                        if (nodeId != null)
                        {
                            // AddFileLocationByNodeId reads the node's value again, so the
                            // location is bound to that node rather than to a stored path string.
                            status = AddFileLocationByNodeId(locationName, nodeId, remoteConfig.UserName, remoteConfig.Password);
                            break;
                        }
                       
                        System.Threading.Thread.Sleep(5000);
                    }

                    // nodeId stays null only when all 20 attempts failed.
                    if (nodeId == null)
                    {
                        status = StatusCodes.Bad;
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to add RemoteConfiguration with browsePath {string.Join(";", remoteConfig.BrowsePath.Select(d => d.Name))}");
                    }
                }
                else
                {
                    // Locations saved with a plain path take this branch; AddNewFileLocation still
                    // requires the path to start with "file:".
                    status = AddFileLocationByPath(locationName, path, remoteConfig.UserName, remoteConfig.Password);
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Adding new FileLocation {locationName} with path {path} {(status.IsGood() ? "succeeded" : "failed")}.", nameof(AddConfiguration));
            }
        }

        /// <summary>
        /// Null name and path become empty strings in the out values. A location is valid when it
        /// has a name and either a path or a browse path. Example: name "A" with an empty path but
        /// a BrowsePath passes, while name "A" with neither fails.
        /// </summary>
        private static bool CheckParameter(RemoteFiles.RemoteConfiguration remoteConfig, out string locationName, out string path)
        {
            locationName = remoteConfig.LocationName ?? string.Empty;
            path = remoteConfig.Path ?? string.Empty;
            if (locationName == string.Empty)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    $"The RemoteConfiguration with path {path} is invalid! The locationName is empty!");
                return false;
            }

            if (path == string.Empty && remoteConfig.BrowsePath == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    $"The RemoteConfiguration with locationName {locationName} is invalid! The path or BrowsePath is empty!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks all cached directories and deletes all that are not present within the config.
        /// </summary>
        /// <param name="directoryNodeId">The cache directory node id.</param>
        /// <param name="configRemoteConfigurations">The remote configurations.</param>
        private void ClearCache(NodeId directoryNodeId, IList<RemoteFiles.RemoteConfiguration> configRemoteConfigurations)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Clearing all cached folders, that are not longer configured.");

            // Names are compared ignoring case with the current culture, so a cache folder "Share"
            // is kept for a location named "share".
            var existingConfigDirs = configRemoteConfigurations.Select(conf => conf.LocationName).ToList();
            // Lists the sub-directory nodes of the cache folder; each one that matches no
            // configured location name is deleted through FileSystemHelper.
            var subDirs = FileSystemHelper.GetSubDirectoryNames(directoryNodeId, NodeManager).ToList();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Configured directories: {string.Join(";", existingConfigDirs)} directories in fileSystem: {string.Join(";", subDirs)}");
            

            foreach (var dirName in subDirs.Where(dir => !existingConfigDirs.Contains(dir, StringComparer.CurrentCultureIgnoreCase)))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Deleting directory {dirName} dirName: {dirName}");
                FileSystemHelper.DeleteElementFromDirectory(directoryNodeId, dirName, NodeManager);
            }
        }

        /// <summary>
        /// Creates an observable to poll all registered file types.
        /// The observable will be open as long as there are subject errors.
        /// </summary>
        /// <returns>The observable of registered file types.</returns>
        private IObservable<RemoteFiles.RemoteConfiguration> CreateDynamicObservable()
        {
            // The pipeline emits one RemoteConfiguration at a time. Each polled list first
            // refreshes LastContact values through UpdateLastContactTime and is then flattened by
            // SelectMany for the subscriber.
            IRxLogger logger = OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance;

            // Turns FileLocationChangedEvent into an observable on the default scheduler. It only
            // serves to end each polling round below; its data is not used downstream.
            var newFileLocationsObservable =
                Observable.FromEventPattern<NewFileLocationEventHandler, NewFileLocationEventArgs>(
                             h => this.FileLocationChangedEvent += h,
                             h => this.FileLocationChangedEvent -= h,
                             DefaultScheduler.Instance)
                         .Log(logger, "receiveConfigurationChanged");
            // Each repetition rereads the location variables and clears unconfigured cache
            // folders, then emits that same list at once and every 60 seconds. TakeUntil completes
            // the round when a location is added or deleted, and Repeat resubscribes, so the next
            // round reads the changed set.
            return Observable.Repeat(
                              Observable.Start(
                                      () =>
                                      {
                                          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("RemoteFilesProvider: Starting");
                                      },
                                      ThreadPoolScheduler.Instance)
                                  .Select(_ => this.ReadConfiguration())
                                  .Do(config => this.ClearCache(this.cacheDirFolderNodeId, config.ToList()))
                                  .Log(logger, "successfullyReadFileLocationConfig", LogLevel.Info, null,
                                      config =>
                                      {
                                          var configRemoteConfigurations = config.ToList();
                                          return $"LocationNames: {string.Join(";", configRemoteConfigurations.Select(d => d.LocationName))}  paths: {string.Join(";", configRemoteConfigurations.Select(d => d.Path))}";
                                      })
                                  .Select(remoteConfigurations =>
                                  {
                                      // StartWith(0) makes the first sync happen at once instead
                                      // of after 60 seconds. Every tick emits the same list
                                      // object, so changes made to its items, such as Path or
                                      // LogError, carry over to later ticks.
                                      var intervalObservable = Observable
                                          .Interval(TimeSpan.FromSeconds(60))
                                          .StartWith(0)
                                          .Select(_ => remoteConfigurations);
                                      return intervalObservable;
                                  })
                                  .Switch()
                                  .Log(logger, "pollingAllNetworkDirs", logLevel: LogLevel.Debug,
                                      selector: d => $"Locations to poll: {string.Join(";", d.ToList().Select(a => a.LocationName))}")
                                  .TakeUntil(newFileLocationsObservable)
                                  .Log(logger, "afterTakeUntil", LogLevel.Debug))
                   .Log(logger, "afterRepeat", LogLevel.Debug)
                   .Do(this.UpdateLastContactTime)
                   .SelectMany(d => d);
        }

        /// <summary>
        /// Create variable nodes for each file location in the network.
        /// </summary>
        private void CreateInternal()
        {
            // The container object named BrowseName under ParentNodeId is reused if present;
            // otherwise a FileLocationType object is created there with an Organizes reference.
            var fileLocationParent = this.NodeManager.FindNodeByBrowsePath<InstanceNode>(this.ParentNodeId, new[] { this.BrowseName });
            if (fileLocationParent == null)
            {
                fileLocationParent = this.NodeManager.CreateObject(this.ParentNodeId, new QualifiedName(this.BrowseName, this.NodeManager.DefaultNamespaceIndex), Landalia.UaLandaliaManagement.ObjectTypeIds.FileLocationType, ReferenceTypeIds.Organizes);
            }

            // Setting the id here means ReadConfiguration does not have to look the container up
            // by browse path.
            this.configObjectId = fileLocationParent.NodeId;
            fileLocationParent.UserData = this;
            
            this.PersistenceFileName = this.ConfigFileName;
            this.PersistenceFileLocation = this.environment.GetFolderPath(KnownFolder.DataLandaliaAppsConfigured);

            // A missing file and a file with no entries both end in an empty configuration.
            this.configuration = this.ReadPersistenceFile() ?? new RemoteFiles.FileLocationConfig();

            // remove outdated configurations that haven't been contacted for some time
            var utcNow = DateTime.UtcNow;
            // Example: with MaxCacheAge of 10 days, an entry last contacted 11 days ago is dropped
            // and one contacted 9 days ago is kept. An entry whose time was never set is dropped
            // as well.
            this.configuration.RemoteConfigurations = this.configuration.RemoteConfigurations
                .Where(remoteConfig => utcNow - remoteConfig.LastContactTime < MaxCacheAge).ToList();

            // With nothing left to restore, the file is rewritten at once from the variables
            // currently under RootNodeId, which also removes the pruned entries from disk.
            // Otherwise the file is rewritten only when the save timer fires.
            if (this.configuration.RemoteConfigurations.Count == 0)
            {
                this.PersistConfiguration();
            }

            // Subscribing before AddConfiguration means the event raised for each restored
            // location ends the current polling round, so the next round picks up the new
            // variables. A stream error is logged and ends polling for good.
            this.disposable = this.CreateDynamicObservable().Subscribe(this.UpdateLocalFileSystem, ex =>
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "Unexpected Stream Error!"));
            this.AddConfiguration(this.configuration);
        }

        /// <summary>
        /// Gets the remote configuration of the given reference description.
        /// </summary>
        /// <param name="referenceDescription">The reference description.</param>
        /// <returns>The remote configuration.</returns>
        private RemoteFiles.RemoteConfiguration GetRemoteConfiguration(
            ReferenceDescription referenceDescription)
        {
            // Only the UserName and Password children are looked up; LastContact is not part of
            // the returned configuration.
            var userNameNodeId = NodeManager.FindNodeIdByBrowsePath(referenceDescription.NodeId.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "UserName" });
            var passwordNodeId = NodeManager.FindNodeIdByBrowsePath(referenceDescription.NodeId.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "Password" });

            ServerInternalClient client = this.NodeManager.Server.InternalClient;
            RequestContext context = this.NodeManager.Server.DefaultRequestContext;
            TimestampsToReturn timestamp = TimestampsToReturn.Both;
            // Reads the location's own value and the two credential properties in one call.
            // Results come back in request order, so indexes 0, 1 and 2 are value, user name and
            // password.
            ReadValueIdCollection nodesToRead = new ReadValueIdCollection
            {
                new ReadValueId()
                {
                    AttributeId = (uint)Attributes.Value,
                    NodeId = referenceDescription.NodeId.ToNodeId(this.NodeManager.Server.NamespaceUris)
                },
                new ReadValueId()
                {
                    AttributeId = (uint)Attributes.Value,
                    NodeId = userNameNodeId
                },
                new ReadValueId()
                {
                    AttributeId = (uint)Attributes.Value,
                    NodeId = passwordNodeId
                }
            };

            var dataValues = client.Read(context, timestamp, nodesToRead);

            // A bad status is only logged; the configuration is still built from whatever values
            // came back.
            if (!dataValues[0].StatusCode.IsGood() || !dataValues[1].StatusCode.IsGood() || !dataValues[2].StatusCode.IsGood())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to read values of remoteConfiguration with nodeId {referenceDescription.NodeId.ToNodeId(NodeManager.Server.NamespaceUris)}");    
            }

            var remoteConfig = new RemoteFiles.RemoteConfiguration { LocationName = referenceDescription.BrowseName.Name };

            // A string value is used directly as the path. Any other type leaves Path empty unless
            // the NodeId branch below fills it.
            remoteConfig.Path = dataValues[0].WrappedValue.DataType == BuiltInType.String
                ? (string) dataValues[0].Value
                : string.Empty;

            // A NodeId value means the location follows another node. That node's reverse browse
            // path from RootFolder is stored for persistence, and its current string value becomes
            // the path.
            if (dataValues[0].WrappedValue.DataType == BuiltInType.NodeId)
            {
                // get path-node of the location
                remoteConfig.BrowsePath = NodeManager.Server.GetReverseBrowsePaths(ObjectIds.RootFolder, (NodeId)dataValues[0].Value).FirstOrDefault();

                // get path-value from the location
                ServerInternalClient client1 = this.NodeManager.Server.InternalClient;
                RequestContext context1 = this.NodeManager.Server.DefaultRequestContext;
                TimestampsToReturn timestamp1 = TimestampsToReturn.Both;
                ReadValueIdCollection nodesToRead1 = new ReadValueIdCollection
                {
                    new ReadValueId()
                    {
                        AttributeId = (uint)Attributes.Value,
                        NodeId = (NodeId)dataValues[0].Value
                    }
                };

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Reading value of {dataValues[0].Value}");
                // If this second read fails or returns a non-string, Path stays empty and only
                // BrowsePath is set, which still passes CheckParameter.
                var dataValue = client1.Read(context1, timestamp1, nodesToRead1);
                if (dataValue[0].StatusCode.IsGood())
                {
                    if (dataValue[0].WrappedValue.DataType == BuiltInType.String)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Result: {dataValue[0].Value}");
                        remoteConfig.Path = (string) dataValue[0].Value;
                    }
                }
            }

            // A null value casts to a null user name or password, which UpdateLocalFileSystem
            // treats as no credentials.
            remoteConfig.UserName = (string) dataValues[1].Value;
            remoteConfig.Password = (string) dataValues[2].Value;
            return remoteConfig;
        }

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        /// <returns>The remote file configurations.</returns>
        private IEnumerable<RemoteFiles.RemoteConfiguration> ReadConfiguration()
        {
            List<ReferenceDescription> fileLocations;

            // CreateInternal normally sets configObjectId. This lookup covers a call that comes
            // before it, and an empty list is returned when the container does not exist.
            if (this.configObjectId == NodeId.Null)
            {
                var configObjectNodeId = NodeManager.FindNodeIdByBrowsePath(this.ParentNodeId, new[] { this.BrowseName });
                if (configObjectNodeId == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Found no locations for {this.ParentNodeId}.{this.BrowseName}");
                    return Array.Empty<RemoteFiles.RemoteConfiguration>();
                }

                this.configObjectId = configObjectNodeId;
            }

            // Every HasComponent variable of the container, subtypes included, counts as one
            // location named by its browse name.
            fileLocations = this.NodeManager.Server.InternalClient.Browse(
                this.NodeManager.Server.DefaultRequestContext, 
                null,
                new BrowseDescription
                {
                    NodeId = this.configObjectId,
                    BrowseDirection = BrowseDirection.Forward,
                    IncludeSubtypes = true,
                    NodeClassMask = (uint)NodeClass.Variable,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    ResultMask = (uint)BrowseResultMask.All
                });
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"configObjectNodeId: {this.configObjectId} Found the following configuration locations: {string.Join(";", fileLocations.Select(d => d.BrowseName.Name))}");
            // Each location costs one or two internal reads in GetRemoteConfiguration. ToList
            // materialises them once, so every 60-second tick reuses the same objects.
            var config = fileLocations.Select(this.GetRemoteConfiguration).ToList();

            return config;
        }

        /// <summary>
        /// Updates the file system.
        /// </summary>
        /// <param name="info">The remote configuration.</param>
        private void UpdateFileSystem(RemoteFiles.RemoteConfiguration info)
        {
            if (!CheckParameter(info, out string locationName, out string path))
            {
                return;
            }

            // Path is already the local form set by UpdateLocalFileSystem. A missing or
            // unreachable directory throws here, and the caller catches it.
            var files = this.fileSystem.DirectoryInfo.FromDirectoryName(info.Path).GetFiles();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Files in remote dir: {string.Join(";", files.Select(d => d.Name))}");

            // This is reached only after the listing succeeded, so the next failure of this
            // location will be logged again.
            info.LogError = true;

            // Each location has a sub-directory named after it in the cache folder, created on its
            // first sync.
            var directoryNodeId = this.NodeManager.FindNodeIdByBrowsePath(this.cacheDirFolderNodeId, new[] { locationName });

            if (directoryNodeId == null)
            {
                directoryNodeId = FileSystemHelper.AddDirectory(
                    this.cacheDirFolderNodeId,
                    locationName,
                    this.NodeManager);
            }

            // If AddDirectory returns null, nothing is synced on this tick.
            if (directoryNodeId == null)
            {
                return;
            }

            // This snapshot of cached names is taken before any change and drives both the
            // update-or-add decision and the later delete pass.
            var fileNames = FileSystemHelper.GetFileNamesInDirectory(directoryNodeId, this.NodeManager).ToList();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Files in remote directory: {string.Join(";", files.Select(fileInfo => fileInfo.Name))}");

            foreach (var fileInfo in files)
            {
                // Files that fail the filter are neither copied nor removed. Their names still
                // appear in remoteFileNames below, so a cached copy with such a name is kept.
                if (!this.Filter.IsMatch(fileInfo.Name))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Ignoring file {fileInfo.FullName} {fileInfo.Name} due to wrong file extension.");
                    continue;
                }

                // The match ignores case, so a remote "A.TXT" updates a cached "a.txt" instead of
                // adding a second file.
                if (fileNames.Contains(fileInfo.Name, StringComparer.InvariantCultureIgnoreCase))
                {
                    var remoteFileNodeId = this.NodeManager.FindNodeIdByBrowsePath(directoryNodeId, new[] { fileInfo.Name });

                    if (remoteFileNodeId == null)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            $"No NodeId found for path {path}. Filename: {fileInfo.Name}.");
                        continue;
                    }

                    // Only lengths are compared, so a file whose content changed but whose length
                    // did not counts as unchanged. Example: cached 1024 bytes against remote 2048
                    // bytes triggers a rewrite of the cached content.
                    var cachedFileSize = FileSystemHelper.GetFileSize(remoteFileNodeId, this.NodeManager);
                    var remoteFileSize = fileInfo.Length;

                    if (remoteFileSize != (long)cachedFileSize)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                            $"Detected new file on remote path {path}. Filename: {fileInfo.Name}.");
                        FileSystemHelper.WriteFileContent(0, remoteFileNodeId, fileInfo, true, this.NodeManager);
                    }
                    else
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Files are equal. Do nothing. FileName: {fileInfo.Name}");
                    }
                }
                else
                {
                    if (directoryNodeId != null)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Adding file {fileInfo.Name} to cached directory {directoryNodeId}");
                        FileSystemHelper.AddFileToDirectory(directoryNodeId, fileInfo, this.NodeManager);
                    }
                    else
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to add file {fileInfo.Name} to directory");
                    }
                }
            }

            if (directoryNodeId == null)
            {
                return;
            }

            // Built from the full listing, including files the filter skipped.
            var remoteFileNames = files.Select(fileInfo => fileInfo.Name).ToList();

            // Cached files missing from the remote listing are deleted; names are compared
            // ignoring case with the current culture.
            foreach (var fileName in fileNames.Where(fileName => !remoteFileNames.Contains(fileName, StringComparer.CurrentCultureIgnoreCase)))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    $"Deleting cached file {fileName} because it is not longer in the remote directory.");
                FileSystemHelper.DeleteElementFromDirectory(directoryNodeId, fileName, this.NodeManager);
            }

            // Re-read after the deletions, only for the log line below.
            fileNames = FileSystemHelper.GetFileNamesInDirectory(directoryNodeId, this.NodeManager).ToList();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"files in remote path: {string.Join(";", files.Select(fileInfo => fileInfo.Name))}, fileNames in cached directory: {string.Join(";", fileNames)}");
        }

        /// <summary>
        /// Writes the current UTC time to one property of each valid location. The property is
        /// found by browsing the location node's HasProperty variables and taking the first result;
        /// a location without any such property is skipped.
        /// </summary>
        private void UpdateLastContactTime(IEnumerable<RemoteFiles.RemoteConfiguration> remoteConfig)
        {
            foreach (var config in remoteConfig)
            {
                if (!CheckParameter(config, out string locationName, out string path))
                {
                    continue;
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Updating {locationName} path: {path}");

                // The location is found by name under configObjectId, the same container that
                // ReadConfiguration browsed.
                var nodeId = NodeManager.FindNodeIdByBrowsePath(this.configObjectId, new[] { locationName });
                var lastContactNode = this.NodeManager.Server.InternalClient.Browse(
                    this.NodeManager.Server.DefaultRequestContext,
                    null,
                    new BrowseDescription
                    {
                        NodeId = nodeId,
                        BrowseDirection = BrowseDirection.Forward,
                        IncludeSubtypes = true,
                        NodeClassMask = (uint)NodeClass.Variable,
                        ReferenceTypeId = ReferenceTypeIds.HasProperty,
                        ResultMask = (uint)BrowseResultMask.All
                    }).FirstOrDefault();

                if (lastContactNode?.NodeId == null)
                {
                    continue;
                }

                // A failed write is only logged, and polling continues.
                var writeStatusCode = this.NodeManager.Server.InternalClient.WriteAttribute(
                    this.NodeManager.Server.DefaultRequestContext,
                    lastContactNode.NodeId.ToNodeId(this.NodeManager.Server.NamespaceUris),
                    (uint)Attributes.Value,
                    new Variant(DateTime.UtcNow));
                if (writeStatusCode.IsBad())
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to write LastContactTime to node {lastContactNode.NodeId}");
                }

            }
            
        }

        /// <summary>
        /// Subscriber of the polling pipeline, called once per location on every tick. It turns the
        /// file: URI into a local path, wraps the sync in a credentialed network connection when
        /// credentials exist, and limits error logging through LogError.
        /// </summary>
        private void UpdateLocalFileSystem(RemoteFiles.RemoteConfiguration remoteConfiguration)
        {
            if (!CheckParameter(remoteConfiguration, out string locationName, out string path))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Getting files of remote location {remoteConfiguration.LocationName} Path: {remoteConfiguration.Path} failed.");
                return;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Name: {locationName} Path: {path}");

            try
            {
                var uri = new Uri(path);
                remoteConfiguration.Path = uri.LocalPath;

                // Credentials are used only when both the user name and the password are
                // non-empty; otherwise the process's own identity accesses the path.
                if (string.IsNullOrEmpty(remoteConfiguration.UserName)
                    || string.IsNullOrEmpty(remoteConfiguration.Password))
                {
                    this.UpdateFileSystem(remoteConfiguration);
                }
                else
                {
                    // The connection is disposed when the sync ends, including on exceptions. The
                    // domain comes from the current process environment, not from the
                    // configuration.
                    using (new RemoteFiles.NetworkConnection(
                        remoteConfiguration.Path,
                        new NetworkCredential(
                            remoteConfiguration.UserName,
                            remoteConfiguration.Password,
                            Environment.UserDomainName)))
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Made connection with {remoteConfiguration.UserName}, {Environment.UserDomainName}, {remoteConfiguration.Path}");
                        this.UpdateFileSystem(remoteConfiguration);
                    }
                }
            }
            catch (Exception exc)
            {
                // LogError is set after each successful listing and cleared here, so a location
                // that keeps failing is logged once until it succeeds again.
                if (remoteConfiguration.LogError)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exc, $"Getting files of remote location {remoteConfiguration.LocationName} Path: {remoteConfiguration.Path} failed.");
                }

                remoteConfiguration.LogError = false;
            }
        }

        /// <summary>
        /// Method ids are resolved against the caller's namespace table on each call. The returned
        /// handler compares the called method's declaration id and reads input arguments by
        /// position: name, then node id or path, then user name, then password.
        /// </summary>
        CallMethodEventHandler IMethodDispatcher.GetMethodDispatcher(RequestContext requestContext, NodeId objectId, NodeId methodId)
        {
            var addByNodeId = Landalia.UaLandaliaManagement.MethodIds.FileLocationType_AddFileLocationByNodeId.ToNodeId(requestContext.NamespaceUris);
            var addByPath = Landalia.UaLandaliaManagement.MethodIds.FileLocationType_AddFileLocationByPath.ToNodeId(requestContext.NamespaceUris);
            var delete = Landalia.UaLandaliaManagement.MethodIds.FileLocationType_DeleteFileLocation.ToNodeId(requestContext.NamespaceUris);

            return (context, methodHandle, inputArguments, inputArgumentResults, outputArguments) =>
            {
                if (methodHandle.MethodDeclarationId.Equals(addByNodeId))
                {
                    return AddFileLocationByNodeId(inputArguments[0].ToString(), inputArguments[1].ToNodeId(), inputArguments[2].ToString(), inputArguments[3].ToString());
                }
                if (methodHandle.MethodDeclarationId.Equals(addByPath))
                {
                    return AddFileLocationByPath(inputArguments[0].ToString(), inputArguments[1].ToString(), inputArguments[2].ToString(), inputArguments[3].ToString());
                }
                if (methodHandle.MethodDeclarationId.Equals(delete))
                {
                    return DeleteFileLocation(inputArguments[0].ToString());
                }
                // Any other method called on the object is rejected with BadMethodInvalid.
                return StatusCodes.BadMethodInvalid;
            };
        }

        /// <summary>
        /// Shared by both add methods. It validates the name and path, creates the location
        /// variables, then raises FileLocationChangedEvent and restarts the save timer, in that
        /// order. Nothing is raised or saved if validation or node creation fails.
        /// </summary>
        private StatusCode AddNewFileLocation(string locationName, string path, NodeId sourceNode, string userName, string password)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Add new file location \"{path}\" - \"{locationName}\"");

            if (string.IsNullOrEmpty(locationName) || string.IsNullOrEmpty(path))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("InputArguments are wrong.");
                return StatusCodes.BadInvalidArgument;
            }

            if (!path.StartsWith("file:"))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Path for file location \"{locationName}\" does not start with file: \"{path}\"");
                return StatusCodes.BadInvalidArgument;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"Adding new remote file location \"{locationName}\" path \"{path}\" sourceNode '{sourceNode}'");

            Uri uriResult;
            try
            {
                // A malformed URI fails here with BadInvalidArgument before any node is created.
                uriResult = new Uri(path);
            }
            catch (UriFormatException exc)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exc, $"Path \"{path}\" for file location \"{locationName}\" is not in the correct format.");
                return StatusCodes.BadInvalidArgument;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"AbsolutePath {uriResult.AbsolutePath} Host {uriResult.Host} HostNameType {uriResult.HostNameType} IsUnc {uriResult.IsUnc} LocalPath {uriResult.LocalPath} Segments {string.Join(";", uriResult.Segments)}");

            // A bad status, including BadNodeIdExists, is returned unchanged, and no event is
            // raised and no save is scheduled.
            var status = this.CreateVariableNodes(locationName, path, sourceNode, userName, password);
            if (status.IsBad())
            {
                return status;
            }

            this.OnFileLocationAddedEvent(new NewFileLocationEventArgs(locationName, path) { Add = true, UserName = userName, Password = password });
        
            // Restarting the timer folds several quick additions into one save, 5 seconds after
            // the last one.
            this.StartSaveTimer();

            return StatusCodes.Good;
        }

        /// <summary>
        /// Starts the save timer.
        /// </summary>
        private void StartSaveTimer()
        {
            // Lazily creates a one-shot timer that starts at once because Enabled is set. Later
            // calls stop and restart it, so the 5-second wait begins again. Example: calls at 0 s
            // and 3 s lead to a single save at about 8 s.
            if (this.SaveTimer == null)
            {
                this.SaveTimer = new Timer
                {
                    Interval = 5000,
                    Enabled = true,
                    AutoReset = false
                };
                // Elapsed is raised on a thread-pool thread and calls PersistConfiguration; with
                // AutoReset false it fires at most once per start.
                this.SaveTimer.Elapsed += this.OnSave;
            }
            else
            {
                this.SaveTimer.Stop();
                this.SaveTimer.Start();
            }
        }

        /// <summary>
        /// Stops the save timer.
        /// </summary>
        private void StopTimer()
        {
            if (this.SaveTimer != null)
            {
                // Unhooking the handler before Dispose and clearing the property lets the next
                // StartSaveTimer call build a fresh timer.
                this.SaveTimer.Elapsed -= this.OnSave;
                this.SaveTimer.Dispose();
                this.SaveTimer = null;
            }
        }

        /// <summary>
        /// Called when the save timer elapsed.
        /// </summary>
        /// <param name="sender">The timer.</param>
        /// <param name="e">The elapsed event args.</param>
        private void OnSave(object sender, ElapsedEventArgs e)
        {
            this.PersistConfiguration();
        }

        /// <summary>
        /// Saves the configuration in the file system.
        /// </summary>
        private void PersistConfiguration()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Persisting file location configuration of {RootNodeId}.");
            // The server's namespace table is saved with the data, so ReadPersistenceFile can
            // remap browse path indexes if the table differs on the next run.
            var fileLocationConfig = new RemoteFiles.FileLocationConfig
            {
                NamespaceTable = NodeManager.Server.NamespaceUris.ToList()
            };
            // Each HasComponent variable under RootNodeId is one location. Its value is either a
            // path string or the NodeId of a node that holds the path.
            var res = NodeManager.Server.InternalClient.Browse(
                NodeManager.Server.DefaultRequestContext,
                null,
                new BrowseDescription()
                {
                    NodeId = this.RootNodeId,
                    BrowseDirection = BrowseDirection.Forward,
                    IncludeSubtypes = true,
                    NodeClassMask = (uint)NodeClass.Variable,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    ResultMask = (uint)BrowseResultMask.All
                });
            foreach (var reference in res)
            {
                var lastContactNodeId = NodeManager.FindNodeIdByBrowsePath(reference.NodeId.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "LastContact" });
                var userNameNodeId = NodeManager.FindNodeIdByBrowsePath(reference.NodeId.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "UserName" });
                var passwordNodeId = NodeManager.FindNodeIdByBrowsePath(reference.NodeId.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "Password" });
                // Four reads go out in one request, in this order: location value, LastContact,
                // UserName, Password.
                var readValues = NodeManager.Server.InternalClient.Read(
                    NodeManager.Server.DefaultRequestContext,
                    TimestampsToReturn.Both,
                    new[]
                    {
                        new ReadValueId
                        {
                            AttributeId = (uint)Attributes.Value,
                            NodeId = reference.NodeId.ToNodeId(NodeManager.Server.NamespaceUris),
                        },
                        new ReadValueId
                        {
                            AttributeId = (uint)Attributes.Value,
                            NodeId = lastContactNodeId
                        },
                        new ReadValueId
                        {
                            AttributeId = (uint)Attributes.Value,
                            NodeId = userNameNodeId
                        },
                        new ReadValueId
                        {
                            AttributeId = (uint)Attributes.Value,
                            NodeId = passwordNodeId
                        }
                    });
                // A location is written only when all four reads succeed. Otherwise it is left out
                // of the file and is not restored on the next start.
                if (readValues[0].StatusCode.IsGood() && readValues[1].StatusCode.IsGood() && readValues[2].StatusCode.IsGood() && readValues[3].StatusCode.IsGood())
                {
                    fileLocationConfig.RemoteConfigurations.Add(new RemoteFiles.RemoteConfiguration
                    {
                        LocationName = reference.BrowseName.Name,
                        Path = readValues[0].WrappedValue.DataType == BuiltInType.String ? (string) readValues[0].Value : null,
                        BrowsePath = readValues[0].WrappedValue.DataType == BuiltInType.NodeId ? NodeManager.Server.GetReverseBrowsePaths(ObjectIds.RootFolder, (NodeId) readValues[0].Value).FirstOrDefault() : null,
                        LastContactTime = readValues[1].StatusCode.IsGood() ? (DateTime)readValues[1].Value : DateTime.MinValue,
                        UserName = (string) readValues[2].Value,
                        Password = (string) readValues[3].Value,
                    });
                }
                else
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to read node {reference.NodeId.ToNodeId(NodeManager.Server.NamespaceUris)}. Corresponding remote configuration won't be saved.");
                }
            }

            // DefaultValueHandling.Ignore omits null and default members, such as whichever of
            // Path or BrowsePath is null for each entry.
            var json = JsonConvert.SerializeObject(
                fileLocationConfig,
                Formatting.Indented,
                new JsonSerializerSettings
                {
                    DefaultValueHandling = DefaultValueHandling.Ignore
                });
            try
            {
                // This is the same static lock ReadPersistenceFile takes, so within this process a
                // write never overlaps a read. Write errors are logged and dropped.
                lock (FileLock)
                {
                    this.fileSystem.File.WriteAllText(
                        this.fileSystem.Path.Combine(this.PersistenceFileLocation, this.PersistenceFileName),
                        json,
                        Encoding.UTF8);
                }
            }
            catch (Exception exception)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    exception,
                    "Serialize FileLocationModel failed!");
            }
        }

        /// <summary>
        /// Raises FileLocationChangedEvent on the thread pool, so method calls return without
        /// waiting for the polling pipeline to restart. Deletions also come through here, with Add
        /// set to false.
        /// </summary>
        private void OnFileLocationAddedEvent(NewFileLocationEventArgs e)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"OnFileLocationAdded Path {e.Path} LocationName {e.LocationName}");
            Task.Run(() => this.FileLocationChangedEvent?.Invoke(this, e));
        }

        private StatusCode AddFileLocationByNodeId(string locationName, NodeId nodeWithPathValue, string userName, string password)
        {
            // Reads the source node's current value. Only a string value is accepted as the path,
            // and the node id is kept so the new variable is bound to that node.
            var nodeReadResult = this.NodeManager.Server.InternalClient.Read(
                this.NodeManager.Server.DefaultRequestContext,
                TimestampsToReturn.Both,
                new List<ReadValueId>
                {
                    new ReadValueId
                    {
                        AttributeId = (uint)Attributes.Value,
                        NodeId = nodeWithPathValue
                    }
                }).FirstOrDefault();
            if (nodeReadResult != null && nodeReadResult.WrappedValue.DataType == BuiltInType.String)
            {
                return this.AddNewFileLocation(locationName, (string) nodeReadResult.Value, nodeWithPathValue, userName, password);
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to read value of node with NodeId {nodeWithPathValue} Status: {nodeReadResult?.StatusCode}");

            return StatusCodes.BadInvalidArgument;
        }

        /// <summary>
        /// A null source node makes CreateVariableNodes bind the variable to the path string and
        /// give it the String data type.
        /// </summary>
        private StatusCode AddFileLocationByPath(string locationName, string path, string userName, string password)
        {
            return this.AddNewFileLocation(locationName, path, null, userName, password);
        }

        /// <summary>
        /// The save timer is restarted first, and the event is raised whatever the deletion result.
        /// Callers always get Good; a missing or undeletable location is only logged.
        /// </summary>
        private StatusCode DeleteFileLocation(string locationName)
        {
            this.StartSaveTimer();

            // Looked up by name under RootNodeId, which is where CreateVariableNodes places
            // locations.
            var fileLocationToDelete = NodeManager.FindNodeIdByBrowsePath(RootNodeId, new[] { locationName });
            StatusCode deleteStatus = StatusCodes.Bad;
            if (fileLocationToDelete != null)
            {
                deleteStatus = NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, fileLocationToDelete, true);
            }

            if (deleteStatus.IsBad())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Failed to delete node with StatusCode {deleteStatus}. LocationName {locationName}");
            }
            
            this.OnFileLocationAddedEvent(new NewFileLocationEventArgs(locationName, string.Empty) { Add = false });
            return StatusCodes.Good;
        }

        /// <summary>
        /// Creates the location variable under RootNodeId along with its LastContact, UserName and
        /// Password properties. The variable is bound either to a source node, with NodeId data
        /// type, or to the path string.
        /// </summary>
        private StatusCode CreateVariableNodes(string locationName, string path, NodeId sourceNode, string userName, string password)
        {
            VariableBinding binding;
            if (sourceNode != null)
            {
                binding = BindingBuilder.GetBinding(() => sourceNode, locationName, NodeId.Null, this.Clock);
            }
            else
            {
                binding = BindingBuilder.GetBinding(path, locationName, this.Clock);
            }

            var variableSettings = new VariableSettingsBuilder(this.NodeManager)
                .From(binding)
                .WithBrowseName(locationName)
                .WithDataType(sourceNode == null ? DataTypeIds.String : DataTypeIds.NodeId)
                .WithParentId(this.RootNodeId)
                .WithVariableTypeId(VariableTypeIds.BaseDataVariableType, false)
                .Build();

            // If a node already has the requested id, creation stops with BadNodeIdExists, so a
            // repeated add that requests the same id creates nothing.
            var node = NodeManager.FindInMemoryNode(variableSettings.RequestedNodeId);
            if (node != null)
            {
                return StatusCodes.BadNodeIdExists;
            }
            
            var nodeWithPath = this.NodeManager.CreateVariable(variableSettings);

            try
            {

                // LastContact starts at the clock's current time and is readable and writable,
                // unlike the two credential properties.
                var lastContactSettings = new CreateVariableSettings()
                {
                    BrowseName = new QualifiedName("LastContact", NodeManager.DefaultNamespaceIndex),
                    DataType = DataTypeIds.DateTime,
                    ParentNodeId = nodeWithPath.NodeId,
                    ReferenceTypeId = ReferenceTypeIds.HasProperty,
                    RequestedNodeId = NodeManager.CreateNextNodeId(nodeWithPath.NodeId, "LastContact", NodeClass.Variable),
                    AccessLevel = AccessLevels.CurrentReadOrWrite,
                    ValueRank = ValueRanks.Scalar,
                    MinimumSamplingInterval = 0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.PropertyType,
                    Value = new Variant(Clock.UtcNow),
                    ParentAsOwner = true
                };
                this.NodeManager.CreateVariable(lastContactSettings);

                // The credential properties are read-only. GetRemoteConfiguration and
                // PersistConfiguration read them back by their browse names "UserName" and
                // "Password".
                var userNameSettings = new CreateVariableSettings()
                {
                    BrowseName = new QualifiedName("UserName", NodeManager.DefaultNamespaceIndex),
                    DataType = DataTypeIds.String,
                    ParentNodeId = nodeWithPath.NodeId,
                    ReferenceTypeId = ReferenceTypeIds.HasProperty,
                    RequestedNodeId =
                        NodeManager.CreateNextNodeId(nodeWithPath.NodeId, "UserName", NodeClass.Variable),
                    AccessLevel = AccessLevels.CurrentRead,
                    ValueRank = ValueRanks.Scalar,
                    MinimumSamplingInterval = 0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.PropertyType,
                    Value = new Variant(userName),
                    ParentAsOwner = true
                };
                this.NodeManager.CreateVariable(NodeManager.Server.DefaultRequestContext, userNameSettings);

                var passwordSettings = new CreateVariableSettings()
                {
                    BrowseName = new QualifiedName("Password", NodeManager.DefaultNamespaceIndex),
                    DataType = DataTypeIds.String,
                    ParentNodeId = nodeWithPath.NodeId,
                    ReferenceTypeId = ReferenceTypeIds.HasProperty,
                    RequestedNodeId =
                        NodeManager.CreateNextNodeId(nodeWithPath.NodeId, "Password", NodeClass.Variable),
                    AccessLevel = AccessLevels.CurrentRead,
                    ValueRank = ValueRanks.Scalar,
                    MinimumSamplingInterval = 0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.PropertyType,
                    Value = new Variant(password),
                    ParentAsOwner = true
                };
                var password_node =
                    this.NodeManager.CreateVariable(NodeManager.Server.DefaultRequestContext, passwordSettings);
                // Permissions for others are set to none on the password node; the user name node
                // does not get this setting.
                password_node.Permissions = new UserAccess.TelbeliaNodeAccessInfo { PermissionsOther = PermissionType.None };
            }
            catch (StatusException exc)
            {
                // A StatusException from any property creation is logged, and its status code is
                // returned to AddNewFileLocation, which then skips the event and the save.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(exc, $"Failed to create variable with browseName {locationName} and parent {nodeWithPath.NodeId}");
                return exc.StatusCode;
            }
            
            return StatusCodes.Good;
        }
    }
}
