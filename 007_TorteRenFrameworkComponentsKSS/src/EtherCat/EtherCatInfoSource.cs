/*
 * Exposes EtherCAT devices as a data source tree: a root folder, one folder per known bus, and one
 * object per device under its bus folder. Each bus's device list comes from an observable that
 * combines the bus's ENI file with a watched hook file into change lists; it is replayed and
 * shared, and cached in busObservables. Get and Query block on the first device list, while
 * WatchStructureChanges turns later add and delete changes into DataSourceChange events.
 * EcComponent instances are shared through the components dictionary, keyed by address, so
 * lookups, enumeration and change events all reuse and refresh the same bindings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.Implementation;
using Landalia.Reactive.Logger;
using Landalia.Reactive.MergeChanges;

namespace TorteRen.Framework.Components.KSS.EtherCat
{
  [UsedImplicitly]
  public class EtherCatInfoSource : ObjectSource<EtherCatInfoSourceProfile>
  {
    public EtherCatInfoSource([NotNull] IEnvironment environment, [NotNull] IClock clock) : base(EtherCatInfoSourceProfile.Instance)
    {
      this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
      this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
    }

    /// <summary>
    /// Resolves an address to the root folder, a bus folder or a single device. The device is
    /// chosen by matching the fragment against device names.
    /// </summary>
    public override IDataInfo Get(DataAddress address)
    {
      Profile.VerifyAddress(address);
      if (address.HasQuery)
        throw new ArgumentException($"Queries are not supported for Get: {address.Query}! {address}");

      var busId = GetEcBusIdForAddress(address);
      // The path names no bus, so only the bare root is accepted. A fragment, or any other path,
      // is rejected.
      if (busId == EcElement.EcBusId.None)
      {
        if (address.HasFragment)
          throw new ArgumentException($"The address {address} is not valid for any EtherCAT bus instance!", nameof(address));

        if (address.IsRoot)
          return rootFolderInfo;

        throw new ArgumentException($"The address {address} is not valid for any EtherCAT bus instance!", nameof(address));
      }

      // A bus folder is returned even when that bus has no ENI file. Enumeration skips such buses
      // only at the root.
      if (!address.HasFragment)
        return GetObjectFolderInfo(busId);

      // Blocks on the first snapshot of the bus's device list; a bus without a configuration
      // file has no devices and yields null.
      if (!busObservables.ContainsKey(busId) && environment.SelectKssConfigFile(EcElement.GetEniFileName(busId)) == null)
        return null;
      // Takes only the first change list, flattens it and picks the first device whose name equals
      // the fragment. It blocks on .Result and yields null when nothing matches. GetObjectDataInfo
      // also registers or refreshes the device's component as a side effect.
      return GetBusDevicesObservable(busId, OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance).Take(1).SelectMany(b => b).Where(ce => ce.Data.Name.Equals(address.Fragment)).Select(ce => GetObjectDataInfo(ce.Data)).FirstOrDefaultAsync().ToTask(DefaultScheduler.Instance).Result;
    }

    /// <summary>
    /// Dispatches on what Get returns. A device yields itself, a folder is enumerated lazily, and
    /// null (a bus without an ENI file) falls through to an empty result.
    /// </summary>
    public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
    {
      Profile.VerifyAddress(startAddress);
      var startAddressInfo = Get(startAddress);
      switch (startAddressInfo)
      {
        case ObjectDataInfo<EtherCatInfoSourceProfile> dataInfo:
          return new[] {dataInfo};

        case ObjectFolderInfo<EtherCatInfoSourceProfile> folderInfo:
          return EnumerateFolder(folderInfo);

        default:
          return Array.Empty<IDataInfo>();
      }
    }

    public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress,
                                                                        DataSourceChangeTypes changeTypes,
                                                                        string filter,
                                                                        bool includeSubdirectories)
    {
      // Only folder addresses can be watched. The root watches every known bus, a bus path watches
      // that bus, and any other path watches none, so the merged stream never emits.
      Profile.VerifyAddress(startAddress);
      if (startAddress.HasFragment)
        throw new ArgumentException($"The address {startAddress} is not valid for watching EtherCAT structure changes!", nameof(startAddress));

      var busId = GetEcBusIdForAddress(startAddress);

      IEnumerable<EcElement.EcBusId> busIdsToWatch;
      if (busId == EcElement.EcBusId.None)
        busIdsToWatch = startAddress.IsRoot ? knownEcBusIds : Array.Empty<EcElement.EcBusId>();
      else
        busIdsToWatch = new[] {busId};

      // Each emitted change list is flattened into single elements and merged across buses. Update
      // changes only push new values into existing bindings and map to null, as do None changes;
      // nulls are filtered out. A change passes the type filter only if all its bits are in
      // changeTypes, so Created passes for Created|Deleted.
      var observable = busIdsToWatch.Select(id => GetBusDevicesObservable(id, DebugRxLogger.Instance))
                                    .Select(devicesObservable =>
                                        devicesObservable.IgnoreNone()
                                                         .SelectMany(changeElements => changeElements))
                                    .Merge()
                                    .Select(element =>
                                            {
                                              switch ((ChangeType)element.Change)
                                              {
                                                case ChangeType.Add:
                                                  return AddComponent(element.Data);

                                                case ChangeType.Delete:
                                                  return DeleteComponent(element.Data);

                                                case ChangeType.Update:
                                                  return UpdateComponent(element.Data);
                                                case ChangeType.None:
                                                  return (DataSourceChange)null;

                                                default:
                                                  throw new ArgumentOutOfRangeException();
                                              }
                                            })
                                    .Where(change => change != null)
                                    .Where(change => (change.ChangeType & changeTypes) == change.ChangeType);
      return observable;
    }

    /// <summary>
    /// The leading slash is stripped before parsing the bus text. A path that matches no bus yields
    /// EcBusId.None.
    /// </summary>
    private static EcElement.EcBusId GetEcBusIdForAddress(DataAddress address)
    {
      return EcElement.GetBusIdFromText(address.NormalizedLocalPath.TrimStart('/'));
    }

    /// <summary>
    /// If Get or enumeration already registered a component at this address, TryAdd fails. The new
    /// component is then dropped and no Created event is emitted.
    /// </summary>
    private DataSourceChange AddComponent(EcElement ecElement)
    {
      var ecAddress = GetAddress(ecElement);
      var ecComponent = new EcComponent(ecElement, clock, environment, ecAddress);
      return components.TryAdd(ecAddress, ecComponent) ? new DataSourceChange(DataSourceChangeTypes.Created, new EcObjectInfo(ecComponent)) : null;
    }

    /// <summary>
    /// Emits Deleted only when a component was registered at this address. The removed instance is
    /// the one wrapped in the event.
    /// </summary>
    private DataSourceChange DeleteComponent(EcElement ecElement)
    {
      var ecAddress = GetAddress(ecElement);
      return components.TryRemove(ecAddress, out var ecComponent) ? new DataSourceChange(DataSourceChangeTypes.Deleted, new EcObjectInfo(ecComponent)) : null;
    }

    /// <summary>
    /// Uses the same ENI file guard as Get, so a bus without a file yields nothing instead of an
    /// endless Never stream. ToEnumerable blocks while the first change list is read.
    /// </summary>
    private IEnumerable<DataInfo.DataInfo> EnumerateBusDevices(EcElement.EcBusId ecBusId)
    {
      if (!busObservables.ContainsKey(ecBusId) && environment.SelectKssConfigFile(EcElement.GetEniFileName(ecBusId)) == null)
        return Enumerable.Empty<DataInfo.DataInfo>();
      return GetBusDevicesObservable(ecBusId, DebugRxLogger.Instance).Take(1).SelectMany(b => b).Select(ce => ce.Data).Select(GetObjectDataInfo).ToEnumerable();
    }

    /// <summary>
    /// At the root, each bus with an ENI file yields its folder followed by its devices. Any other
    /// folder yields only its own devices. Because this is an iterator, the file checks run when
    /// enumeration happens, not when Query is called.
    /// </summary>
    private IEnumerable<DataInfo.DataInfo> EnumerateFolder(IFolderInfo currentNode)
    {
      if (currentNode == null)
      {
        yield break;
      }

      // Reference comparison, so only the rootFolderInfo instance returned by Get takes the root
      // branch.
      if (currentNode == rootFolderInfo)
      {
        foreach (var busId in knownEcBusIds)
        {
          var eniFile = environment.SelectKssConfigFile(EcElement.GetEniFileName(busId));
          if (eniFile == null)
            continue;

          yield return GetObjectFolderInfo(busId);

          foreach (var dataInfo in EnumerateBusDevices(busId))
            yield return dataInfo;
        }
      }
      else
      {
        var busId = GetEcBusIdForAddress(currentNode.Address);
        if (busId == EcElement.EcBusId.None)
          yield break;

        foreach (var dataInfo in EnumerateBusDevices(busId))
          yield return dataInfo;
      }
    }

    /// <summary>
    /// The folder part comes from the bus text and the fragment is the device name. With no bus,
    /// the folder is built from model, revision and station instead, e.g. model M, revision 3 and
    /// station 1001 give "/M_3_1001".
    /// </summary>
    private DataAddress GetAddress(EcElement ecElement)
    {
      return ecElement.BusId == EcElement.EcBusId.None ? Profile.CreateAddress($"/{ecElement.Model}_{ecElement.Revision}_{ecElement.StationAddress}", ecElement.Name) : Profile.CreateAddress("/" + EcElement.GetBusIdText(ecElement.BusId), ecElement.Name);
    }

    /// <summary>
    /// Builds at most one shared observable per bus. A missing ENI file returns Never without
    /// caching it, so a file that appears later is picked up on a later call.
    /// </summary>
    private IObservable<IEnumerable<ChangeElement<EcElement>>> GetBusDevicesObservable(EcElement.EcBusId busId, IRxLogger logger)
    {
      if (busObservables.TryGetValue(busId, out var observable))
        return observable;

      var eniFileInfo = environment.SelectKssConfigFile(EcElement.GetEniFileName(busId));
      if (eniFileInfo == null) //file not exists
        return Observable.Never<IEnumerable<ChangeElement<EcElement>>>();

      var hookFileInfo = environment.GetFileInfo(KnownFolder.Asps, EcElement.GetHookFileName(busId));

      var eniStructureObservable = eniFileInfo.EniToObservable(DefaultScheduler.Instance, logger);
      var fileSystemStructureObservable = EcStructureObservable.WatchHookFile(hookFileInfo, TimeSpan.FromMilliseconds(400), DefaultScheduler.Instance, logger);

      var changeListObservable = eniStructureObservable.CreateChangeListObservable(fileSystemStructureObservable, DefaultScheduler.Instance, logger);
      // Replay(1) lets later subscribers receive the latest change list at once. RefCount connects
      // to the file sources with the first subscriber.
      var replayObservable = changeListObservable.Replay(1);
      return busObservables[busId] = replayObservable.RefCount();
    }

    /// <summary>
    /// A new EcComponent is constructed on every call, but for an existing address it is discarded
    /// and the stored one is updated instead. Existing bindings therefore survive repeated lookups.
    /// </summary>
    private ObjectDataInfo<EtherCatInfoSourceProfile> GetObjectDataInfo(EcElement ecElement)
    {
      var ecAddress = GetAddress(ecElement);
      var ecComponent = components.AddOrUpdate(ecAddress, new EcComponent(ecElement, clock, environment, ecAddress), (key, binding) => binding.Update(ecElement));

      return new ObjectDataInfo<EtherCatInfoSourceProfile>(ecAddress, EtherCatInfoSourceProfile.Instance, ecComponent);
    }

    private ObjectFolderInfo<EtherCatInfoSourceProfile> GetObjectFolderInfo(EcElement.EcBusId ecBusId)
    {
      return new ObjectFolderInfo<EtherCatInfoSourceProfile>(Profile.CreateAddress("/" + EcElement.GetBusIdText(ecBusId)), EtherCatInfoSourceProfile.Instance);
    }

    /// <summary>
    /// Refreshes live values only and never emits a structure change.
    /// </summary>
    private DataSourceChange UpdateComponent(EcElement ecElement)
    {
      var ecAddress = GetAddress(ecElement);
      if (components.TryGetValue(ecAddress, out var ecComponent))
        ecComponent.Update(ecElement);

      return null;
    }

    #region Nested type: EcComponent

    /// <summary>
    /// Wraps one EtherCAT device as component info. Fixed properties use plain bindings, while
    /// serial number, hardware and software revision, Online, DeviceName and ArticleNumber use push
    /// bindings that Update feeds later.
    /// </summary>
    internal class EcComponent : AuxiliaryComponentInfo
    {
      public EcComponent(EcElement ecElement, IClock clock, IEnvironment environment, DataAddress address) : base(GetUniqueKey(ecElement), ecElement.Name ?? "")
      {
        EcElement = ecElement;
        Address = address;

        DeviceClass = BindingBuilder.GetBinding("EtherCATDevice", nameof(DeviceClass), clock);
        RevisionCounter = BindingBuilder.GetBinding(-1, nameof(RevisionCounter), clock);
        // For elements flagged IsLandalia, the manufacturer and manual come from the environment.
        // Otherwise they come from the element's vendor name and an empty string.
        if (ecElement.IsLandalia)
        {
          Manufacturer = BindingBuilder.GetBinding(new NormeTra.UaBase.LocalizedText(environment.CompanyName), nameof(Manufacturer), clock);
          DeviceManual = BindingBuilder.GetBinding(environment.HotlineUrl, nameof(DeviceManual), clock);
        }
        else
        {
          Manufacturer = BindingBuilder.GetBinding(ecElement.VendorName, nameof(Manufacturer), clock);
          DeviceManual = BindingBuilder.GetBinding(string.Empty, nameof(DeviceManual), clock);
        }

        Parameter["BusInstance"] = BindingBuilder.GetBinding(EcElement.GetBusName(ecElement.BusId), "BusInstance", clock);
        Parameter[nameof(EcElement.StationAddress)] = BindingBuilder.GetBinding(ecElement.StationAddress, nameof(EcElement.StationAddress), clock);
        Model = BindingBuilder.GetBinding(new NormeTra.UaBase.LocalizedText(ecElement.Model), nameof(Model), clock);
        // Identifiers are shown as lowercase hex padded to eight digits, e.g. VendorId 2 gives
        // "0x00000002".
        Parameter[nameof(EcElement.VendorId)] = BindingBuilder.GetBinding($"0x{ecElement.VendorId:x8}", nameof(EcElement.VendorId), clock);
        ProductCode = BindingBuilder.GetBinding($"0x{ecElement.ProdCode:x8}", nameof(ProductCode), clock);
        DeviceRevision = BindingBuilder.GetBinding($"0x{ecElement.Revision:x8}", nameof(DeviceRevision), clock);
        Parameter[nameof(EcElement.HotConnect)] = BindingBuilder.GetBinding(ecElement.HotConnect, nameof(EcElement.HotConnect), clock);
        // Parent address and port are exposed only when ParentAddress is zero or more.
        if (ecElement.ParentAddress > -1)
        {
          Parameter[nameof(EcElement.ParentAddress)] = BindingBuilder.GetBinding(ecElement.ParentAddress, nameof(EcElement.ParentAddress), clock);
          Parameter[nameof(EcElement.ParentPort)] = BindingBuilder.GetBinding(ecElement.ParentPort, nameof(EcElement.ParentPort), clock);
        }

        // The profile field is already set here, because field initializers run before the base
        // constructor and this body.
        SerialNumber = BindingBuilder.GetPushBinding(ecElement.SerialNo, nameof(SerialNumber), clock, profile, address);
        HardwareRevision = BindingBuilder.GetPushBinding(ecElement.HwVersion, nameof(HardwareRevision), clock, profile, address);
        SoftwareRevision = BindingBuilder.GetPushBinding(ecElement.SwVersion, nameof(SoftwareRevision), clock, profile, address);

        Parameter["Online"] = BindingBuilder.GetPushBinding(ecElement.IsOnline, "Online", clock, profile, address);
        Parameter[nameof(EcElement.DeviceName)] = BindingBuilder.GetPushBinding(ecElement.DeviceName, nameof(EcElement.DeviceName), clock, profile, address);
        Parameter[nameof(EcElement.ArticleNumber)] = BindingBuilder.GetPushBinding(ecElement.ArticleNumber, nameof(EcElement.ArticleNumber), clock, profile, address);
      }

      public EcElement EcElement { get; }
      public DataAddress Address { get; }
      /// <summary>
      /// Pushes the changeable values into the existing bindings and returns this, so it can serve
      /// as the AddOrUpdate update result. The three revision properties are cast with as and
      /// skipped if they are not push bindings; the parameter entries use hard casts.
      /// </summary>
      public EcComponent Update(EcElement ecElement)
      {
        (SerialNumber as PushBinding<string>)?.OnNext(ecElement.SerialNo);
        (HardwareRevision as PushBinding<string>)?.OnNext(ecElement.HwVersion);
        (SoftwareRevision as PushBinding<string>)?.OnNext(ecElement.SwVersion);

        ((PushBinding<bool>)Parameter["Online"]).OnNext(ecElement.IsOnline);
        ((PushBinding<string>)Parameter[nameof(EcElement.DeviceName)]).OnNext(ecElement.DeviceName);
        ((PushBinding<string>)Parameter[nameof(EcElement.ArticleNumber)]).OnNext(ecElement.ArticleNumber);

        return this;
      }

      /// <summary>
      /// Built from bus, station and identifiers, e.g. bus KCB, station 1001, vendor 2, product 3
      /// and revision 4 give "KCB[1001]2#3#4".
      /// </summary>
      private static string GetUniqueKey(EcElement ecElement)
      {
        return $"{ecElement.BusId}[{ecElement.StationAddress}]{ecElement.VendorId}#{ecElement.ProdCode}#{ecElement.Revision}";
      }

      private readonly EtherCatInfoSourceProfile profile = EtherCatInfoSourceProfile.Instance;
    }

    #endregion

    #region Nested type: EcObjectInfo

    /// <summary>
    /// Data info for a component at its stored address, used as the payload of Created and Deleted
    /// events.
    /// </summary>
    private class EcObjectInfo : ObjectDataInfo<EtherCatInfoSourceProfile>
    {
      public EcObjectInfo(EcComponent component) : base(component.Address, EtherCatInfoSourceProfile.Instance, component)
      {
      }
    }

    #endregion

    /// <summary>
    /// Cache of shared device-list observables. It holds only buses whose ENI file existed when
    /// first requested.
    /// </summary>
    private readonly IDictionary<EcElement.EcBusId, IObservable<IEnumerable<ChangeElement<EcElement>>>> busObservables = new Dictionary<EcElement.EcBusId, IObservable<IEnumerable<ChangeElement<EcElement>>>>();
    /// <summary>
    /// Components keyed by device address using the DataAddress comparer, shared by lookups,
    /// enumeration and watch events.
    /// </summary>
    private readonly ConcurrentDictionary<DataAddress, EcComponent> components = new ConcurrentDictionary<DataAddress, EcComponent>(DataAddress.Comparer.Default);
    private readonly IClock clock;
    /// <summary>
    /// Buses listed under the root and watched from the root.
    /// </summary>
    private readonly EcElement.EcBusId[] knownEcBusIds = {EcElement.EcBusId.KCB, EcElement.EcBusId.SysX42, EcElement.EcBusId.SysX48};
    private readonly IEnvironment environment;
    /// <summary>
    /// A single root instance, which EnumerateFolder recognizes by reference.
    /// </summary>
    private readonly ObjectFolderInfo<EtherCatInfoSourceProfile> rootFolderInfo = new ObjectFolderInfo<EtherCatInfoSourceProfile>(EtherCatInfoSourceProfile.Instance.CreateAddress("/"), EtherCatInfoSourceProfile.Instance);
  }
}
