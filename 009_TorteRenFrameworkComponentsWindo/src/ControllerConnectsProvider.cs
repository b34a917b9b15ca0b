/*
 * Builds the OPC UA entries under the controller's ControllerConnects node, one network connection
 * point per configured virtual network device of the KLI and KONI buses. CreateAsync runs the two
 * bus builders side by side; each reads its bus XML file from the SmartKSS folder through
 * ReadKagaConfig and GetBusInstances, creates an object node, and binds parameter-set variables.
 * KLI values come mostly from diagnosis bindings found in the data source repository, while KONI
 * values are taken straight from the XML configuration. Both look up NAT settings in the same
 * KagaConfig by matching the computed interface id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components;
using TorteRen.Framework.Components.KSS;
using TorteRen.Framework.Implementation;
using Landalia.OpcUaModel;
using NormeTra.UaBase;
using NormeTra.UaServer;
using File = System.IO.File;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>
    /// Connection-point provider built on the in-memory structure base, which supplies NodeManager,
    /// DataSourceRepository, Clock and the parameter-set binding helpers used below.
    /// </summary>
    [UsedImplicitly]
    public class ControllerConnectsProvider : InMemoryStructureProvider
    {
        /// <summary>
        /// Resolves the SmartKSS folder that the bus configuration paths are relative to.
        /// </summary>
        [NotNull]
        private readonly IEnvironment environment;
        /// <summary>
        /// Opens the configuration files for reading.
        /// </summary>
        [NotNull]
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Not null-checked in the constructor; it is used only in AddKli, after a KLI IP address
        /// binding has been found.
        /// </summary>
        private readonly ITelbeliaUserAccessManager userAccessManager;

        /// <summary>
        /// Environment and file system throw ArgumentNullException when null; the user access
        /// manager and configuration are passed through unchecked.
        /// </summary>
        public ControllerConnectsProvider(
            [NotNull] IDataSourceRepository dataSourceRepository,
            [NotNull] IEnvironment environment,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IClock clock,
            ITelbeliaUserAccessManager userAccessManager,
            TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.userAccessManager = userAccessManager;
        }

        public override Task CreateAsync()
        {
            // One stopwatch is shared by both tasks, so each "finished" log reports milliseconds
            // since CreateAsync began, not the duration of that task alone.
            var sw = Clock.StartNewStopwatch();
            LandaliaLogger.ProgramFlow($"{DisplayName} started.", $"{nameof(ControllerConnectsProvider)}.{nameof(this.CreateAsync)}");

            // AddKli and AddKoni run concurrently on the thread pool and the returned task
            // completes when both have ended.
            return Task.WhenAll(
                Task.Run(() =>
                {
                    // Exceptions are caught and logged inside each task, so a failure in one bus
                    // does not fault the returned task or stop the other bus from being built.
                    try
                    {
                        this.AddKli();
                    }
                    catch (Exception ex)
                    {
                        LandaliaLogger.Error(ex, $"Fatal error in {DisplayName} (AddKli)!");
                    }
                    finally
                    {
                        LandaliaLogger.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms]. (AddKli)", $"{this.GetType().Name}.{nameof(this.CreateAsync)}");
                    }
                }),
                Task.Run(() =>
                {
                    try
                    {
                        this.AddKoni();
                    }
                    catch (Exception ex)
                    {
                        LandaliaLogger.Error(ex, $"Fatal error in {DisplayName} (AddKoni)!");
                    }
                    finally
                    {
                        LandaliaLogger.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms]. (AddKoni)", $"{this.GetType().Name}.{nameof(this.CreateAsync)}");
                    }
                }));
        }

        /// <summary>
        /// Returns the first non-null binding among four addresses, all with the same fixed
        /// selection: for name N and interface id virtual3 it tries /ApplGateAgent/N,
        /// /ApplGateAgent/virtual3, /N and finally /virtual3; null when none exists.
        /// </summary>
        internal static VariableBinding GetKssDiagnosisNetworkIpAddressBinding(IDataSourceRepository dsr, string browseName, string name, string interfaceId)
        {
            var profile = KssDiagnosisVariableSourceProfile.Instance;
            var selection = "5005#6";
            return
                dsr.GetBinding(profile.CreateAddress("/ApplGateAgent/" + name, selection), browseName) ??
                dsr.GetBinding(profile.CreateAddress("/ApplGateAgent/" + interfaceId, selection), browseName) ??
                dsr.GetBinding(profile.CreateAddress("/" + name, selection), browseName) ??
                dsr.GetBinding(profile.CreateAddress("/" + interfaceId, selection), browseName);
        }

        /// <summary>
        /// Adds one connection point per virtual device of an active KLI bus; no devices means no
        /// nodes.
        /// </summary>
        private void AddKli()
        {
            var profile = KssDiagnosisVariableSourceProfile.Instance;
            var dataSourceRepository = DataSourceRepository;
            var instances = GetBusInstances("Common/KLIConfig.xml");
            foreach (var virtualNetworkDevice in instances)
            {
                // A device without IfConfig still gets a node, named with the placeholder.
                var name = virtualNetworkDevice.IfConfig?.Name ?? "NameIsNull";
                // Unit 3 gives "virtual3"; with no IfConfig the id is just "virtual", which is
                // also the key for the NAT lookup below.
                var interfaceId = $"virtual{virtualNetworkDevice.IfConfig?.Unit}";
                // The grandparent is the bus configuration; its known KLI id is shown as "KLI",
                // any other id is shown as is.
                var socketName = virtualNetworkDevice.Parent.Parent.Id == "NETWORK_CONFIG_LANDALIA_LINE_INTERFACE" ? "KLI" : virtualNetworkDevice.Parent.Parent.Id;

                var networkConnectionPointNode = NodeManager.CreateObject(
                    Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects,
                    name,
                    Landalia.UaLandaliaRobotics.ObjectTypeIds.NetworkConnectionPointType,
                    NormeTra.UaBase.ReferenceTypeIds.HasComponent);

                // All variables below are bound on the parameter set of the newly created
                // connection point.
                var psNode = GetParameterSetNode(networkConnectionPointNode.NodeId);

                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(name, "Name"));
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(socketName, "SocketName"));
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(interfaceId, "InterfaceId"));
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(virtualNetworkDevice.IfConfig?.Type == IfConfig.IpConfigType.IpnetDhcp, "DHCPEnabled"));

                // KLI always publishes an empty host name, whereas KONI publishes the machine
                // name.
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(string.Empty, "HostName"));

                // IpAddress
                var ipBinding = BindIpAddress(psNode, dataSourceRepository, name, interfaceId, out string localPath);
                // Without an IP binding, MAC, mask, counters, link status, protocols, the
                // NetworkAddress reference and the permission update are all skipped.
                if (ipBinding != null)
                {
                    // MACAddress (e.g. 5007#7)
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5007#7"), "MacAddress"));
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5006#8"), "SubNetMask"));
                    // TXCounter
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5002#1"), "TXcounter"));
                    // TXpacketErrors (e.g. 5011#2)
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5011#2"), "TXpacketErrors"));
                    // RXCounter
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5001#3"), "RXcounter"));
                    // RXpacketErrors (e.g. 5012#4)
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5012#4"), "RXpacketErrors"));
                    // LinkStatus  (e.g. 5010#5)
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5010#5"), "LinkStatus"));
                    // Protocols (like XML,HTTP,HTTPS) (e.g. 5008#9)
                    TryBindParameterSetVariable(psNode, dataSourceRepository.GetBinding(profile.CreateAddress(localPath, "5008#9"), "Protocols"));

                    // Links the connection point's NetworkAddress child to the bound IP address
                    // variable with an Organizes reference.
                    var referenceId = NodeManager.FindNodeIdByBrowsePath(networkConnectionPointNode.NodeId, new[] { "NetworkAddress" }, 7u);
                    ((INodeManagementManager)NodeManager).AddReference(
                        NodeManager.Server.DefaultRequestContext,
                        referenceId,
                        NormeTra.UaBase.ReferenceTypeIds.Organizes,
                        false,
                        ipBinding.NodeId,
                        true);
                    // Applies access rights to the IP address variable node that was just bound.
                    userAccessManager.UpdatePermissions(ipBinding, false);
                }

                // NAT rules
                var natConfig = virtualNetworkDevice.Parent   // PhysicalNetworkDevice
                                  .Parent   // BusConfigType
                                  .Parent   // KagaConfig
                                  .NatList.FirstOrDefault(n => string.Equals(n.GlobalInterface, interfaceId, StringComparison.OrdinalIgnoreCase));
                // NAT data is only published when a NAT entry's GlobalInterface equals the
                // interface id, ignoring case; StandardGateway is bound here even when it is
                // empty.
                if (natConfig != null)
                {
                    // StandardGateway
                    TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(natConfig.StandardGatewayIp, "StandardGateway"));
                    // OpenPorts
                    TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(natConfig.NATRules.ToArray(), "OpenPorts"));
                }
            }
        }

        /// <summary>
        /// KONI supports exactly one virtual device; zero devices silently adds nothing and more
        /// than one logs a warning and adds nothing.
        /// </summary>
        private void AddKoni()
        {
            var instances = GetBusInstances("Common/KONIConfig.xml").ToArray();
            if (instances.Length == 0)
            {
                return; // Not active or not configured
            }

            if (instances.Length > 1)
            {
                LandaliaLogger.Warning("KONI has more than 1 networkDevices configured.");
                return;
            }

            var dataSourceRepository = DataSourceRepository;
            var virtualNetworkDevice = instances.First();
            var name = virtualNetworkDevice.IfConfig?.Name ?? "NameIsNull";
            var interfaceId = $"virtual{virtualNetworkDevice.IfConfig?.Unit}";

            var networkConnectionPointNode = NodeManager.CreateObject(
                Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects,
                name,
                Landalia.UaLandaliaRobotics.ObjectTypeIds.NetworkConnectionPointType,
                NormeTra.UaBase.ReferenceTypeIds.HasComponent);

            var psNode = GetParameterSetNode(networkConnectionPointNode.NodeId);

            // The known KONI bus id is shown as "KONI", any other id is shown as is.
            var socketName = virtualNetworkDevice.Parent.Parent.Id == "NETWORK_CONFIG_LANDALIA_OPTION_NETWORK_INTERFACE" ? "KONI" : virtualNetworkDevice.Parent.Parent.Id;

            // SubNetMask (hex to string)
            var subNetMaskText = virtualNetworkDevice.IfConfig?.NetMask;
            // The mask is stored as hex text; "FFFFFF00" parses to 4294967040, whose decimal text
            // is then parsed as an IPv4 address in single-number form. Missing or non-hex text
            // leaves SubNetMask unbound.
            if (subNetMaskText != null && uint.TryParse(subNetMaskText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var subNetMask))
            {
                var ip = IPAddress.Parse($"{subNetMask}");
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(ip.ToString(), "SubNetMask"));
            }

            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(Environment.MachineName, "HostName"));
            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(name, "Name"));
            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(interfaceId, "InterfaceId"));
            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(socketName, "SocketName"));

            // IpAddress
            var ipAddress = virtualNetworkDevice.IfConfig?.Ip ?? "";
            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(ipAddress, "IpAddress"));

            // NAT rules
            var natConfig = virtualNetworkDevice.Parent   // PhysicalNetworkDevice
                              .Parent   // BusConfigType
                              .Parent   // KagaConfig
                              .NatList.FirstOrDefault(n => string.Equals(n.GlobalInterface, interfaceId, StringComparison.OrdinalIgnoreCase));
            // Without a matching NAT entry neither gateway nor open ports are bound.
            if (natConfig == null)
            {
                return;
            }

            // An empty gateway is left unbound here, while open ports are bound from the NAT rules
            // either way.
            if (!string.IsNullOrEmpty(natConfig.StandardGatewayIp))
            {
                TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(natConfig.StandardGatewayIp, "StandardGateway"));
            }

            // OpenPorts
            TryBindParameterSetVariable(psNode, dataSourceRepository.CreateBinding(natConfig.NATRules.ToArray(), "OpenPorts"));
        }

        /// <summary>
        /// localPath is assigned before the null check so callers get null whenever no IP address
        /// binding was found.
        /// </summary>
        private VariableNode BindIpAddress(ObjectNode psNode, IDataSourceRepository dsr, string name, string interfaceId, out string localPath)
        {
            var binding = GetKssDiagnosisNetworkIpAddressBinding(dsr, "IpAddress", name, interfaceId);

            localPath = binding?.Address.LocalPath;

            if (binding == null)
            {
                return null;
            }

            // Returns whatever the parameter-set binding produces, which AddKli uses as the IP
            // variable node.
            return TryBindParameterSetVariable(psNode, binding);
        }

        /// <summary>
        /// Returns a list, never null, so callers can enumerate or call ToArray without a null
        /// check.
        /// </summary>
        [NotNull]
        private IEnumerable<VirtualNetworkDevice> GetBusInstances(string configPath)
        {
            var kagaConfig = ReadKagaConfig(configPath);
            // The bus counts as active only when IsActive is present and true; a missing config
            // file, a missing bus config or a false flag all yield no devices.
            var isActive = kagaConfig is { BusConfig.IsActive: true };
            // An active bus with no physical network device also yields an empty list.
            if (!isActive || kagaConfig.BusConfig.PhysicalNetworkDevice == null)
            {
                return new List<VirtualNetworkDevice>();
            }

            return kagaConfig.BusConfig.PhysicalNetworkDevice.VirtualNetworkDevices.ToList();
        }

        private KagaConfig ReadKagaConfig(string path)
        {
            // Paths such as "Common/KLIConfig.xml" are relative to the SmartKSS known folder.
            var filePath = Path.Combine(environment.GetFolderPath(KnownFolder.SmartKSS), path);

            // A missing file returns null, which GetBusInstances treats as an inactive bus.
            if (!File.Exists(filePath))
            {
                return null;
            }

            // The file content is loaded as XML and handed to KagaConfig.Parse; the reader is
            // disposed when parsing returns or throws.
            using (var reader = fileSystem.File.OpenText(filePath))
            {
                return string.IsNullOrEmpty(filePath) ? null : KagaConfig.Parse(XDocument.Load(reader));
            }
        }
    }
}
