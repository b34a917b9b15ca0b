/*
 * Records read and write failures for a definition: each setter stores the latest StatusException
 * and whether further reads or writes should stop. A Lock object and a three-value BlackState are
 * exposed so callers can coordinate around them.
 */
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public class ErrorState
    {
        public object Lock { get; } = new object();
        public BlackState CurrentBlackState { get; set; } = BlackState.None;
        public bool DoNotReadAnymore { get; private set;}
        public bool DoNotWriteAnymore { get; private set; }
        public StatusException LastReadException { get; private set; }
        public StatusException LastWriteException { get; private set; }

        public void SetLastReadException(StatusException statusException, bool disableFuture)
        {
            LastReadException = statusException;
            // Passing false clears an earlier stop flag, so the flag always reflects only the most
            // recent call.
            DoNotReadAnymore = disableFuture;
        }

        public void SetLastWriteException(StatusException statusException, bool disableFuture)
        {
            LastWriteException = statusException;
            DoNotWriteAnymore = disableFuture;
        }

        public enum BlackState
        {
            None,
            Valid,
            Blocked
        }
    }
}
