/*
 * Publishes EtherCAT bus elements as server object nodes under the KRC controller's components
 * folder. Startup fills in a default structure parameter when none is given and passes it to the
 * base provider, which then builds a node for each object through CreateObjectDataNode. With a
 * flat hierarchy, each element becomes one node named after its bus, station address and name.
 * Machinery components are also linked under either the robot motion device or the KRC controller.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Framework.Components.KSS.EtherCat;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;
using static TorteRen.Framework.Components.KSS.EtherCat.EcElement;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;

namespace TorteRen.Framework.Components.KSS
{
    [UsedImplicitly]
    public sealed class EtherCatInfoProvider : InMemoryObjectStructureProvider
    {
        public EtherCatInfoProvider([NotNull] IDataSourceRepository dataSourceRepository, [NotNull] IClock clock, [NotNull] TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration) { }

        protected override void StartupInternal(StructureParameter defaultParameter)
        {
            if (Configuration == null)
                throw new ArgumentNullException(nameof(Configuration));

            // The default is used only when the caller passes null: read-only nodes, a 500 ms
            // minimum sampling interval, and a flat list starting at the root path "/" of the
            // EtherCAT source.
            var defaultParameter_ = defaultParameter ?? new ObjectStructureParameter(Configuration)
            {
                MinimumSamplingInterval = TimeSpan.FromMilliseconds(500),
                Writable = false,
                ParentNodeId = ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_Components,
                StartPath = EtherCatInfoSourceProfile.Instance.CreateAddress("/").Uri,
                FlatHierarchy = true
            };

            base.StartupInternal(defaultParameter_);

        }

        protected override ObjectNode CreateObjectDataNode(NodeId parent, IObjectDataInfo objectDataInfo)
        {
            // The cast throws InvalidCastException if Parameter is not an
            // ObjectStructureParameter; without a flat hierarchy the base class builds the nodes.
            if (!((ObjectStructureParameter)Parameter).FlatHierarchy)
                return base.CreateObjectDataNode(parent, objectDataInfo);

            var component = objectDataInfo.Component;
            // Assumes every component here is an EcComponent; any other type throws on the cast.
            var comp = ((EtherCatInfoSource.EcComponent)component).EcElement;
            // For example, bus KCB, station address 1001 and name "X" give "EC_KCB[1001]_X".
            var name = $"EC_{comp.BusId}[{comp.StationAddress}]_{comp.Name}";

            var componentNode = NodeManager.CreateObject(parent, name, GetComponentType(component), ReferenceToComponentTypeId);
            BindVariables(componentNode, component);

            // The node is returned unlinked unless machinery is enabled and the component is
            // marked as a machinery component.
            if (!Parameter.AddMachinery || component.ComponentType != TorteRen.Framework.DataInfo.Object.ComponentInfo.ComponentUsage.MachineryComponent)
                return componentNode;

            // Only KCB devices from Landalia with product code 48 are linked under the motion
            // device browsed as "Robot". All other devices go under the KRC controller.
            var componentNodeId = (comp.BusId == EcBusId.KCB && comp.IsLandalia && comp.ProdCode == 48)
                ? NodeManager.FindNodeIdByBrowsePath(ObjectIds.DeviceSet_MotionDeviceSystem_MotionDevices.ToNodeId(NodeManager.Server.NamespaceUris), new[] { "Robot" })
                : ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC;

            // The "Robot" browse-path lookup can return null, and in that case the node is left
            // unlinked.
            if (componentNodeId == null)
                return componentNode;

            var componentsNode = GetComponentsNode(componentNodeId);

            // Links the new node into the chosen components folder.
            AddMachinery(componentsNode, component, componentNode.NodeId);

            return componentNode;
        }
    }
}
