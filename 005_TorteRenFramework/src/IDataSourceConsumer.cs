/*
 * Implemented by components that attach themselves to a data source repository.
 */
namespace TorteRen.Framework
{
    public interface IDataSourceConsumer
    {
        void Register(IDataSourceRepository dataSourceRepository);
    }
}
