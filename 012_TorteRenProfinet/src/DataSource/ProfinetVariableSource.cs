/*
 * Exposes Profinet variables as read-only data infos and builds the station list handed to the
 * ProfinetCache. Init reads PNIODriver.xml and ippnio.xml from the common subfolder of the
 * configuration folder, turns the controller, each AR's device and the local device instance into
 * PnMainInfo entries deduplicated by station name, stores them in PnMainInfos and only then
 * initializes the cache with them. DeInit tears the cache down and empties the list. Each config
 * loader logs a warning and returns null when its file is missing or cannot be deserialized.
 */
using JetBrains.Annotations;

using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.NullObjects;
using TorteRen.Profinet.Configuration;
using TorteRen.Profinet.Configuration.IpPnIo;
using TorteRen.Profinet.Configuration.Pndev;

using LANDALIA.Fieldbus.Core.Base;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;

using LandaliaLogger = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Profinet.TraceModule.ModuleInfo>;
using PnioDriver = TorteRen.Profinet.Configuration.PnioDriver;

namespace TorteRen.Profinet.DataSource
{
    #region usings

    using System.IO.Abstractions;

    #endregion

    [UsedImplicitly]
    public class ProfinetVariableSource : VariableSource<ProfinetVariableSourceProfile>
    {
        private readonly IEnvironment        env;
        private readonly IFileSystem   fileSystem;
        /// <summary>
        /// Not null-checked by the constructor; Init and DeInit skip the cache when it is null.
        /// </summary>
        private readonly ProfinetCache cache;

        /// <summary>
        /// Public and mutable: Init replaces it with a freshly built list and DeInit empties it in
        /// place.
        /// </summary>
        public List<PnMainInfo> PnMainInfos = new List<PnMainInfo>();

        #region Ctor

        /// <summary>
        /// The base receives the null writer instance, so this source hands out no working writer.
        /// </summary>
        public ProfinetVariableSource([NotNull] ProfinetCache cache, [NotNull] IEnvironment environment,[NotNull] IFileSystem fileSystem, IMonitoringGroup<ProfinetVariableSourceProfile> monitoring, IVariableReader<ProfinetVariableSourceProfile> reader)
            : base(ProfinetVariableSourceProfile.Instance, monitoring, reader, NullVariableWriter<ProfinetVariableSourceProfile>.Instance)
        {
            this.env         = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem  = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.cache       = cache;
        }

        #endregion

        /// <summary>
        /// The cache is torn down before the list is cleared; a later Init assigns a new list
        /// rather than refilling this one.
        /// </summary>
        public void DeInit()
        {
            this.cache?.DeInit();
            this.PnMainInfos?.Clear();
        }

        /// <summary>
        /// Requests without a type default to string.
        /// </summary>
        public override IDataInfo Get(DataAddress address) { return this.Get(address, typeof(string));}

        /// <summary>
        /// Reader and Writer are cast back to their profile-typed interfaces; every info gets
        /// CurrentRead access.
        /// </summary>
        public IDataInfo Get(DataAddress address, Type type) { return new ProfinetVariableInfo(address, (IVariableReader<ProfinetVariableSourceProfile>)this.Reader, (IVariableWriter<ProfinetVariableSourceProfile>)this.Writer, AccessLevels.CurrentRead, type); }

        /// <summary>
        /// The stations are not browsable, so a query yields nothing.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth) { return Array.Empty<IDataInfo>(); }

        /// <summary>
        /// Concatenates the field bytes into one array for Guid(byte[]), which throws unless it
        /// gets exactly 16 bytes. BitConverter uses host byte order, and Guid reads its first three
        /// groups little-endian, so on a little-endian host d1 to d3 keep their numeric values.
        /// </summary>
        public Guid GetGuid(ARARUUID aruuid)
        {
            byte[]     d1       = BitConverter.GetBytes(aruuid.d1);
            byte[]     d2       = BitConverter.GetBytes(aruuid.d2);
            byte[]     d3       = BitConverter.GetBytes(aruuid.d3);
            // The remaining eight fields are copied in order as the final eight bytes.
            byte[]     d4       = new byte[] { aruuid.d4, aruuid.d5, aruuid.d6, aruuid.d7, aruuid.d8, aruuid.d9, aruuid.d10, aruuid.d11 };

            List<byte> byteList = new List<byte>();
            byteList.AddRange(d1);
            byteList.AddRange(d2);
            byteList.AddRange(d3);
            byteList.AddRange(d4);

            return new Guid(byteList.ToArray());
        }

        private IPPNIO GetIpPnIoConfiguration()
        {
            string konfigurationPath = env.GetFolderPath(KnownFolder.Configuration);

            string ipPnConfigFile = fileSystem.Path.Combine(konfigurationPath, "common", "ippnio.xml");

            // A missing file is not an error: it is logged and the caller gets null.
            if (!fileSystem.File.Exists(ipPnConfigFile))
            {
                LandaliaLogger.Warning("file didn't exist:{0}", ipPnConfigFile);
                return null;
            }

            try
            {
                using (Stream stream = fileSystem.File.OpenRead(ipPnConfigFile))
                {
                    // A new serializer is built on every call; nothing is cached between loads.
                    XmlSerializer xmlOptionSerializer = new XmlSerializer(typeof(IPPNIO));
                    return (IPPNIO)xmlOptionSerializer.Deserialize(stream);
                }
            }
            catch (Exception exception)
            {
                // Any failure, including malformed XML, is reduced to its message and turned into
                // a null result below.
                LandaliaLogger.Warning(exception.Message);
            }

            return null;
        }

        public Driver GetPndevDriverConfiguration()
        {
            string konfigurationPath = env.GetFolderPath(KnownFolder.Configuration);

            string pndevFile = fileSystem.Path.Combine(konfigurationPath, "common", "pndev1.xml");

            if (!fileSystem.File.Exists(pndevFile))
            {
                LandaliaLogger.Warning("file did not exist:{0}", pndevFile);

                return null;
            }

            try
            {
                using (Stream stream = fileSystem.File.OpenRead(pndevFile))
                {
                    // Reads pndev1.xml with the same missing-file and failure handling as the
                    // other loaders.
                    XmlSerializer xmlOptionSerializer = new XmlSerializer(typeof(Driver));
                    return (Driver)xmlOptionSerializer.Deserialize(stream);
                }
            }
            catch (Exception exception)
            {
                LandaliaLogger.Warning(exception.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the type from the PnioDriver namespace alias, which is the type
        /// CreatePnMainInfos consumes.
        /// </summary>
        private PnioDriver.Driver GetPnioDriverConfiguration()
        {
            string konfigurationPath = env.GetFolderPath(KnownFolder.Configuration);

            string file = fileSystem.Path.Combine(konfigurationPath, "common", "PNIODriver.xml");

            if (!fileSystem.File.Exists(file))
            {
                LandaliaLogger.Warning("file didn't exist:{0}", file);

                return null;
            }

            try
            {
                using (Stream stream = fileSystem.File.OpenRead(file))
                {
                    XmlSerializer xmlOptionSerializer = new XmlSerializer(typeof(PnioDriver.Driver));
                    return (PnioDriver.Driver)xmlOptionSerializer.Deserialize(stream);
                }
            }
            catch (Exception exception)
            {
                LandaliaLogger.Warning(exception.Message);
            }

            return null;
        }

        public void Init()
        {
            // With no cache, PnMainInfos is left untouched and no config files are read.
            if (this.cache != null)
            {
                this.PnMainInfos = CreatePnMainInfos();

                // The list must be built first, because the cache is initialized from it.
                this.cache.Init(this.PnMainInfos, this.env);
            }
        }

        /// <summary>
        /// Populate the variable config based off the PNIODriver.xml and ippnio.xml definitions of installed devices. 
        /// </summary>
        private List<PnMainInfo> CreatePnMainInfos()
        {
            // The Exists lambdas below read this variable when they run, so each one compares
            // against the instance assigned just before it.
            var pnMainInfo = new PnMainInfo();
            List<PnMainInfo> pnMainInfoList = new List<PnMainInfo>();

            IPPNIO              ipPnIo                 = GetIpPnIoConfiguration();
            PnioDriver.Driver   pnioDriverConfiguration = GetPnioDriverConfiguration();
            // If either file is missing or unreadable, the result is an empty list, not null.
            if ((pnioDriverConfiguration == null) || (ipPnIo == null))
            {
                return pnMainInfoList;
            }
            else
            {
                // Each AR yields a controller entry and a device entry, but only when the driver
                // config has a controller instance with devices.
                foreach (IPPNIOAR device in ipPnIo.ARs)
                {

                    //
                    // if we don't have a controller instance, we can't really test it
                    //
                    if ((pnioDriverConfiguration.ControllerInstance != null) && (pnioDriverConfiguration.ControllerInstance.Device.Length > 0))
                    {
                        // Looks up the controller's device entry whose name equals this AR's
                        // station name; with no match dockingStation stays null.
                        PnioDriver.Device dockingStation = pnioDriverConfiguration.ControllerInstance.Device.FirstOrDefault(x => x.Name.Equals(device?.DevParas?.DevPara.StatN));

                        // Rebuilt on every AR, but the deduplication below keeps only the first
                        // one, since its station name never changes.
                        pnMainInfo = new PnMainInfo
                        {
                            DeviceRole = DeviceRole.Controller,
                            Ip = env.KliInterfaceIp,
                            NameOfStation = pnioDriverConfiguration.PROFINET.PNIODeviceName,
                            NameOfInstance =  pnioDriverConfiguration.ControllerInstance.Name,
                            InstanceType = InstanceType.Controller,
                            DeviceId = (ushort)pnioDriverConfiguration.PROFINET.DeviceID,
                            VendorId = 411,
                            IsDockingDevice = false
                        };

                        // Deduplication is by exact, case-sensitive station name; the first entry
                        // added under a name wins.
                        if(!pnMainInfoList.Exists(x => x.NameOfStation == pnMainInfo.NameOfStation))
                        {
                            pnMainInfoList.Add(pnMainInfo);
                        }

                        // The IP is formatted from four octet fields, so for example 192, 168, 0
                        // and 10 parse as 192.168.0.10.
                        pnMainInfo = new PnMainInfo
                        {
                            DeviceRole = DeviceRole.Device,
                            Ip = IPAddress.Parse(device.DevParas.DevPara.IP.d1.ToString() + "." + device.DevParas.DevPara.IP.d2.ToString() + "." + device.DevParas.DevPara.IP.d3.ToString() + "." + device.DevParas.DevPara.IP.d4.ToString()),
                            NameOfStation = device.DevParas.DevPara.StatN,
                            InstanceType = InstanceType.NoInstance,
                            NameOfInstance = "Devices",
                            DeviceId = device.DevParas.DevPara.DevID,
                            VendorId = device.DevParas.DevPara.VndID,
                            IsDockingDevice = (dockingStation != null) ? !dockingStation.IsActive : false
                        };

                        // A device whose station name equals PNIODeviceName is skipped, because
                        // the controller entry already holds that name.
                        if (!pnMainInfoList.Exists(x => x.NameOfStation == pnMainInfo.NameOfStation))
                        {
                            pnMainInfoList.Add(pnMainInfo);
                        }
                    }
                }

                //
                // if there is no device instance, the controller is incapable of being a pn device.
                //
                if (pnioDriverConfiguration.DeviceInstance == null)
                {
                    // Without a device instance, the list holds only the entries built from the
                    // ARs.
                    return pnMainInfoList;
                }

                // This entry shares PNIODeviceName as its station name with the controller entry,
                // so it is added only when the loop added no controller entry. IsDockingDevice
                // keeps its default of false.
                pnMainInfo = new PnMainInfo
                {
                    DeviceRole = DeviceRole.Device,
                    Ip = env.KliInterfaceIp,
                    NameOfStation = pnioDriverConfiguration.PROFINET.PNIODeviceName,
                    NameOfInstance = pnioDriverConfiguration.DeviceInstance.Name,
                    InstanceType = InstanceType.Device,
                    DeviceId = (ushort)pnioDriverConfiguration.PROFINET.DeviceID,
                    VendorId = 411
                };

                if (!pnMainInfoList.Exists(x => x.NameOfStation == pnMainInfo.NameOfStation))
                {
                    pnMainInfoList.Add(pnMainInfo);
                }
                return pnMainInfoList;
            }           
        }
    }
}
