using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// this.Log(): writes to this module's trace with the caller's type name as the caller.
    /// </summary>
    internal static class LogExtensions
    {
        public static ObjectLog Log(this object source) => new ObjectLog(TraceHelper.GetFormattedName(source.GetType()));

        internal readonly struct ObjectLog
        {
            private readonly string caller;

            public ObjectLog(string caller) => this.caller = caller;

            public void ProgramFlow(string message) => TraceModule.ProgramFlow(message, caller);
        }
    }
}
