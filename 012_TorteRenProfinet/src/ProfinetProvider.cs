/*
 * Builds and removes a PROFINET section of an OPC UA address space from the station entries that a
 * ProfinetVariableSource reports once it has been initialized. CreateAsync runs the build on a
 * worker task at startup. BeforeReconfig deinitializes the source and deletes the two root
 * objects, and AfterReconfig reinitializes the source and builds again. CreateAndSetup adds a
 * station object for each usable entry under a device-set folder, links it from a network-set
 * domain, and fills in its interface, port and identification children, binding their variables to
 * the variable source, an XML file source, a callback or inline values. The two root node fields
 * are the state that lets a later reconfiguration delete what the last build created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.SourceProfiles;
using TorteRen.Profinet.Configuration;
using TorteRen.Profinet.DataSource;
using NormeTra.UaBase;
using NormeTra.UaServer;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace TorteRen.Profinet
{
    #region Using

    #endregion

    /// <summary>
    ///     The Profinet provider which builds up the profinet structure within the address space.
    /// </summary>
    [UsedImplicitly]
    public sealed class ProfinetProvider : InMemoryStructureProvider
    {
        /// <summary>
        ///     The environment.
        /// </summary>
        private readonly IEnvironment environment;

        /// <summary>
        ///     The Profinet variable data source.
        /// </summary>
        [NotNull]
        private readonly ProfinetVariableSource variableSource;

        /// <summary>
        ///     Object node reference to the PROFINET® root network node.
        /// </summary>
        private ObjectNode profinetDomain;

        /// <summary>
        ///     Object node reference to the PROFINET® device provider.
        /// </summary>
        private ObjectNode profinetObjectNode;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProfinetProvider"/> class.
        /// </summary>
        /// <param name="dataSourceRepository">
        ///     The data source repository.
        /// </param>
        /// <param name="environment">
        ///     The environment.
        /// </param>
        /// <param name="clock">
        ///     The clock.
        /// </param>
        /// <param name="configuration">
        ///     The configuration.
        /// </param>
        public ProfinetProvider
        (
            [NotNull] IDataSourceRepository dataSourceRepository,
            IEnvironment environment,
            IClock clock,
            TelbeliaComponentConfig configuration
        ) : base(dataSourceRepository, clock, configuration)
        {
            this.environment = environment;
            // The repository result is cast with as. If the profile's source is missing or is not
            // a ProfinetVariableSource, construction fails with an InvalidOperationException, so
            // every other member can use variableSource without checking it.
            this.variableSource = this.DataSourceRepository.GetDataSource(ProfinetVariableSourceProfile.Instance) as ProfinetVariableSource ??
                                  throw new InvalidOperationException($"The data source {ProfinetVariableSourceProfile.Instance} is unknown!");
        }

        #region Override Methods

        /// <inheritdoc /> 
        public override void AfterReconfig()
        {
            // The source is initialized before PnMainInfos is read, because only then does it
            // report station entries. A null list means there is no PROFINET configuration, so
            // nothing is built, but base.AfterReconfig still runs.
            this.variableSource.Init();
            if (this.variableSource.PnMainInfos != null)
            {
                this.CreateAndSetup();
            }

            base.AfterReconfig();
        }

        /// <inheritdoc /> 
        public override void BeforeReconfig()
        {
            // The source is deinitialized before the nodes are deleted. ClearStructure skips null
            // fields, so calling this before any build deletes nothing.
            this.variableSource.DeInit();

            // The true argument passed on to DeleteNode also asks the server to remove references
            // that point at each root. Failures are only logged, so the second root is still
            // attempted after the first one fails.
            this.ClearStructure(this.profinetObjectNode);
            this.ClearStructure(this.profinetDomain);

            base.BeforeReconfig();
        }

        /// <inheritdoc /> 
        public override Task CreateAsync()
        {
            // The stopwatch starts before Task.Run, so the finish message also counts the time
            // spent waiting for a pool thread.
            IStopwatch sw = this.Clock.StartNewStopwatch();
            TraceModule.ProgramFlow($"{this.DisplayName} started.");

            return Task.Run(() =>
            {
                // Every exception is caught and logged inside the task. The returned task
                // therefore completes normally even when the build fails, and callers cannot see
                // the failure through it.
                try
                {
                    this.variableSource.Init();
                    if (this.variableSource.PnMainInfos == null)
                    {
                        // A null station list ends the task early. The finally block still writes
                        // the finish message.
                        return;
                    }

                    this.CreateAndSetup();
                }
                catch (Exception e)
                {
                    TraceModule.Error(e, "Error on creating PROFINET structure!");
                }
                finally
                {
                    TraceModule.ProgramFlow($"{this.DisplayName} finished {sw.ElapsedMilliseconds}[ms].", GetType().Name + ".CreateAsync");
                }
            });
        }

        /// <inheritdoc /> 
        public override void Shutdown()
        {
            // Shutdown releases the source but leaves the built nodes in place. Only
            // BeforeReconfig deletes them.
            this.variableSource.DeInit();
            base.Shutdown();
        }

        #endregion

        #region Helpers

        /// <summary>
        ///     The clear structure.
        /// </summary>
        /// <param name="node">
        ///     The node.
        /// </param>
        private void ClearStructure(ObjectNode node)
        {
            // A null node means CreateAndSetup never ran or never reached this root.
            if (node == null)
            {
                return;
            }

            try
            {
#pragma warning disable CS0618
                if (((INodeManagementManager)this.NodeManager)
                    .DeleteNode(((IStructureProviderManager)this.NodeManager).Server.DefaultRequestContext, node.NodeId, true)
                    .IsBad())
                {
                    TraceModule.ProgramFlow($"Can't delete node {node.BrowseName} - '{node.NodeId}'");
                }
#pragma warning restore CS0618
            }
            catch (Exception e)
            {
                TraceModule.Warning(e, $"Can't delete node {node.BrowseName} - '{node.NodeId}'");
            }
        }

        /// <summary>
        ///     The create and setup.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier", Justification = "Avoid ambiguity to InstanceType")]
        private void CreateAndSetup()
        {
            // Both roots are named "PROFINET®". One is a plain folder under the DI DeviceSet and
            // the other is a PnDomainAddInType object under NetworkSet. Their nodes are kept in
            // fields for teardown.
            this.profinetObjectNode = this.NodeManager.CreateObject
            (
                OpcFoundation.UaDi.ObjectIds.DeviceSet,
                "PROFINET®",
                ObjectTypeIds.FolderType,
                ReferenceTypeIds.HasComponent
            );

            this.profinetDomain = this.NodeManager.CreateObject
            (
                OpcFoundation.UaDi.ObjectIds.NetworkSet,
                "PROFINET®",
                UaPn.ObjectTypeIds.PnDomainAddInType,
                ReferenceTypeIds.HasComponent
            );
            // The "Nodes" child is looked up under the newly created domain. When it is missing,
            // each station only logs a warning and gets no Organizes link.
            var networksNode = this.NodeManager.FindNodeByBrowsePath<ObjectNode>(this.profinetDomain.NodeId, new[] { "Nodes" });

            ObjectNode devicesFolderNode = null;

            // A Devices folder is created only when at least one entry is a controller. It is
            // reused if it already exists under the root.
            if (this.variableSource.PnMainInfos.Exists(x => x.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Controller))
            {
                devicesFolderNode = this.NodeManager.FindNodeByBrowsePath<ObjectNode>(this.profinetObjectNode.NodeId, new[] { "Devices" }) ??
                                    this.NodeManager.CreateObject(this.profinetObjectNode.NodeId, "Devices", ObjectTypeIds.FolderType, ReferenceTypeIds.HasComponent);
            }

            foreach (var pnMainInfo in this.variableSource.PnMainInfos)
            {
                ObjectNode devicesNode;

                if (pnMainInfo.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Controller)
                {
                    // A controller station sits directly under the PROFINET root. It is found by
                    // its station name or created as a PnControllerAddInType, so a repeated name
                    // reuses the existing node.
                    devicesNode = this.NodeManager.FindNodeByBrowsePath<ObjectNode>(this.profinetObjectNode.NodeId, new[] { pnMainInfo.NameOfStation }) ??
                                  this.NodeManager.CreateObject(this.profinetObjectNode.NodeId, pnMainInfo.NameOfStation, UaPn.ObjectTypeIds.PnControllerAddInType, ReferenceTypeIds.HasComponent);
                }
                else
                {
                    // Device entries go under the root. Any other instance type goes under the
                    // Devices folder. If no controller entry exists, that folder is null, and the
                    // entry is logged and skipped with no child nodes.
                    NodeId parentNodeId = pnMainInfo.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Device
                        ? this.profinetObjectNode.NodeId
                        : devicesFolderNode?.NodeId;

                    if (parentNodeId != null)
                    {
                        devicesNode = this.NodeManager.CreateObject(parentNodeId, pnMainInfo.NameOfStation, UaPn.ObjectTypeIds.PnDeviceAddInType, ReferenceTypeIds.HasComponent);
                    }
                    else
                    {
                        TraceModule.Warning($"The parentNodeId for the device is {pnMainInfo.NameOfStation} is unknown!");
                        continue;
                    }
                }

                // The station is organized under the domain's Nodes object, so it can be browsed
                // from both NetworkSet and DeviceSet.
                if (networksNode != null)
                {
                    ((INodeManagementManager)this.NodeManager).AddReference(((IStructureProviderManager)this.NodeManager).Server.DefaultRequestContext, networksNode.NodeId, ReferenceTypeIds.Organizes, false, devicesNode.NodeId, false);
                }
                else
                {
                    TraceModule.Warning("The Nodes node is unknown!");
                }

                // Each station gets an Interfaces container holding a single interface named "1".
                // The HasPnInterface reference type is turned into a NodeId through the server's
                // namespace table, because the expanded id depends on the namespace index.
                ObjectNode deviceInterfacesNode = this.NodeManager.CreateObject(devicesNode.NodeId, "Interfaces", UaPn.ObjectTypeIds.PnInterfaceContainerType, ReferenceTypeIds.HasComponent);
                ObjectNode dataInterface = this.NodeManager.CreateObject(deviceInterfacesNode.NodeId,
                    "1",
                    Landalia.UaLandaliaRobotics.ObjectTypeIds.NetworkConnectionPointType,
                    UaPn.ReferenceTypeIds.HasPnInterface.ToNodeId(((IStructureProviderManager)this.NodeManager).Server.NamespaceUris));

                // NetworkAddress and ParameterSet/IpAddress are expected to exist as instance
                // children of the interface type. When both are found, an Organizes link exposes
                // the IP variable under NetworkAddress as well.
                this.NodeManager.CreateObject(dataInterface.NodeId, "Ports", UaPn.ObjectTypeIds.PnPortContainerType, ReferenceTypeIds.HasComponent);
                ObjectNode networkAddress = this.NodeManager.FindNodeByBrowsePath<ObjectNode>(dataInterface.NodeId, new[] { "NetworkAddress" });
                VariableNode ipAddressVariable = this.NodeManager.FindNodeByBrowsePath<VariableNode>(dataInterface.NodeId, new[] { "ParameterSet", "IpAddress" });

                if (networkAddress != null && ipAddressVariable != null)
                {
                    ((INodeManagementManager)this.NodeManager).AddReference(((IStructureProviderManager)this.NodeManager).Server.DefaultRequestContext, networkAddress.NodeId, ReferenceTypeIds.Organizes, false, ipAddressVariable.NodeId, true);
                }

                this.CreateInterfaceData(pnMainInfo, dataInterface);
                // The HasInterface reference to IPnInterfaceType is added directly to the node's
                // reference table instead of through the node manager.
                dataInterface.ReferenceTable.Add(ReferenceTypeIds.HasInterface, false, UaPn.ObjectTypeIds.IPnInterfaceType.ToNodeId(((IStructureProviderManager)this.NodeManager).Server.NamespaceUris));
                // The I&M object is filled by CreateIMData with a bound variable for each
                // identification property.
                ObjectNode deviceIoFolder = this.NodeManager.CreateObject(devicesNode.NodeId, "I&M", UaPn.ObjectTypeIds.PnIdentificationType, ReferenceTypeIds.HasComponent);
                this.CreateIMData(pnMainInfo, deviceIoFolder);

                //Subscribe to State-Change of Device
                if ((pnMainInfo.DeviceRole & LANDALIA.Fieldbus.Core.Base.DeviceRole.Device) != 0)
                {
                    // Only entries whose DeviceRole includes the Device flag get a State binding.
                    // The address is the profile URI followed by "/", the station name and
                    // "#State", and it is requested with the type PnEnumDeviceState.
                    string uri = $"{ProfinetVariableSourceProfile.Instance.Uri}/{pnMainInfo.NameOfStation}#State";
                    VariableNode state = this.NodeManager.FindNodeByBrowsePath<VariableNode>(devicesNode.NodeId, new[] { "State" });
                    if (state != null)
                    {
                        // The cast to IVariableInfo throws if the source returns another kind of
                        // info. Inside CreateAsync that exception is logged, while from
                        // AfterReconfig it propagates.
                        var deviceStateVi = (IVariableInfo)this.variableSource.Get(new DataAddress(new Uri(uri)), typeof(UaPn.PnEnumDeviceState));
                        this.NodeManager.SetupVariable(state.NodeId, deviceStateVi.CreateBinding());
                    }
                    else
                    {
                        TraceModule.Warning($"The VariableNode State does not exist as child from {devicesNode.NodeId}!");
                    }
                }
            }
        }

        /// <summary>
        ///     The create i and m data.
        /// </summary>
        /// <param name="pnMainInfo">
        ///     The pn main info.
        /// </param>
        /// <param name="pnIdentificationType">
        ///     The pn identification type.
        /// </param>
        private void CreateIMData(PnMainInfo pnMainInfo, ObjectNode pnIdentificationType)
        {
            // The new PnIdentification instance is used only through reflection. Its public
            // property names choose the variables to create, and its property types choose the
            // requested data types.
            var pnIdentification = new PnIdentification();
            var propertyNames = pnIdentification.GetType().GetProperties().Select(x => x.Name);
            foreach (var propertyName in propertyNames)
            {
                // For Controller and Device entries, SerialNumber and SoftwareRevision come from
                // other sources, and continue skips the generic binding below. Other instance
                // types take every property from the variable source.
                if (pnMainInfo.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Controller || pnMainInfo.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Device)
                {
                    switch (propertyName)
                    {
                        case "SerialNumber":
                            // The serial number is read by an XPath expression from an XML file in
                            // the DC_LOG folder through the XML variable source. If no binding is
                            // returned, an error is logged and the property gets no variable.
                            IFileInfo ecatXml = this.environment.GetFileInfo(KnownFolder.DC_LOG, "EcOpc_CTRLBUS.xml");
                            VariableBinding serialNumberBind = this.DataSourceRepository.GetBinding(XmlVariableSourceProfile.Instance
                                .CreateAddress(ecatXml.FullName, "SerialNumber", "xp=string(EcatInstanceInfo/CabinetInfo[1]/@SerialNumber)"));
                            if (serialNumberBind != null)
                            {
                                this.BindVariable(pnIdentificationType, serialNumberBind, true);
                            }
                            else
                            {
                                TraceModule.Error("The binding to the serial number can not be created!");
                            }

                            continue;
                        case "SoftwareRevision":
                            // SoftwareRevision is bound to GetProfinetVersion as a callback rather
                            // than a fixed value, with an empty string as the default.
                            this.BindVariable(pnIdentificationType, this.DataSourceRepository.CreateBinding<string>(this.GetProfinetVersion, propertyName, string.Empty), true);
                            continue;
                    }
                }

                // The address path is "/", the station name and "/+I&M/", with the property name
                // as the item. For a station named "PLC1" the path is "/PLC1/+I&M/".
                DataAddress dataAddress = ProfinetVariableSourceProfile.Instance.CreateAddress("/" + pnMainInfo.NameOfStation + "/+I&M/", propertyName);
                IDataInfo dataInfo = this.variableSource.Get(dataAddress, pnIdentification.GetType().GetProperty(propertyName)?.PropertyType);
                // The cast assumes the source returns variable info. The binding is renamed to the
                // property name so the browse name matches the identification field.
                this.BindVariable(pnIdentificationType, ((IVariableInfo)dataInfo).CreateBinding().SetBrowseName(propertyName), true);
            }
        }

        /// <summary>
        ///     The create interface data.
        /// </summary>
        /// <param name="pnMainInfo">
        /// The pn main info.
        /// </param>
        /// <param name="pnInterfaceNode">
        /// The pn interface node.
        /// </param>
        [SuppressMessage("ReSharper", "RedundantNameQualifier", Justification = "Avoid ambiguity to InstanceType .")]
        private void CreateInterfaceData(PnMainInfo pnMainInfo, ObjectNode pnInterfaceNode)
        {
            // NameOfStation and DeviceId are bound from the entry as it is at build time.
            this.BindVariable(pnInterfaceNode, "NameOfStation", pnMainInfo.NameOfStation, true);
            // Only Controller maps to the IO_CONTROLLER flag, and every other instance type maps
            // to IO_DEVICE. The inline binding returns this value, captured once.
            var deviceRoleValue = new UaPn.PnOptionSetDeviceRole
            {
                Flags = pnMainInfo.InstanceType == TorteRen.Profinet.Configuration.InstanceType.Controller ? UaPn.PnOptionSetDeviceRoleFlags.IO_CONTROLLER : UaPn.PnOptionSetDeviceRoleFlags.IO_DEVICE
            };
            this.BindVariable(pnInterfaceNode,
                new InlineBinding<UaPn.PnOptionSetDeviceRole>(() => deviceRoleValue, "DeviceRole", new UaPn.PnOptionSetDeviceRole(), this.Clock), true);
            this.BindVariable(pnInterfaceNode, "DeviceId", pnMainInfo.DeviceId, true);

            // The IP address is written into the interface's ParameterSet, which is the variable
            // that CreateAndSetup links under NetworkAddress. A null Ip logs a warning and leaves
            // the variable unset.
            ObjectNode parameterSetNode = this.GetParameterSetNode(pnInterfaceNode.NodeId);

            if (pnMainInfo.Ip != null)
            {
                this.BindParameterSetVariable(parameterSetNode, "IpAddress", pnMainInfo.Ip.ToString());
            }
            else
            {
                TraceModule.Warning($"No IpAddress for {pnMainInfo.NameOfStation} !");
            }
        }

        private string GetProfinetVersion()
        {
            // The server's internal client browses forward HasComponent references from the KRC
            // Software node. NodeClassMask 1 limits the results to Object nodes under the OPC UA
            // node class numbering.
            var profinetVersionDevice = ((IStructureProviderManager)this.NodeManager).Server.InternalClient.Browse(
                ((IStructureProviderManager)this.NodeManager).Server.DefaultRequestContext, 
                null, 
                new BrowseDescription
                {
                    BrowseDirection = BrowseDirection.Forward,
                    IncludeSubtypes = true,
                    NodeClassMask = 1,
                    NodeId = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_Software.ToNodeId(((IStructureProviderManager)this.NodeManager).Server.NamespaceUris),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    ResultMask = (uint)((int)BrowseResultMask.NodeClass | (int)BrowseResultMask.BrowseName | (int)BrowseResultMask.DisplayName | (int)BrowseResultMask.TypeDefinition | (int)BrowseResultMask.ReferenceTypeId | (int)BrowseResultMask.IsForward)
                });
            // The match upper-cases the browse name, so any casing of "profinet" is accepted. When
            // several children match, the first one returned by the browse wins.
            var profinetRef = profinetVersionDevice.FirstOrDefault(d => d.BrowseName.Name.ToUpperInvariant().Contains("PROFINET"));
            if (profinetRef != null)
            {
                // A single Value read is sent for the matched node's SoftwareRevision child, and
                // First takes its only result. The cast to string throws if the value has another
                // type.
                return (string)((IStructureProviderManager)this.NodeManager).Server.InternalClient.Read(
                    ((IStructureProviderManager)this.NodeManager).Server.DefaultRequestContext,
                    TimestampsToReturn.Neither,
                    new List<ReadValueId>
                    {
                        new ReadValueId
                        {
                            NodeId = this.NodeManager.FindNodeIdByBrowsePath(profinetRef.NodeId, new[] { "SoftwareRevision" }),
                            AttributeId = Attributes.Value
                        }
                    }).First().WrappedValue.Value;
            }

            // This text is returned when no browsed child carries PROFINET in its name.
            return "Version not found.";
        }
        #endregion
    }
}
