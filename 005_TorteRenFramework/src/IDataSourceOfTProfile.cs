/*
 * Data source that also exposes its profile as the specific profile type.
 */
namespace TorteRen.Framework
{
    public interface IDataSource<out TProfile> : IDataSource where TProfile : SourceProfile
    {
        TProfile SourceProfile { get; }
    }
}
