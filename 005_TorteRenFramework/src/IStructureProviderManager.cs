/*
 * Extends the server's node manager with a default namespace, an in-memory node count and a user
 * access manager. It creates structure providers asynchronously, manages generic data types and
 * type dictionaries, attaches browse managers to object nodes, and handles data monitoring calls.
 */
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework
{
    public interface IStructureProviderManager : INodeManager
    {
        ushort DefaultNamespaceIndex { get; }
        string DefaultNamespaceUri { get; }
        int InMemoryNodeCount { get; }
        ServerManager Server { get; }
        ITelbeliaUserAccessManager UserAccessManager { get; }

        void AfterReconfig();
        void BeforeReconfig();
        void CreateGenericDataType(RequestContext context, GenericDataType dataType, ushort namespaceIndex);
        Task CreateStructureProvidersAsync();
        SchemaBuilder CreateTypeDictionary(RequestContext serverDefaultRequestContext, CreateTypeDictionarySettings settings);
        NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter);
        DataMonitoringResult ModifyDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings);
        /// <summary>
        /// This overload takes a NodeId and returns an ObjectNode, while the overload below takes
        /// the ObjectNode itself and returns nothing.
        /// </summary>
        ObjectNode RegisterBrowseManager(NodeId objectNodeId, TorteRen.Framework.Implementation.IBrowseManager nodeManager);
        void RegisterBrowseManager(ObjectNode objectNode, TorteRen.Framework.Implementation.IBrowseManager nodeManager);
        /// <summary>
        /// Types are registered and removed by name together with a scheme string.
        /// </summary>
        void RegisterType(GenericDataType genericDataType, string scheme);
        void RemoveDataType(string dataTypeName, string scheme);
        StatusCode SetDataMonitoringMode(RequestContext context, MonitoredItemHandle itemHandle, MonitoringMode monitoringMode, MonitoringParameters parameters);
        /// <summary>
        /// Start and modify return a DataMonitoringResult, while set-mode and stop return only a
        /// StatusCode.
        /// </summary>
        DataMonitoringResult StartDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback);
        StatusCode StopDataMonitoring(RequestContext context, MonitoredItemHandle monitoredItemHandle);
    }
}
