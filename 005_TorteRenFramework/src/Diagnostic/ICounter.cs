/*
 * Diagnostic counter with a name and a source name, begun by Start.
 */
namespace TorteRen.Framework.Diagnostic
{
    public interface ICounter
    {
        #region Public Properties

        string Name { get; }
        string SourceName { get; }

        #endregion

        #region Public Methods
        void Start();
        #endregion
    }
}
