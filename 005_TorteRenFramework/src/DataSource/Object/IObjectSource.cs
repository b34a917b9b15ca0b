namespace TorteRen.Framework.DataSource.Object
{
    /// <summary>Data source that serves object nodes.</summary>
    public interface IObjectSource : IDataSource
    {
    }
}
