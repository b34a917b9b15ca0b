/*
 * Repository for one variable source profile type, with AddReference and ReleaseReference for
 * shared use.
 */
namespace TorteRen.Framework.DataSource.Variable
{
    public interface IDataRepository<TProfile> where TProfile: VariableSourceProfile
    {
        #region Public Methods

        void AddReference();

        void ReleaseReference();

        #endregion
    }
}
