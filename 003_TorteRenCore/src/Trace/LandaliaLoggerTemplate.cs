using NormeTra.UaBase;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Provides convenient Data() methods to facilitate access to the 
    /// logging API dealing with intermediate function internal values. 
    /// </summary>
    public class LandaliaLoggerTemplate<T> where T: LandaliaTraceModuleInfo, new()
    {
        /// <summary>
        /// Computed once per closed generic type, so each T keeps its own tag, and it is built from
        /// a fresh T instance, which is why T must have a public parameterless constructor. If that
        /// constructor throws, the first use of this class for that T fails with a
        /// TypeInitializationException.
        /// </summary>
        private static readonly string LogShort = new T().LogShort;

        /// <summary>
        /// This has no storage of its own. Reading or setting it reads or changes
        /// TraceBase&lt;T&gt;.Level, so every logger sharing the same T sees the change at once.
        /// </summary>
        public static NormeTra.UaBase.TraceLevel Level
        {
            get  => TraceBase<T>.Level;
            set => TraceBase<T>.Level = value;
        }
        
        /// <summary>
        /// Logs a Data record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void Data(string message, params object[] args)
        {
            // A record is written only when Level is at or above Data. Checking first skips the
            // string building and the TraceHelper.GetCallFct() lookup for filtered records.
            if (Level < NormeTra.UaBase.TraceLevel.Data) return;
            
            // Every tag is padded to seven characters (" DATA  ", " DEBUG ", " ERROR " and so on),
            // so the [LogShort][caller] columns line up across levels.
            TraceBase <T>.Data(" DATA  " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Data record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void Data(string message, string caller)
        {
            // With two string arguments, C# picks this overload over the params one, so
            // Data("x={0}", "5") treats "5" as the caller name, not as a format argument.
            if (Level < NormeTra.UaBase.TraceLevel.Data) return;
            
            // The caller text is used as given and is never looked up. No args are passed, so the
            // message goes to TraceBase unchanged.
            TraceBase<T>.Data(" DATA  " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Debug record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void Debug(string message, params object[] args)
        {
            // Debug records are gated and written at the InterfaceCall level, so they show up only
            // when Level is at or above InterfaceCall.
            if (Level < NormeTra.UaBase.TraceLevel.InterfaceCall) return;
            
            // The tag reads DEBUG even though the level underneath is InterfaceCall.
            TraceBase<T>.InterfaceCall(" DEBUG " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Debug record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void Debug(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.InterfaceCall) return;
            
            TraceBase<T>.InterfaceCall(" DEBUG " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Error record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        public static void Error(string message, params object[] args)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            TraceBase<T>.Error(" ERROR " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Error record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void Error(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            TraceBase<T>.Error(" ERROR " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Error record with the current caller. 
        /// 
        /// </summary>
        /// <param name="status">The status code and a reason</param>
        public static void Error(NormeTra.UaBase.StatusCode status)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            // The status code goes to TraceBase as its own argument, and only status.Message is
            // appended to the prefix. No format arguments are passed.
            TraceBase<T>.Error(status.Code, " ERROR " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + status.Message);
        }

        /// <summary>
        /// Logs a Error record with the current caller.
        /// 
        /// </summary>
        /// <param name="status">The status code</param>
        /// <param name="message">The log message. Supports the message.</param>
        public static void Error(uint status, string message)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            // Unlike the string/string overloads, the caller here is always found by
            // TraceHelper.GetCallFct(), and the uint is passed through as the status code.
            TraceBase<T>.Error(status, " ERROR " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message);
        }

        /// <summary>
        /// Logs a Error record with the current caller.
        /// 
        /// </summary>
        /// <param name="ex">The exception. ETraceLevel.Fmt will use the ToString method of an exception </param>
        /// <param name="message">The log message. Supports the message.</param>
        public static void Error(System.Exception ex, string message, params object[] args)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            // The exception is handed to TraceBase separately rather than being folded into the
            // message, and args format the combined prefix and message.
            TraceBase<T>.Error(ex, " ERROR " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Error record with the current caller.
        /// 
        /// </summary>
        /// <param name="ex">The exception. ETraceLevel.Fmt will use the ToString method of an exception</param>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction.</param>
        public static void Error(System.Exception ex, string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Error) return;
            
            // As with the other caller overloads, a two-string call after the exception binds
            // here, so the second string becomes the caller, not a format argument.
            TraceBase<T>.Error(ex, " ERROR " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Info record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction.</param>
        public static void Info(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Info) return;
            
            // Same two-string binding as Data(string, string): Info("a", "b") logs "b" as the
            // caller.
            TraceBase<T>.Info(" INFO  " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Info record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void Info(string message, params object[] args)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Info) return;
            
            TraceBase<T>.Info(" INFO  " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a ProgramFlow record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void ProgramFlow(string message, params object[] args)
        {
            // ProgramFlow records carry the tag TRACE, not FLOW.
            if (Level < NormeTra.UaBase.TraceLevel.ProgramFlow) return;
            
            TraceBase<T>.ProgramFlow(" TRACE " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a ProgramFlow record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void ProgramFlow(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.ProgramFlow) return;
            TraceBase<T>.ProgramFlow(" TRACE " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a System record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void System(string message, params object[] args)
        {
            if (Level < NormeTra.UaBase.TraceLevel.System) return;
            
            // System records carry the tag BASIC, not SYSTEM.
            TraceBase<T>.System(" BASIC " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a System record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void System(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.System) return;
            
            TraceBase<T>.System(" BASIC " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Warning record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void Warning(string message, params object[] args)
        {
            // Warnings are filtered by Warning, which sits below Info, so they still appear when
            // Level is Warning but Info is off.
            if (Level < NormeTra.UaBase.TraceLevel.Warning) return;
            
            TraceBase<T>.Warning(" WARN  " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Warning record with the current caller.
        /// </summary>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void Warning(string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Warning) return;
            
            TraceBase<T>.Warning(" WARN  " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }

        /// <summary>
        /// Logs a Warning record with the current caller.
        /// </summary>
        /// <param name="ex">The exception. ETraceLevel.Error will use the ToString method of an exception </param>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="args">The format string and optionally arguments referred to.
        /// Same logic as string.Format() method</param>
        public static void Warning(System.Exception ex, string message, params object[] args)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Warning) return;
            
            TraceBase<T>.Warning(ex, " WARN  " +
                $"[{LogShort}]" +
                $"[{TraceHelper.GetCallFct()}] " + message, args);
        }

        /// <summary>
        /// Logs a Warning record with the current caller.
        /// </summary>
        /// <param name="ex">The exception. ETraceLevel.Error will use the ToString method of an exception</param>
        /// <param name="message">The log message. Supports the message.</param>
        /// <param name="caller">Get or setsthe Name of the function or method which 
        /// call a interface. CallFct is Same like Callpackage.CallClass.CallFunction. </param>
        public static void Warning(System.Exception ex, string message, string caller)
        {
            if (Level < NormeTra.UaBase.TraceLevel.Warning) return;
            
            TraceBase<T>.Warning(ex, " WARN  " +
                $"[{LogShort}]" +
                $"[{caller}] " + message);
        }
    }
}
