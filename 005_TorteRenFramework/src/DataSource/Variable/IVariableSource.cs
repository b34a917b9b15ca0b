/*
 * Data source that holds variables. It exposes the group that handles their monitoring, adds
 * variables and deletes variables and folders by address asynchronously, and hands its generic
 * data types and data type changes to a structure provider manager.
 */
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource.Variable
{
    public interface IVariableSource:IDataSource
    {
        #region Public Properties

        IMonitoringGroup MonitoringGroup { get; }

        #endregion

        #region Public Methods
        void AddGenericDataTypes(IStructureProviderManager nodeManager);
        Task<IVariableInfo> AddVariable<T>(DataAddress dataAddress, T value);
        Task<IFolderInfo> DeleteFolder(DataAddress dataAddress);
        Task<IVariableInfo> DeleteVariable(DataAddress dataAddress);
        void ManageDataTypeChanges(IStructureProviderManager nodeManager, DataAddress rootAddress);
        #endregion
    }
}
