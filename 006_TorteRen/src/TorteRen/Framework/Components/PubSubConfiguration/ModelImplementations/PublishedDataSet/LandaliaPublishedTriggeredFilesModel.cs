/*
 * Supplies a published triggered-files model that resolves its state machine and trigger method
 * node ids from the generic data set on the first GetValue call. The state machine is found by a
 * '/'-separated browse path from MotionDeviceSystem, and the trigger method is then looked up by
 * name beneath that state machine. Any missing setting or failed lookup is logged and stops the
 * resolution.
 */
namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet
{
    using Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
    using Framework.Implementation;

    using TorteRen.Core.Trace;
    using Landalia.UaLandaliaManagement;

    using System;
    using System.Linq;
    using NormeTra.UaBase;

    public class LandaliaPublishedTriggeredFilesModel : PublishedTriggeredFilesModel
    {
        private bool isInitialized;

        public LandaliaPublishedTriggeredFilesModel(string name, Landalia.UaLandaliaManagement.PublishedTriggeredFilesDataType filesDataType, PubSubDataSet genericDataSet, string configFileName, IFrameworkNodeManager nodeManager) : base(name, filesDataType, configFileName)
        {
            this.isInitialized = false;
            NodeManager = nodeManager;
            GenericDataSet = genericDataSet;
        }

        private PubSubDataSet GenericDataSet { get; }

        private IFrameworkNodeManager NodeManager { get; }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // Only the first read attempts resolution, because Init sets isInitialized before it
            // does anything else.
            if (!this.isInitialized)
            {
                this.Init();
            }

            return base.GetValue(context, mapping);
        }

        private void Init()
        {
            // Marked first, so each early return below is final and is not retried on later reads.
            this.isInitialized = true;
            var dataSet = GenericDataSet as PubSubTriggeredFilesDataSet;
            if (dataSet == null)
                return;
            // Both settings are checked up front, so neither node id is written when either one is
            // missing.
            if (dataSet.StateMachinePath == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The StateMachinePath is not defined!");
                return;
            }
            if (dataSet.TriggerMethodName == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("The TriggerMethodName is not defined!");
                return;
            }

            // the state machine
            {
                var bp = new QualifiedNameCollection(dataSet.StateMachinePath.Trim().Split('/')
                    .Select(s => QualifiedName.Parse(s, dataSet.Namespaces, NodeManager.Server.NamespaceUris)));
                // The state machine must resolve first, because the trigger lookup below starts
                // from StateMachineId.
                StateMachineId = NodeManager.Server.TranslateBrowsePathToNodeId(
                    Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem.ToNodeId(NodeManager.Server.NamespaceUris),
                    bp, NodeExtensions.IsSamePredicate());
                if (StateMachineId == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Could not find StateMachineNodeId node (path=" + dataSet.StateMachinePath + ")");
                    return;
                }
            }

            // the trigger
            {
                // The trigger is a single qualified name, e.g. "Start", looked up directly beneath
                // the resolved state machine.
                var bp = new QualifiedNameCollection(new[] { QualifiedName.Parse(dataSet.TriggerMethodName.Trim(), dataSet.Namespaces, NodeManager.Server.NamespaceUris) });
                TriggerMethodId = NodeManager.Server.TranslateBrowsePathToNodeId(
                    StateMachineId,
                    bp, NodeExtensions.IsSamePredicate());

                if (TriggerMethodId == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Could not find TriggerMethodId node (name=" + dataSet.TriggerMethodName + ")");
                }
            }
        }
    }
}
