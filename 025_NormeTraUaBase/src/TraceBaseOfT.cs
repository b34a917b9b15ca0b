using System;
using System.Text;

namespace NormeTra.UaBase
{
    /// <summary>
    /// A base class used for tracing.
    /// </summary>
    public class TraceBase<T> where T : TraceModuleInfo, new()
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the trace level.
        /// </summary>
        /// <value>The level.</value>
        public static TraceLevel Level
        {
            // Until a level is assigned, each module follows TraceBase.DefaultLevel, so changing
            // the default later still affects modules that never set their own level.
            get
            {
                if (s_isLevelSet)
                {
                    return s_level;
                }

                return TraceBase.DefaultLevel;
            }

            set
            {
                // A negative level cannot be stored as a per-module level: it clears the override
                // and the module falls back to the shared default again.
                if (((int)value) >= 0)
                {
                    s_level = value;
                    s_isLevelSet = true;
                }
                else
                {
                    s_level = TraceLevel.None;
                    s_isLevelSet = false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether to trace include error.
        /// </summary>
        /// <value><c>true</c> if include error; otherwise, <c>false</c>.</value>
        public static bool IncludeError
        {
            // Levels are ordered so that a higher level includes every lower one; Error is enabled
            // by any level at or above it.
            get { return Level >= TraceLevel.Error; }
        }
        #endregion

        #region Error - Events that stop normal program execution
        /// <summary>
        /// Trace Error event
        /// </summary>
        public static void Error(string message, params object[] args)
        {
            // The level is checked here, before formatting or building any entry, so disabled
            // levels cost only one comparison.
            if (Level >= TraceLevel.Error)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Error, message, args);
            }
        }

        /// <summary>
        /// Trace Error Event with Status Code
        /// </summary>
        public static void Error(UInt32 status, string message, params object[] args)
        {
            if (Level >= TraceLevel.Error)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Error, status, message, args);
            }
        }

        /// <summary>
        /// Trace Error Event with Exception
        /// </summary>
        public static void Error(Exception e, string message, params object[] args)
        {
            if (Level >= TraceLevel.Error)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Error, e, message, args);
            }
        }

        /// <summary>
        /// Trace Error Event with Status Code
        /// </summary>
        public static void Error(StatusCode status)
        {
            if (Level >= TraceLevel.Error)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Error, status);
            }
        }
        #endregion

        #region Warning - Events that potential lead to problems
        /// <summary>
        /// Gets a value indicating whether to include warnings in the trace.
        /// </summary>
        /// <value><c>true</c> if include warning; otherwise, <c>false</c>.</value>
        public static bool IncludeWarning
        {
            get { return Level >= TraceLevel.Warning; }
        }

        /// <summary>
        /// Trace Warning event
        /// </summary>
        public static void Warning(string message, params object[] args)
        {
            if (Level >= TraceLevel.Warning)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Warning, message, args);
            }
        }

        /// <summary>
        /// Trace Warning event with Status Code
        /// </summary>
        public static void Warning(UInt32 status, string message, params object[] args)
        {
            if (Level >= TraceLevel.Warning)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Warning, status, message, args);
            }
        }

        /// <summary>
        /// Trace Warning event with Exception
        /// </summary>
        public static void Warning(Exception e, string message, params object[] args)
        {
            if (Level >= TraceLevel.Warning)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Warning, e, message, args);
            }
        }

        /// <summary>
        /// Trace Warning event with Status Code
        /// </summary>
        public static void Warning(StatusCode status)
        {
            if (Level >= TraceLevel.Warning)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Warning, status);
            }
        }
        #endregion

        #region System - Application life cycle
        /// <summary>
        /// Gets a value indicating whether to include system events in the trace.
        /// </summary>
        /// <value><c>true</c> if include system; otherwise, <c>false</c>.</value>
        public static bool IncludeSystem
        {
            get { return Level >= TraceLevel.System; }
        }

        /// <summary>
        /// Trace System Event
        /// </summary>
        public static void System(string message, params object[] args)
        {
            if (Level >= TraceLevel.System)
            {
                TraceBase.Output(s_moduleId, TraceLevel.System, message, args);
            }
        }

        /// <summary>
        /// Trace System Event with Status Code
        /// </summary>
        public static void System(UInt32 status, string message, params object[] args)
        {
            if (Level >= TraceLevel.System)
            {
                TraceBase.Output(s_moduleId, TraceLevel.System, status, message, args);
            }
        }

        /// <summary>
        /// Trace System Event with Exception
        /// </summary>
        public static void System(Exception e, string message, params object[] args)
        {
            if (Level >= TraceLevel.System)
            {
                TraceBase.Output(s_moduleId, TraceLevel.System, e, message, args);
            }
        }

        /// <summary>
        /// Trace System Event with Status Code
        /// </summary>
        public static void System(StatusCode status)
        {
            if (Level >= TraceLevel.System)
            {
                TraceBase.Output(s_moduleId, TraceLevel.System, status);
            }
        }
        #endregion

        #region Info - Normal operating events
        /// <summary>
        /// Gets a value indicating whether to include info in the trace.
        /// </summary>
        /// <value><c>true</c> if include info; otherwise, <c>false</c>.</value>
        public static bool IncludeInfo
        {
            get { return Level >= TraceLevel.Info; }
        }

        /// <summary>
        /// Trace Info Event
        /// </summary>
        public static void Info(string message, params object[] args)
        {
            if (Level >= TraceLevel.Info)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Info, message, args);
            }
        }
        #endregion

        #region InterfaceCall - Calls to from the UI to the application service interface
        /// <summary>
        /// Gets a value indicating whether to include trace all function calls.
        /// </summary>
        /// <value><c>true</c> if trace all functions; otherwise, <c>false</c>.</value>
        public static bool IncludeInterfaceCall
        {
            get { return Level >= TraceLevel.InterfaceCall; }
        }

        /// <summary>
        /// Trace InterfaceCall Event
        /// </summary>
        public static void InterfaceCall(string message, params object[] args)
        {
            if (Level >= TraceLevel.InterfaceCall)
            {
                TraceBase.Output(s_moduleId, TraceLevel.InterfaceCall, message, args);
            }
        }
        #endregion

        #region ProgramFlow - Stack level function calls and parameters
        /// <summary>
        /// Gets a value indicating whether to include tracing of the program flow.
        /// </summary>
        /// <value><c>true</c> if including program flow; otherwise, <c>false</c>.</value>
        public static bool IncludeProgramFlow
        {
            get { return Level >= TraceLevel.ProgramFlow; }
        }
        

        /// <summary>
        /// Trace ProgramFlow Event
        /// </summary>
        public static void ProgramFlow(string message, params object[] args)
        {
            if (Level >= TraceLevel.ProgramFlow)
            {
                TraceBase.Output(s_moduleId, TraceLevel.ProgramFlow, message, args);
            }
        }
        #endregion

        #region Data - Messages with the contents of the data received or sent
        /// <summary>
        /// Gets a value indicating whether to include data dumps in the trace.
        /// </summary>
        /// <value><c>true</c> if include data; otherwise, <c>false</c>.</value>
        public static bool IncludeData
        {
            get { return Level >= TraceLevel.Data; }
        }

        /// <summary>
        /// Trace Data Event
        /// </summary>
        public static void Data(string message, params object[] args)
        {
            if (Level >= TraceLevel.Data)
            {
                TraceBase.Output(s_moduleId, TraceLevel.Data, message, args);
            }
        }

        /// <summary>
        /// Starts the trace block.
        /// </summary>
        public static TraceBlock StartDataBlock()
        {
            // A block is always created, whatever the level, so callers can append and end it
            // without checking first. When Data is off, the block just stays empty.
            return new TraceBlock { Buffer = new StringBuilder() };
        }

        /// <summary>
        /// Appends a line to a trace block.
        /// </summary>
        public static void Data(TraceBlock block, string message, params object[] args)
        {
            // Lines are only collected while Data tracing is on. If the level changes between
            // start and end, the block may be partial or empty.
            if (Level >= TraceLevel.Data)
            {
                // Without args the message is appended literally, so braces in plain text do not
                // reach AppendFormat and cannot throw a FormatException.
                if (args != null && args.Length > 0)
                {
                    block.Buffer.AppendFormat(message, args);
                }
                else
                {
                    block.Buffer.Append(message);
                }

                // Lines are separated by CRLF no matter what platform the code runs on.
                block.Buffer.Append("\r\n");
            }
        }

        /// <summary>
        /// Furnishes a block of data.
        /// </summary>
        public static void EndDataBlock(TraceBlock block)
        {
            if (Level >= TraceLevel.Data)
            {
                // The whole block goes out as one entry, so its lines stay together in the output.
                TraceBase.Output(s_moduleId, TraceLevel.Data, block);
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// These statics exist once per closed generic type, so each module info type T gets its
        /// own level and module id.
        /// </summary>
        private static bool s_isLevelSet = false;
        private static TraceLevel s_level = TraceLevel.None;
        /// <summary>
        /// The module is registered the first time this generic type is initialised; the id it
        /// returns is the one written into every entry.
        /// </summary>
        private static int s_moduleId = TraceBase.InitializeModule(typeof(TraceBase<T>), new T().Name);
        #endregion
    }

    /// <summary>
    /// A class used to block collect data before tracing.
    /// </summary>
    public class TraceBlock
    {
        #region Internal Properties
        internal StringBuilder Buffer { get; set; }
        #endregion
    }
}
