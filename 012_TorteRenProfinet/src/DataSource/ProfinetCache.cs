/*
 * Keeps a per-station cache of PROFINET device state and identification data, keyed by the
 * PnMainInfo entries passed to Init. Init stores that list and the environment, then warms the
 * cache in the background by calling Refresh once per station in parallel. Refresh finds the
 * station by name under the lock and reuses its cached entry while it is younger than an hour and
 * no change to an online state was seen. Otherwise it rebuilds the entry: Controller and Device
 * instances read identification from a local I&M file, and other instances are pinged and then
 * queried over PNIO for their I&M records. The sync lock guards the list and the dictionary, but
 * pings, file reads and network reads run outside it.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using TorteRen.Profinet.Configuration;
using static TorteRen.Profinet.TraceModule;
using TorteRen.Profinet.UaPn;
using LANDALIA.Profinet.Network.DceRpc;
using LANDALIA.Profinet.Network.DceRpc.Pnio;
using NormeTra.UaBase;

namespace TorteRen.Profinet.DataSource
{
    public sealed class ProfinetCache
    {
        private readonly IFileSystem fileSystem;
        private IEnvironment env;
        private readonly object sync = new object();
        /// <summary>
        /// Init replaces this reference with the caller's list itself, so later changes the caller
        /// makes to that list are seen by Refresh.
        /// </summary>
        private List<PnMainInfo> pnMainInfos = new List<PnMainInfo>();

        /// <summary>
        /// Entries are keyed by the PnMainInfo instance found in pnMainInfos, so a lookup only
        /// matches through that type's equality.
        /// </summary>
        private IDictionary<PnMainInfo, CacheElement> Cache { get; } = new Dictionary<PnMainInfo, CacheElement>();

        public ProfinetCache(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// After this, Refresh finds no station for any name and returns an empty CacheElement
        /// until Init is called again.
        /// </summary>
        public void DeInit()
        {
            lock (sync)
            {
                Cache.Clear();
                pnMainInfos.Clear();
            }
        }

        /// <summary>
        /// Returns at once; the warm-up task is not awaited, so Refresh calls made early may
        /// rebuild entries themselves, and the last writer's entry stays in the dictionary.
        /// </summary>
        public void Init(List<PnMainInfo> mainInfos, IEnvironment environment)
        {
            pnMainInfos = mainInfos;
            env = environment;

            _ = Task.Run(() =>
            {
                return Parallel.ForEach(mainInfos, (mainInfo) =>
                {
                    Refresh(mainInfo.NameOfStation);
                });
            });
        }

        /// <summary>
        /// Returns an empty, uncached CacheElement for an unknown station name, and otherwise the
        /// cached or rebuilt entry for that station.
        /// </summary>
        public CacheElement Refresh(string nameOfStation)
        {
            PnMainInfo pnMainInfo;
            lock (sync)
            {
                if (pnMainInfos == null)
                {
                    pnMainInfo = null;
                }
                else
                {
                    // String.Equals here is ordinal and case-sensitive, so "plc1" does not match
                    // "PLC1"; if two entries share a name, only the first is used.
                    pnMainInfo = pnMainInfos.FirstOrDefault(x => x.NameOfStation.Equals(nameOfStation));
                }
            }

            var cacheElement = new CacheElement();
            if (pnMainInfo == null || Cache == null)
            {
                return cacheElement;
            }

            // The ContainsKey check takes the lock separately, so TryGetValue can still fail if DeInit
            // clears the cache in between; that case returns null.
            bool containsKey;
            lock (sync)
            {
                containsKey = Cache != null && Cache.Count > 0 && Cache.ContainsKey(pnMainInfo);
            }

            if (containsKey)
            {
                bool tryGetValueOk;
                lock (sync)
                {
                    tryGetValueOk = Cache.TryGetValue(pnMainInfo, out cacheElement);
                }

                if (tryGetValueOk)
                {
                    // Stale by more than 2 minutes: ping with a 1 s timeout. Docking devices
                    // report ONLINE_DOCKING/OFFLINE_DOCKING instead of ONLINE/OFFLINE.
                    if (DateTime.Now - cacheElement.LastRefresh > TimeSpan.FromMinutes(2))
                    {
                        // LastRefresh is left unchanged on success, so a device that stays online
                        // is pinged again on each call until the entry is rebuilt.
                        if (GetDeviceState(pnMainInfo.Ip.ToString(), 1000) == PnEnumDeviceState.ONLINE)
                        {
                            var oldState = cacheElement.State;
                            cacheElement.State = pnMainInfo.IsDockingDevice ? PnEnumDeviceState.ONLINE_DOCKING : PnEnumDeviceState.ONLINE;
                            // True only when the state actually changed, for example from OFFLINE
                            // to ONLINE; a device already cached as online keeps it false.
                            cacheElement.StateChangeOnline = !(oldState == cacheElement.State);
                        }
                        else
                        {
                            cacheElement.State = pnMainInfo.IsDockingDevice ? PnEnumDeviceState.OFFLINE_DOCKING : PnEnumDeviceState.OFFLINE;
                            cacheElement.StateChangeOnline = false;
                            // Resetting the timestamp keeps the entry inside the one-hour window
                            // below, so it is returned as is and the next ping waits at least two
                            // more minutes.
                            cacheElement.LastRefresh = DateTime.Now;
                            LandaliaLoggerTemplate<ModuleInfo>.ProgramFlow($"Device {pnMainInfo.NameOfStation} with {pnMainInfo.Ip} stays offline");
                        }
                    }

                    // Example: an entry refreshed 3 minutes ago whose ping succeeds and whose
                    // state stays ONLINE is returned from cache; if the state changed to ONLINE,
                    // or the entry is over an hour old, it falls through and is rebuilt.
                    if (DateTime.Now - cacheElement.LastRefresh < TimeSpan.FromHours(1) && !cacheElement.StateChangeOnline)
                    {
                        return cacheElement;
                    }
                }
                else
                {
                    LandaliaLoggerTemplate<ModuleInfo>.Warning("Can´t get value from cache");
                    return null;
                }
            }

            // Controller and Device instances are marked ONLINE without a ping, and their tag,
            // descriptor and date come from the local I&M file; VendorId comes from the
            // PnMainInfo, and the other fields are fixed values.
            if (pnMainInfo.InstanceType == InstanceType.Controller || pnMainInfo.InstanceType == InstanceType.Device)
            {
                var im1Im2Data = GetIm123LocalData();
                cacheElement.Identification = new PnIdentification();
                cacheElement.LastRefresh = DateTime.Now;
                cacheElement.State = PnEnumDeviceState.ONLINE;
                cacheElement.Identification.TagLocation = im1Im2Data != null ? im1Im2Data.IM_Tag_Location : "";
                cacheElement.Identification.TagFunction = im1Im2Data != null ? im1Im2Data.IM_Tag_Function : "";
                cacheElement.Identification.Descriptor = im1Im2Data != null ? im1Im2Data.IM_Descriptor : "";
                // A blank date gives DateTime.MinValue; any other text goes to DateTime.Parse with
                // the current culture, and a FormatException from it leaves Refresh.
                cacheElement.Identification.Date = im1Im2Data != null && im1Im2Data.IM_Date.Trim() != string.Empty ? DateTime.Parse(im1Im2Data.IM_Date) : DateTime.MinValue;
                cacheElement.Identification.VendorId = pnMainInfo.VendorId;
                cacheElement.Identification.HardwareRevision = "1";
                cacheElement.Identification.Version = "1.1";
                cacheElement.Identification.OrderId = "0x300";
                cacheElement.State = PnEnumDeviceState.ONLINE;
            }
            else
            {
                cacheElement.LastRefresh = DateTime.Now;
                // Pings the device first and only asks it for I&M records if it answers, so this
                // branch can block for the ping timeout plus the network reads.
                cacheElement.Identification = GetPnIdentificationInfo(pnMainInfo, out var state);
                cacheElement.State = state;
            }

            if (Cache != null)
            {
                lock (sync)
                {
                    // The indexer overwrites any earlier entry; a cached element may also have
                    // been changed in place above before it is stored again.
                    Cache[pnMainInfo] = cacheElement;
                }
            }


            return cacheElement;
        }

        /// <summary>
        /// Only ONLINE or OFFLINE come back from here: a missing reply, any status other than
        /// Success, or any exception (for example an address that can't be parsed) all count as
        /// OFFLINE.
        /// </summary>
        private static PnEnumDeviceState GetDeviceState(string ipAddress, int timeout)
        {
            try
            {
                var ping = new Ping();
                PingReply pingReply = ping.Send(ipAddress, timeout);

                if (pingReply != null)
                {
                    return pingReply.Status == IPStatus.Success ? PnEnumDeviceState.ONLINE : PnEnumDeviceState.OFFLINE;
                }

                return PnEnumDeviceState.OFFLINE;
            }
            catch (Exception)
            {
                return PnEnumDeviceState.OFFLINE;
            }
        }

        /// <summary>
        /// Reads the whole file at &lt;Configuration folder&gt;/common/PNIOIMData.txt into memory
        /// for LocalIM123Data to parse; returns null, after a warning, when the file is absent.
        /// </summary>
        private LocalIM123Data GetIm123LocalData()
        {
            var folder = env.GetFolderPath(TorteRen.Core.Configuration.PathMapping.KnownFolder.Configuration);
            var fullPath = fileSystem.Path.Combine(folder, "common", "PNIOIMData.txt");

            if (!fileSystem.File.Exists(fullPath))
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning("file didn't exist:{0}", fullPath);
                return null;
            }

            byte[] tmpBuf;
            {
                using var stream = fileSystem.File.OpenRead(fullPath);
                tmpBuf = new byte[stream.Length];
                stream.Read(tmpBuf, 0, (int)stream.Length);
            }

            return new LocalIM123Data(tmpBuf);
        }

        /// <summary>
        /// Leaves the identification empty and reports an offline state when the 1 s ping fails.
        /// Otherwise it reads I&amp;M0 to I&amp;M5 one after another, blocking on each result, and
        /// copies whichever records arrived.
        /// </summary>
        private static PnIdentification GetPnIdentificationInfo(PnMainInfo pnMainInfo, out PnEnumDeviceState state)
        {
            var identification = new PnIdentification();
            if (GetDeviceState(pnMainInfo.Ip.ToString(), 1000) == PnEnumDeviceState.OFFLINE)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning($"Device {pnMainInfo.NameOfStation} with {pnMainInfo.Ip} is offline");
                state = pnMainInfo.IsDockingDevice ? PnEnumDeviceState.OFFLINE_DOCKING : PnEnumDeviceState.OFFLINE;
                return identification;
            }

            PnioBroker broker = new PnioBroker(pnMainInfo.Ip, pnMainInfo.DeviceRole);
            IdentificationAndMaintenance0 im0 = broker.ReadAsync<IdentificationAndMaintenance0>().Result;
            IdentificationAndMaintenance1 im1 = broker.ReadAsync<IdentificationAndMaintenance1>().Result;
            IdentificationAndMaintenance2 im2 = broker.ReadAsync<IdentificationAndMaintenance2>().Result;
            IdentificationAndMaintenance3 im3 = broker.ReadAsync<IdentificationAndMaintenance3>().Result;
            IdentificationAndMaintenance4 im4 = broker.ReadAsync<IdentificationAndMaintenance4>().Result;
            IdentificationAndMaintenance5 im5 = broker.ReadAsync<IdentificationAndMaintenance5>().Result;

            if (im0 != null)
            {
                identification.HardwareRevision = im0.IM_Hardware_Revision.ToString();
                identification.IMSupported = im0.IM_Supported;
                identification.OrderId = im0.OrderID;
                identification.ProfileId = im0.IM_Profile_ID;
                identification.ProfileSpecificType = im0.IM_Profile_Specific_Type;
                identification.RevisionCounter = im0.IM_Revision_Counter;
                identification.SerialNumber = im0.IM_Serial_Number;
                identification.VendorId = im0.VendorID;
                identification.Version = im0.IM_Version;
                identification.SoftwareRevision = im0.GetFirmwareVersion();
            }

            if (im1 != null)
            {
                identification.TagFunction = im1.IM_Tag_Function;
                identification.TagLocation = im1.IM_Tag_Location;
            }

            // The date is parsed only when it holds more than one non-blank character, so a blank
            // or single-character date leaves the default.
            if (im2 != null && im2.IM_Date.Trim().Length > 1)
            {
                identification.Date = DateTime.Parse(im2.IM_Date);
            }

            if (im3 != null)
            {
                identification.Descriptor = im3.IM_Descriptor;
            }

            if (im4 != null)
            {
                // The signature text is turned into bytes with ASCII encoding, so any character
                // outside ASCII becomes '?'.
                identification.Signature = new ByteString(Encoding.ASCII.GetBytes(im4.Signature));
            }

            // Online is reported when at least one of I&M0, I&M1, I&M2 or I&M4 arrived; I&M3 and
            // I&M5 alone do not count toward that.
            if (im0 == null && im1 == null && im2 == null && im4 == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning($"No I&M Data for Device {pnMainInfo.NameOfStation} with {pnMainInfo.Ip} received");
                state = pnMainInfo.IsDockingDevice ? PnEnumDeviceState.OFFLINE_DOCKING : PnEnumDeviceState.OFFLINE;
            }
            else
            {
                state = pnMainInfo.IsDockingDevice ? PnEnumDeviceState.ONLINE_DOCKING : PnEnumDeviceState.ONLINE;
            }

            return identification;
        }
    }
}
