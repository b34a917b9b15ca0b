namespace TorteRen.Framework.DataSource.Event
{
    /// <summary>Data source that serves event notifiers.</summary>
    public interface IEventSource : IDataSource
    {
    }
}
