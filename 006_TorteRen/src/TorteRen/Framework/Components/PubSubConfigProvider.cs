/*
 * Imports PubSub configuration from .pscj files and a fixed PublisherConfiguration.json when the
 * server starts, then keeps the loaded set in step with later file changes. Startup must run first
 * to supply the node manager. CreateAsync then runs CreateInternal on the thread pool, which sets
 * the queue prefix, hooks the shutdown event, initializes the helper, adds the notifier reference,
 * imports existing files and subscribes to a merged file-watch stream. Each batch of watch events
 * becomes add, remove or rename calls on the helper. Shutdown disposes that subscription, detaches
 * the handler and clears errors.
 */
namespace TorteRen.Framework.Components
{
  using JetBrains.Annotations;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.IO.Abstractions;
  using System.Linq;
  using System.Reactive.Concurrency;
  using System.Reactive.Disposables;
  using System.Reactive.Linq;
  using System.Text.RegularExpressions;
  using System.Threading.Tasks;
  using TorteRen.Core;
  using TorteRen.Core.Configuration;
  using TorteRen.Core.Configuration.PathMapping;
  using TorteRen.Core.String;
  using TorteRen.Core.Time;
  using TorteRen.Core.Trace;
  using TorteRen.Framework;
  using TorteRen.Framework.Components.ErrorStateManager;
  using TorteRen.Framework.Components.PubSubConfiguration;
  using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
  using TorteRen.Framework.Implementation;
  using Landalia.Reactive;
  using Landalia.Reactive.FileSystem;
  using Landalia.Reactive.Logger;
  using NormeTra.UaBase;
  using NormeTra.UaServer;
  using UaLandaliaRobotics = Landalia.UaLandaliaRobotics;

  [UsedImplicitly]
  public class PubSubConfigProvider : StructureProviderBase
  {
    /// <summary>
    /// Used only by the file watchers; the initial folder scan passes the plain "*.pscj" pattern
    /// string instead.
    /// </summary>
    private static readonly Wildcard PscjFilter = new Wildcard("*.pscj", RegexOptions.Compiled);
    /// <summary>
    /// Static, so every constructed instance overwrites it with its own vendor path. The last
    /// constructor to run decides the value.
    /// </summary>
    public static string PublisherConfigJson = null;

    /// <summary>
    /// Replaced in the configured queue name prefix and in ResolvePlaceHolders.
    /// </summary>
    private const string SerialNumberPlaceHolder = "%ROBOTSERIALNO%";

    private readonly TelbeliaComponentConfig configuration;

    private readonly IEnvironment environment;

    private readonly IErrorStateListener errorStateListener;

    private readonly IFileSystem fileSystem;

    private readonly IPubSubConfiguration pubSubConfigHelper;

    private readonly IPubSubSaveTimer saveTimer;

    private readonly IServerShutDownNotifier shutDownNotifier;

    /// <summary>
    /// Starts as an empty disposable so Shutdown can dispose it even if CreateInternal never
    /// subscribed.
    /// </summary>
    private IDisposable disposable = Disposable.Empty;

    /// <summary>
    /// Null until Startup is called; CreateInternal throws InvalidOperationException if it is still
    /// null.
    /// </summary>
    private IFrameworkNodeManager nodeManager;

    public PubSubConfigProvider(
      IDataSourceRepository dataSourceRepository,
      IFileSystem fileSystem,
      IEnvironment environment,
      IErrorStateListener errorStateListener,
      IPubSubConfiguration pubSubConfiguration,
      IPubSubSaveTimer saveTimer,
      IServerShutDownNotifier shutDownNotifier,
      IClock clock,
      TelbeliaComponentConfig configuration)
      : base(dataSourceRepository, clock, configuration)
    {
      this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));

      // Unlike the other dependencies, a null configuration is not rejected; a default one with
      // the robotics namespace URI is used.
      this.configuration = configuration ?? new TelbeliaComponentConfig(
        new Uri("http://landalia.com/opcuaserver/robotics"));

      this.environment = environment ?? throw new ArgumentNullException(nameof(environment));

      this.errorStateListener = errorStateListener ??
                                throw new ArgumentNullException(nameof(errorStateListener));

      this.pubSubConfigHelper = pubSubConfiguration ??
                                throw new ArgumentNullException(nameof(pubSubConfiguration));

      this.saveTimer = saveTimer ?? throw new ArgumentNullException(nameof(saveTimer));

      this.shutDownNotifier = shutDownNotifier ??
                              throw new ArgumentNullException(nameof(shutDownNotifier));

      // Builds <vendor folder>/OpcUa/PublisherConfiguration.json through the injected path
      // abstraction.
      var vendorFolder = this.environment.GetFolderPath(KnownFolder.DiagnosticLogVendorFiles, new[] { "Common" });
      PublisherConfigJson = fileSystem.Path.Combine(vendorFolder,
        "OpcUa",
        "PublisherConfiguration.json");
    }

    public override Task CreateAsync()
    {
      // Times the whole background run; the elapsed milliseconds are logged in the finally block.
      var sw = Clock.StartNewStopwatch();
      LandaliaLogger.ProgramFlow(DisplayName + " started.", GetType().Name + ".CreateAsync");

      // Not using Task.Factory.StartNew here, because the default scheduler has a
      // UnitedAutomation UaTread
      return Task.Run(() =>
      {
        // Every exception is logged and swallowed, so the returned task completes without fault
        // even when the import fails.
        try
        {
          CreateInternal();
        }
        catch (Exception ex)
        {
          LandaliaLogger.Error(ex, "Fatal error in " + DisplayName + "!");
        }
        finally
        {
          LandaliaLogger.ProgramFlow(
            $"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].",
            this.GetType().Name + ".CreateAsync");
        }
      });
    }

    /// <summary>
    ///   Importer main logic
    /// </summary>
    private void CreateInternal()
    {
      var serialNo = environment.RobotSerialNumber;
      // Example: option "Robot_%ROBOTSERIALNO%_" with serial "123" gives "Robot_123_". Without the
      // option, the helper's prefix is left as it is.
      if (configuration.Options.TryGetValue("QueueNamePrefix", out var queueNamePrefix))
      {
        pubSubConfigHelper.QueueNamePrefix =
          queueNamePrefix.Replace(SerialNumberPlaceHolder, serialNo);
      }

      shutDownNotifier.ServerShuttingDown += OnServerShuttingDown;

      // Needs the node manager stored by Startup; the helper is initialized before any
      // configuration is added.
      pubSubConfigHelper.Initialize(nodeManager ?? throw new InvalidOperationException("NodeManager is NULL"));

      AddEventNotifierReference();

      // Scan order is vendor root, vendor/OpcUa, temp/OpcUa, temp root, then the JSON file. Paths
      // are not de-duplicated, and a missing folder adds nothing.
      var configfiles = new List<string>();
      var temporaryFolder = environment.GetFolderPath(KnownFolder.Temp, new[] { "Common" });
      var vendorFolder = environment.GetFolderPath(KnownFolder.DiagnosticLogVendorFiles, new[] { "Common" });

      var diagnosticLogVendorFiles = vendorFolder;

      var diagnosticVendorPath = fileSystem.Path.Combine(vendorFolder, "OpcUa");
      var diagnosticSystemOpcUaPath = fileSystem.Path.Combine(temporaryFolder, "OpcUa");

      configfiles.AddRange(GetFilesInFolder(diagnosticLogVendorFiles, "*.pscj"));
      configfiles.AddRange(GetFilesInFolder(diagnosticVendorPath, "*.pscj"));
      configfiles.AddRange(GetFilesInFolder(diagnosticSystemOpcUaPath, "*.pscj"));
      configfiles.AddRange(GetFilesInFolder(temporaryFolder, "*.pscj"));
      // Added separately because its .json extension does not match the *.pscj scan.
      if (fileSystem.File.Exists(PublisherConfigJson))
      {
        configfiles.Add(PublisherConfigJson);
      }

      foreach (var file in configfiles)
      {
        var pubSubConfigInfo =
          pubSubConfigHelper.GetPubSubConfigStructureProvider(
            fileSystem.FileInfo.FromFileName(file));
        // A file the helper cannot turn into a configuration yields null and is skipped.
        if (pubSubConfigInfo != null)
        {
          LandaliaLogger.Debug("adding PubSubConfig for {0}", file);
          pubSubConfigHelper.AddPubSubConfiguration(pubSubConfigInfo);
        }
      }

      saveTimer.StopSaveTimer();
      // The subscription is kept for Shutdown. An error is logged and, as with any Rx OnError,
      // ends the stream, so no later file changes are processed.
      disposable = CreateDynamicObservable()
        .SubscribeOn(TaskPoolScheduler.Default)
        .Subscribe(info =>
          {
            pubSubConfigHelper.AddPubSubConfiguration(info);
          },
          ex => LandaliaLogger.Error(ex, "Unexpected Stream Error!"));
    }

    public override void Shutdown()
    {
      base.Shutdown();
      shutDownNotifier.ServerShuttingDown -= OnServerShuttingDown;
      // Errors are cleared before the watcher subscription is disposed and the save timer is
      // stopped again.
      errorStateListener.CleanupAllErrors();
      disposable.Dispose();
      saveTimer.StopSaveTimer();
    }

    /// <summary>
    ///   Initial call with NodeManger reference for later Framework Server NodeManager access
    /// </summary>
    /// <param name="frameworkNodeManager">TorteRen.Framework NodeManager reference</param>
    public override void Startup(IStructureProviderManager frameworkNodeManager)
    {
      // The `as` cast gives null for a manager of another type, so a wrong type also raises
      // ArgumentNullException.
      nodeManager = (frameworkNodeManager as IFrameworkNodeManager) ??
                     throw new ArgumentNullException(nameof(frameworkNodeManager));
    }

    /// <summary>
    ///   resolve keys  %HOSTNAME% %ROBOTSERIALNO% into the local robot serial number
    /// </summary>
    public static string ResolvePlaceHolders(IFrameworkNodeManager nodeManager, string originalString)
    {
      // Example: "q/%HOSTNAME%/%ROBOTSERIALNO%" first becomes "q/<machine name>/%ROBOTSERIALNO%".
      var targetString = originalString.Replace("%HOSTNAME%", Environment.MachineName);
      // Looks up Robot/SerialNumber below the MotionDevices node. If it is absent, only the host
      // name is substituted.
      var readSerialRootNode =
        nodeManager.FindNodeByBrowsePath<VariableNode>(
          UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_MotionDevices.ToNodeId(
            nodeManager.Server.NamespaceUris), new[] { "Robot", "SerialNumber" });
      if (readSerialRootNode == null)
      {
        return targetString;
      }

      // Reads the node's current Value through the server's internal client, without timestamps.
      var resultList = nodeManager.Server.InternalClient.Read(
        nodeManager.Server.DefaultRequestContext, TimestampsToReturn.Neither, new[]
        {
          new ReadValueId
          {
            AttributeId = Attributes.Value,
            NodeId = readSerialRootNode.NodeId
          }
        });
      // The first result is cast to string, so a non-string value throws InvalidCastException. A
      // null value makes Replace remove the placeholder.
      var sn = (string)resultList.First().WrappedValue.Value;

      targetString = targetString.Replace(SerialNumberPlaceHolder, sn);
      return targetString;
    }

    /// <summary>
    /// EnumerateFileSystemEntries also returns matching directories, and only the top folder is
    /// searched unless includeSubDirs is set.
    /// </summary>
    public List<string> GetFilesInFolder(string path, string pattern, bool includeSubDirs = false)
    {
      var searchOption = SearchOption.TopDirectoryOnly;
      var files = new List<string>();

      if (includeSubDirs)
      {
        searchOption = SearchOption.AllDirectories;
      }

      try
      {
        // Any exception, such as a missing folder, is swallowed, so the caller gets an empty list
        // for that folder instead of a failure.
        files.AddRange(fileSystem.Directory.EnumerateFileSystemEntries(path, pattern, searchOption));
      }
      catch (Exception)
      {
        // Ignore scan exceptions here, e.g. for missing directories
      }

      return files;
    }

    /// <summary>
    ///   adds equivalent to origin's /Objects/PublishSubscribe node
    ///   see https://reference.opcfoundation.org/v104/PubSub/docs/FX-2_-_The_PubSub_Information_Model/#5.4.7
    /// </summary>
    private void AddEventNotifierReference()
    {
      LandaliaLogger.Info("create EventNotifier reference for PublishSubscribe node");
      // The null-conditional yields null when nodeManager is null, and that case is caught by the
      // check that follows.
      var pubNode = ((IStructureProviderManager)nodeManager)?.Server.FindNode<ObjectNode>(ObjectIds.PublishSubscribe);
      var pubNodeManager = ((IStructureProviderManager)nodeManager)?.Server.RootNodeManager.FindNodeManager(ObjectIds.PublishSubscribe.NamespaceIndex);

      // If any lookup fails, nothing is changed and no reference is added.
      if ((nodeManager == null) || (pubNode == null) || (pubNodeManager == null))
      {
        LandaliaLogger.Error("failed to find PublishSubscribe node");
        return;
      }

      // Makes the node subscribable for events before it is linked to the Server object.
      pubNode.EventNotifier = EventNotifiers.SubscribeToEvents;

      // With isInverse true, the reference runs from Server to PublishSubscribe as HasNotifier;
      // the final true also adds the reverse direction.
      var reference = ((BaseNodeManager)pubNodeManager).AddReference(
          ((IStructureProviderManager)nodeManager).Server.DefaultRequestContext,
          ObjectIds.PublishSubscribe,
          ReferenceTypeIds.HasNotifier,
          true,
          ObjectIds.Server,
          true
      );
      // On a bad status, the EventNotifier flag set above stays in place.
      if (reference.IsBad())
      {
        LandaliaLogger.Error("failed to add PublishSubscribe EventNotifier");
        return;
      }

      LandaliaLogger.ProgramFlow("added PublishSubscribe EventNotifier");
    }

    private IObservable<PubSubConfigurationFile> CreateDynamicObservable()
    {
      // All three watched folders are created if they do not exist.
      var watchFolder = environment.GetFolderPath(KnownFolder.DiagnosticLogVendorFiles,
        Environment.SpecialFolderOption.Create, new[] { "Common" });
      var watchFolder2 = environment.GetFolderPath(KnownFolder.LogSystem,
        Environment.SpecialFolderOption.Create);
      var watchFolder3 = environment.GetFolderPath(KnownFolder.LogUser,
        Environment.SpecialFolderOption.Create);

      var eventLoopScheduler = DefaultScheduler.Instance;

      // Three watchers are merged. The LogUser watcher uses the initial-state variant with a 10 s
      // interval; the other two use 5 s.
      return
        Observable.Merge(
            Observable
              .Merge(ObservableFileSystemWatcher.ObserveFileChanges(watchFolder, PscjFilter,
                  TimeSpan.FromMilliseconds(5000), false, 4, eventLoopScheduler),
                ObservableFileSystemWatcher.ObserveFileChanges(watchFolder2, PscjFilter,
                  TimeSpan.FromMilliseconds(5000), false, 4, eventLoopScheduler)),
            ObservableFileSystemWatcher.ObserveFileChangesWithInitialState(watchFolder3, PscjFilter,
              TimeSpan.FromMilliseconds(10000), true, 4,
              eventLoopScheduler)
          )
          .Where(changed => !changed.IsDirectory)
          .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, "pubSubConfigFilesChangesStream", LogLevel.Debug)
          .Buffer(TimeSpan.FromSeconds(5), eventLoopScheduler)
          .SelectMany(CreatePubSubConfigProvider)
          .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, "pubSubConfigStructureProviderStream", LogLevel.Verbose);
    }

    /// <summary>
    /// Turns one batch of watch events into helper calls. Only newly created, changed or renamed-in
    /// configurations are returned for the subscriber to add.
    /// </summary>
    private IEnumerable<PubSubConfigurationFile> CreatePubSubConfigProvider(
      IList<FileSystemChanged> fileSystemChanges)
    {
      var changes = new List<PubSubConfigurationFile>();
      foreach (var fileSystemChanged in fileSystemChanges)
      {
        var fileInfo = fileSystem.FileInfo.FromFileName(fileSystemChanged.FullPath);
        // The file is parsed for every event, including deletions, before the change type is
        // examined.
        var data = pubSubConfigHelper.GetPubSubConfigStructureProvider(fileInfo);
        switch (fileSystemChanged.ChangeType)
        {
          case WatcherChangeTypes.Created:
            LandaliaLogger.Info("Created FileEvent " + fileInfo.FullName);
            if (data != null)
            {
              changes.Add(data);
            }

            break;
          case WatcherChangeTypes.Deleted:
            LandaliaLogger.Info("Deleted FileEvent " + fileInfo.FullName);
            pubSubConfigHelper.RemovePubSubConfiguration(fileInfo.FullName);
            break;
          case WatcherChangeTypes.Changed:
            LandaliaLogger.Info("Changed FileEvent " + fileInfo.FullName);
            // The old entry is removed first. If the new content does not parse, the configuration
            // stays removed.
            pubSubConfigHelper.RemovePubSubConfiguration(fileInfo.FullName);
            if (data != null)
            {
              changes.Add(data);
            }

            break;
          case WatcherChangeTypes.Renamed:
            LandaliaLogger.Info("Renamed FileEvent " + fileInfo.FullName);
            if (fileSystemChanged is FileSystemRenamed renamed)
            {
              // Examples: a.pscj→b.pscj only renames the entry; a.tmp→a.pscj adds it; a.pscj→a.bak
              // removes it by its old path.
              var oldConfig = renamed.OldName.EndsWith(".pscj");
              var newConfig = renamed.Name.EndsWith(".pscj");
              if (oldConfig && newConfig)
              {
                LandaliaLogger.Info("just change .pcsj file name from {0} to {1}",
                  renamed.OldName, renamed.Name);
                pubSubConfigHelper.ConfigFileNameChanged(renamed.OldFullPath, renamed.FullPath);
              }
              else
              {
                if (newConfig)
                {
                  LandaliaLogger.Info("now .pscj file => add it ({0} to {1})",
                    renamed.OldName, renamed.Name);
                  if (data != null)
                  {
                    changes.Add(data);
                  }
                }
                else
                {
                  LandaliaLogger.Info("no .pscj file anymore => remove it ({0} to {1})",
                    renamed.OldName, renamed.Name);
                  pubSubConfigHelper.RemovePubSubConfiguration(renamed.OldFullPath);
                }
              }
            }
            else
            {
              LandaliaLogger.Warning("no FileSystemRenamed type");
            }

            break;
          case WatcherChangeTypes.All:
            LandaliaLogger.Warning("Received All FileChangedEvent " + fileInfo.FullName);
            break;
          default:
            // Any other change type throws. The exception passes through SelectMany to the
            // subscriber's error handler and ends the stream.
            throw new ArgumentOutOfRangeException();
        }
      }

      return changes.Where(d => d != null);
    }

    /// <summary>
    /// Stops the helper's variable synchronization when the server announces shutdown.
    /// </summary>
    private void OnServerShuttingDown(object sender, EventArgs e)
    {
      pubSubConfigHelper.StopPubSubConfigKrlVarSync();
    }
  }
}
