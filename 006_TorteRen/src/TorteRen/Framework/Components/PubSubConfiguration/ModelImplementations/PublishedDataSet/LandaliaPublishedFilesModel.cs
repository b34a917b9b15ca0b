/*
 * Supplies a published-files model whose DirectoryId is resolved lazily from the generic data
 * set's directory path on the first GetValue call. The path is split on '/', each segment is
 * parsed to a qualified name, and the result is translated from the controller's FileSystem node.
 */
namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet
{
    using Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
    using Framework.Implementation;
    using TorteRen.Core.Trace;
    using System;
    using System.Linq;
    using Landalia.UaLandaliaManagement;
    using NormeTra.UaBase;

    internal class LandaliaPublishedFilesModel : PublishedFilesModel
    {
        private bool isInitialized;

        public LandaliaPublishedFilesModel(string name, PublishedFilesDataType filesDataType, string configFileName, IFrameworkNodeManager nodeManager, PubSubDataSet pubSubDataSet) : base(name, filesDataType, configFileName)
        {
            NodeManager = nodeManager;
            GenericDataSet = pubSubDataSet;
            isInitialized = false;
        }

        public PubSubDataSet GenericDataSet { get; }

        private IFrameworkNodeManager NodeManager { get; }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            if (!isInitialized)
            {
                Init();
                // Set regardless of how Init ended, so a failed lookup is never retried and
                // DirectoryId stays at its base value.
                isInitialized = true;
            }
            return base.GetValue(context, mapping);
        }

        private void Init()
        {
            var dataSet = GenericDataSet as PubSubFilesDataSet;
            // A data set of another type, or one with no Directory, leaves DirectoryId unchanged.
            if (dataSet == null || dataSet.Directory == null)
                return;
            var bp = new QualifiedNameCollection(dataSet.Directory.Trim().Split('/').Select(s => QualifiedName.Parse(s, dataSet.Namespaces, NodeManager.Server.NamespaceUris)));

            var dirId = NodeManager.Server.TranslateBrowsePathToNodeId(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem.ToNodeId(NodeManager.Server.NamespaceUris), bp, NodeExtensions.IsSamePredicate());
            // An unresolved path is logged together with the path text, and DirectoryId is left
            // untouched.
            if (dirId == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Could not find DirectoryId node (path=" + dataSet.Directory + ")");
                return;
            }
            this.DirectoryId = dirId;
        }
    }
}
