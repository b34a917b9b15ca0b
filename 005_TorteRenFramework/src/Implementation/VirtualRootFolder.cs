/*
 * Adapts an ObjectNode into folder information for the data layer. NodeId, type definition,
 * description and display name are read from the node on each access, while address, source
 * profile and absolute name are fixed at construction. BrowseName and OriginalName both return
 * AbsoluteName.Name. The display name falls back to that name when the node has none, and the
 * description falls back to an empty string.
 */
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using NormeTra.UaBase;

namespace TorteRen.Framework.Implementation
{
    public class VirtualRootFolder : IFolderInfo
    {
        /// <summary>
        /// No argument is null-checked, so a null objectNode or absoluteName surfaces only when a
        /// property that reads it is accessed.
        /// </summary>
        public VirtualRootFolder(ObjectNode objectNode, AbsoluteName absoluteName, DataAddress dataAddress, SourceProfile profile)
        {
            ObjectNode = objectNode;
            Address = dataAddress;
            Profile = profile;
            AbsoluteName = absoluteName;
        }

        #region IDataInfo
        /// <summary>
        /// 变量地址
        /// </summary>
        public DataAddress Address { get; }

        /// <summary>
        /// 变量的描述
        /// </summary>
        public string Description => ObjectNode.Description?.Text ?? "";

        /// <summary>
        ///  获取变量的Browse名称
        /// </summary>
        public string BrowseName => AbsoluteName.Name;

        /// <summary>
        /// 获取变量物理名称
        /// </summary>
        public AbsoluteName AbsoluteName { get; }

        /// <summary>
        /// 原始数据名称
        /// </summary>
        public string OriginalName => AbsoluteName.Name;

        /// <summary>
        /// 变量的显示名称
        /// </summary>
        public LocalizedText DisplayName => ObjectNode.DisplayName ?? OriginalName;

        /// <summary>
        /// 获取所属数据源对象
        /// </summary>
        public SourceProfile Profile { get; }

        /// <summary>
        /// 数据在OPC-UA中的NodeId标识   
        /// </summary>
        public NodeId NodeId => ObjectNode.NodeId;

        /// <summary>
        /// 对象节点
        /// </summary>
        public ObjectNode ObjectNode { get; }

        public NodeId TypeDefinitionId => ObjectNode.TypeDefinitionId;
        #endregion
    }

}
