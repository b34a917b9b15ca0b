/*
 * Counter callbacks for variable reads, writes, show and set, and for their multi-variable forms.
 * Each has a success and an error variant that receives a Stopwatch.
 */
using System.Diagnostics;

namespace TorteRen.Framework.Components.Windows.KSS.Cross
{
    public interface IKrlCounters
    {
        void CountMultiSetVar(Stopwatch sw);

        void CountMultiSetVarError(Stopwatch sw);

        void CountMultiVar(Stopwatch sw);

        void CountMultiVarError(Stopwatch sw);

        void CountRead(Stopwatch sw);

        void CountReadError(Stopwatch sw);

        void CountSetVar(Stopwatch sw);

        void CountSetVarError(Stopwatch sw);

        void CountShowVar(Stopwatch sw);

        void CountShowVarError(Stopwatch sw);

        void CountWrite(Stopwatch sw);

        void CountWriteError(Stopwatch sw);
    }
}
