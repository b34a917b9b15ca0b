using System.Diagnostics;
using TorteRen.Framework.Components.Windows.KSS.Cross;

namespace TorteRen.Framework.Components.Windows.KSS.NullObjects
{
    /// <inheritdoc />
    public sealed class NullKrlCounter : IKrlCounters
    {
        /// <inheritdoc />
        public void CountMultiSetVar(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountMultiSetVarError(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountMultiVar(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountMultiVarError(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountRead(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountReadError(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountSetVar(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountSetVarError(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountShowVar(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountShowVarError(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountWrite(Stopwatch sw)
        {
        }

        /// <inheritdoc />
        public void CountWriteError(Stopwatch sw)
        {
        }
    }
}
