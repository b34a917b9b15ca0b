/*
 * Counter fed one long sample at a time through NextValue.
 */
namespace TorteRen.Framework.Diagnostic
{
    public interface IDeviationCounter : ICounter
    {

        #region Public Methods

        void NextValue(long value);

        #endregion
    }
}
