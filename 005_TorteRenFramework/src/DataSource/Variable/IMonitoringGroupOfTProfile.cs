namespace TorteRen.Framework.DataSource.Variable
{
    /// <summary>Monitoring group of the variable sources of one profile type.</summary>
    public interface IMonitoringGroup<out TProfile> : IMonitoringGroup where TProfile : VariableSourceProfile
    {
    }
}
