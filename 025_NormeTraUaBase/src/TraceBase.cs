using System;
using System.Reflection;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// The base class for trace point logic.
    /// </summary>
    public static class TraceBase
    {
        /// <summary>
        /// One lock serializes module registration, listener changes and every write to the
        /// listeners.
        /// </summary>
        private static object s_lock = new TraceLock();

        /// <summary>
        /// Once an explicit call has applied settings, later calls that are not explicit are
        /// ignored.
        /// </summary>
        private static bool s_onlyAllowExplicitCalls = false;
        /// <summary>
        /// Filled in only when the first listener is added; entries created before that report
        /// zero.
        /// </summary>
        private static int s_processId;

        private static List<ITraceListener> s_listeners;

        private class TraceModule
        {
            /// <summary>
            /// The module id assigned by the trace class.
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// The module name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// The trace class for the module.
            /// </summary>
            public Type Type { get; set; }

            /// <summary>
            /// The current trace level for the module.
            /// </summary>
            public TraceLevel TraceLevel { get; set;}
        }

        private static Dictionary<string, TraceModule> s_modules;
        /// <summary>
        /// Listeners other than the file and console listeners are remembered here so that
        /// ApplyGlobalSettings can add them again after Close.
        /// </summary>
        private static List<ITraceListener> s_customListeners;

        /// <summary>
        /// Gets or sets the default trace level for all modules.
        /// </summary>
        public static TraceLevel DefaultLevel { get; set; }

        // Trace points of the stack module for callers that write TraceBase without a module.
        public static bool IncludeWarning { get { return TraceBase<TraceStackModuleInfo>.IncludeWarning; } }
        public static bool IncludeInterfaceCall { get { return TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall; } }
        public static void Error(string message, params object[] args) { TraceBase<TraceStackModuleInfo>.Error(message, args); }
        public static void Error(Exception e, string message, params object[] args) { TraceBase<TraceStackModuleInfo>.Error(e, message, args); }
        public static void Warning(string message, params object[] args) { TraceBase<TraceStackModuleInfo>.Warning(message, args); }
        public static void Warning(Exception e, string message, params object[] args) { TraceBase<TraceStackModuleInfo>.Warning(e, message, args); }
        public static void Info(string message, params object[] args) { TraceBase<TraceStackModuleInfo>.Info(message, args); }
        public static void InterfaceCall(string message, params object[] args) { TraceBase<TraceStackModuleInfo>.InterfaceCall(message, args); }

        /// <summary>
        /// Creates a list of know modules.
        /// </summary>
        /// <returns>A list of all trace entries corresponding to known modules.</returns>
        public static List<TraceEntry> GetKnownModules()
        {
            List<TraceEntry> list = new List<TraceEntry>();

            lock (s_lock)
            {
                if (s_modules == null)
                {
                    return list;
                }

                foreach (KeyValuePair<string, TraceModule> entry in s_modules)
                {
                    list.Add(GetKnownModule(entry.Value));
                }
            }

            return list;
        }

        private static TraceEntry GetKnownModule(TraceModule module)
        {
            return new TraceEntry()
            {
                Timestamp = DateTime.UtcNow,
                ProcessId = s_processId,
                ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                ModuleId = module.Index,
                Level = TraceLevel.None,
                Message = "MODULE LOADED [" + module.Index + "] " + module.Name,
                Args = null
            };
        }

        /// <summary>
        /// Registers the module with the trace file.
        /// </summary>
        /// <param name="traceClass">The TraceStack trace class.</param>
        /// <param name="moduleName">The name for the module.</param>
        public static int InitializeModule(Type traceClass, string moduleName)
        {
            TraceModule module = null;
            bool isNew = false;

            lock (s_lock)
            {
                if (s_modules == null)
                {
                    s_modules = new Dictionary<string, TraceModule>();
                }

                if (!s_modules.TryGetValue(moduleName, out module))
                {
                    // Index is taken from the count after insertion, so indexes start at 1; 0 is
                    // used for entries that belong to no module.
                    module = s_modules[moduleName]  = new TraceModule()
                    {
                        Index = s_modules.Count+1,
                        Name = moduleName,
                        TraceLevel = TraceLevel.Default
                    };

                    isNew = true;
                }
                
                // Registering again keeps the index and level but replaces the trace class.
                module.Type = traceClass;
                // Pushes the stored level into the trace class, so a level set before the class
                // registered is not lost.
                SetModuleTraceLevel(moduleName, module.TraceLevel);
                
                if (isNew)
                {
                    // The "MODULE LOADED" entry is written only the first time a name is seen.
                    Output(GetKnownModule(module));
                }
            }

            return module.Index;
        }

        /// <summary>
        /// Sets the trace level for a module.
        /// </summary>
        public static void SetModuleTraceLevel(string moduleName, TraceLevel level)
        {
            TraceModule module = null;
            bool isNew = false;

            lock (s_lock)
            {
                if (s_modules == null)
                {
                    s_modules = new Dictionary<string, TraceModule>();
                }

                if (!s_modules.TryGetValue(moduleName, out module))
                {
                    // A level can be set before the module registers; the placeholder keeps its
                    // index and level until InitializeModule attaches a class.
                    module = s_modules[moduleName] = new TraceModule()
                    {
                        Index = s_modules.Count+1,
                        Name =  moduleName
                    };

                    isNew = true;
                }

                module.TraceLevel = level;

                if (module.Type != null)
                {
                    // The level is pushed by reflection into a static property named "Level" on
                    // the trace class; a class without one only keeps the level stored here.
                    PropertyInfo property = module.Type.GetProperty("Level");

                    if (property != null)
                    {
                        property.SetValue(null, level, null);
                    }
                }
               
                if (isNew)
                {
                    Output(GetKnownModule(module));
                }
            }
        }

        /// <summary>
        /// Adds a trace listener to the trace options.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public static void AddListener(ITraceListener listener)
        {
            lock (s_lock)
            {
                if (s_listeners == null)
                {
                    s_listeners = new List<ITraceListener>();

                    using (System.Diagnostics.Process thisProcess = System.Diagnostics.Process.GetCurrentProcess())
                    {
                        s_processId = thisProcess.Id;
                    }
                }

                // Adding the same listener twice does nothing.
                if (!s_listeners.Contains(listener))
                {
                    try
                    {
                        listener.Open();
                        // Added only after Open succeeds; a listener that throws while opening is
                        // logged and left out.
                        s_listeners.Add(listener);

                        if (!(listener is TraceFileListener) && !(listener is TraceConsoleListener))
                        {
                            if (s_customListeners == null)
                            {
                                s_customListeners = new List<ITraceListener>();
                            }

                            if (!s_customListeners.Contains(listener))
                            {
                                s_customListeners.Add(listener);
                            }
                        }

                        // A license status line is written each time a listener is added, so every
                        // new output begins with it.
                        ApplicationLicense license = ApplicationLicenseManager.GetAvailableLicense();

                        if (license != null)
                        {
                            Output(new TraceEntry()
                                {
                                    Timestamp = DateTime.UtcNow,
                                    ProcessId = s_processId,
                                    ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                                    ModuleId = 0,
                                    Level = TraceLevel.None,
                                    Message = license.GetStatusString(),
                                    Args = null
                                });
                        }
                    }
                    catch (Exception e)
                    {
                        TraceBase<TraceStackModuleInfo>.Error(e, "Could not initialize trace listener: " + listener.GetType().Name);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a trace listener from the trace options.
        /// </summary>
        /// <param name="listener">The listener to remove.</param>
        public static void RemoveListener(ITraceListener listener)
        {
            lock (s_lock)
            {
                if (s_listeners != null)
                {
                    if (s_listeners.Remove(listener))
                    {
                        listener.Close();
                    }

                    if (s_customListeners != null)
                    {
                        s_customListeners.Remove(listener);
                    }
                }
            }
        }

        /// <summary>
        /// Terminates the tracing operation for the thread.
        /// </summary>
        public static void Close()
        {
            // Logged before the listeners are closed so that the message still reaches them.
            TraceBase<TraceStackModuleInfo>.Info("Log closed.");

            lock (s_lock)
            {
                if (s_listeners != null)
                {
                    foreach (ITraceListener listener in s_listeners)
                    {
                        listener.Close();
                    }

                    // Custom listeners stay in their own list so they can be added again later.
                    s_listeners.Clear();
                }
            }
        }

        //================================================================================
        // Tracing Functions
        
        /// <summary>
        /// Outputs a message to the trace.
        /// </summary>
        /// <param name="moduleId">The module the identifies the message as subject for the module.</param>
        /// <param name="level">The criticality of the message.</param>
        /// <param name="message">A format that defines the message.</param>
        /// <param name="args">The arguments to apply to the message format.</param>
        public static void Output(int moduleId, TraceLevel level, string message, params object[] args)
        {
            lock (s_lock)
            {
                // With no listeners the entry is never built, so tracing costs almost nothing when
                // output is off.
                if (s_listeners == null || s_listeners.Count == 0)
                {
                    return;
                }

                Output(new TraceEntry()
                    {
                        Timestamp = DateTime.UtcNow,
                        ProcessId = s_processId,
                        ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                        ModuleId = moduleId,
                        Level = level,
                        Message = message,
                        Args = args
                    });
            }
        }

        /// <summary>
        /// Outputs a status code to the trace.
        /// </summary>
        /// <param name="moduleId">The module the identifies the message as subject for the module.</param>
        /// <param name="level">The criticality of the message.</param>
        /// <param name="status">The status code.</param>
        /// <param name="message">A format that defines the message.</param>
        /// <param name="args">The arguments to apply to the message format.</param>
        public static void Output(int moduleId, TraceLevel level, uint status, string message, params object[] args)
        {
            lock (s_lock)
            {
                if (s_listeners == null || s_listeners.Count == 0)
                {
                    return;
                }

                Output(new TraceEntry()
                    {
                        Timestamp = DateTime.UtcNow,
                        ProcessId = s_processId,
                        ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                        ModuleId = moduleId,
                        Level = level,
                        StatusCode = status,
                        Message = message,
                        Args = args
                    });
            }
        }

        /// <summary>
        /// Outputs a status code to the trace.
        /// </summary>
        /// <param name="moduleId">The module the identifies the message as subject for the module.</param>
        /// <param name="level">The criticality of the message.</param>
        /// <param name="status">The status code.</param>
        public static void Output(int moduleId, TraceLevel level, StatusCode status)
        {
            lock (s_lock)
            {
                if (s_listeners == null || s_listeners.Count == 0)
                {
                    return;
                }

                Output(new TraceEntry()
                    {
                        Timestamp = DateTime.UtcNow,
                        ProcessId = s_processId,
                        ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                        ModuleId = moduleId,
                        Level = level,
                        StatusCode = status.Code,
                        Exception = null,
                        Message = status.Message,
                        Args = null
                    });
            }
        }

        /// <summary>
        /// Outputs an exception to the trace.
        /// </summary>
        /// <param name="moduleId">The module the identifies the message as subject for the module.</param>
        /// <param name="level">The criticality of the message.</param>
        /// <param name="e">The exception to output.</param>
        /// <param name="message">A format that defines the message.</param>
        /// <param name="args">The arguments to apply to the message format.</param>
        public static void Output(int moduleId, TraceLevel level, Exception e, string message, params object[] args)
        {
            lock (s_lock)
            {
                if (s_listeners == null || s_listeners.Count == 0)
                {
                    return;
                }

                TraceEntry entry = new TraceEntry()
                    {
                        Timestamp = DateTime.UtcNow,
                        ProcessId = s_processId,
                        ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                        ModuleId = moduleId,
                        Level = level,
                        StatusCode = StatusCodes.Bad,
                        Exception = e,
                        Message = message,
                        Args = args
                    };

                // A StatusException passes on its own status code; any other exception is recorded
                // as Bad.
                StatusException sre = e as StatusException;

                if (sre != null)
                {
                    entry.StatusCode = sre.StatusCode;
                }

                AggregateException are = e as AggregateException;

                if (are != null)
                {
                    are = are.Flatten();

                    if (are.InnerExceptions != null)
                    {
                        // Only an aggregate holding exactly one inner exception is unwrapped after
                        // flattening; several inner exceptions are logged as the aggregate.
                        if (are.InnerExceptions.Count == 1)
                        {
                            entry.Exception = are.InnerExceptions[0];

                            sre = are.InnerExceptions[0] as StatusException;

                            if (sre != null)
                            {
                                entry.StatusCode = sre.StatusCode;
                            }
                        }
                    }
                }

                Output(entry);
            }
        }

        /// <summary>
        /// Outputs an TraceBlock instance to the trace output.
        /// </summary>
        /// <param name="moduleId">The module the identifies the message as subject for the module.</param>
        /// <param name="level">The criticality of the message.</param>
        /// <param name="block">A block of text to write to the trace.</param>
        /// <remarks>A block may consist of multiple lines of text.</remarks>
        public static void Output(int moduleId, TraceLevel level, TraceBlock block)
        {
            lock (s_lock)
            {
                if (s_listeners == null || s_listeners.Count == 0)
                {
                    return;
                }

                string text = block.Buffer.ToString();
                // Each non-blank line of the block becomes its own entry with the same module and
                // level.
                string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                for (int ii = 0; ii < lines.Length; ii++)
                {
                    string line = lines[ii].Trim();

                    if (!String.IsNullOrEmpty(line))
                    {
                        Output(new TraceEntry()
                            {
                                Timestamp = DateTime.UtcNow,
                                ProcessId = s_processId,
                                ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId,
                                ModuleId = moduleId,
                                Level = level,
                                Message = line
                            });
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies the settings in the configuration file to the stack.
        /// </summary>
        /// <param name="settings">The trace settings.</param>
        /// <param name="onlyAllowExplicitCalls">Whether the settings can be override.</param>
        public static void ApplyGlobalSettings(NormeTra.UaSchema.TraceSettings settings, bool onlyAllowExplicitCalls)
        {
            if (s_onlyAllowExplicitCalls && !onlyAllowExplicitCalls)
            {
                return;
            }

            if (onlyAllowExplicitCalls)
            {
                s_onlyAllowExplicitCalls = onlyAllowExplicitCalls;
            }

            // Closes and clears every listener before applying the new settings, including when
            // tracing is now disabled.
            Close();

            if (settings != null && settings.MasterTraceEnabled)
            {
                // The configured levels are one above the TraceLevel values, so a configured 1
                // becomes 0.
                DefaultLevel = (TraceLevel)(settings.DefaultTraceLevel - 1);

                // Console output is added only while a debugger is attached.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    AddListener(new TraceConsoleListener() { TimestampFormat = settings.TimestampFormat });
                    TraceBase<TraceStackModuleInfo>.Info("DEBUGGER DETECTED: Adding TraceConsoleListener.");
                }

                if (!String.IsNullOrEmpty(settings.TraceFile))
                {
                    AddListener(new TraceFileListener()
                    {
                        LogFilePath = FilePathUtils.GetAbsoluteFilePath(settings.TraceFile, new FilePathSettings() { ReturnValidButMissing = true }),
                        MaxEntriesPerLog = settings.MaxEntriesPerLog,
                        MaxLogFileBackups = settings.MaxLogFileBackups,
                        FastTrace = settings.FastTrace,
                        LocalTime = settings.LocalTime,
                        TimestampFormat = settings.TimestampFormat
                    });
                }

                if (s_customListeners != null)
                {
                    foreach (ITraceListener listener in s_customListeners)
                    {
                        // Custom listeners closed above are opened and added again.
                        AddListener(listener);
                    }
                }

                if (settings.ModuleSettings != null)
                {
                    foreach (var moduleSettings in settings.ModuleSettings)
                    {
                        if (moduleSettings.TraceEnabled)
                        {
                            SetModuleTraceLevel(moduleSettings.ModuleName, (TraceLevel)(moduleSettings.TraceLevel - 1));
                        }
                        else
                        {
                            // Disabled modules are set to None instead of being skipped, which
                            // overrides any earlier level.
                            SetModuleTraceLevel(moduleSettings.ModuleName, TraceLevel.None);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callers must hold s_lock; a listener that throws is skipped so that the remaining
        /// listeners still get the entry.
        /// </summary>
        private static void Output(TraceEntry entry)
        {
            if (s_listeners != null)
            {
                if (s_listeners.Count > 0)
                {
                    foreach (ITraceListener listener in s_listeners)
                    {
                        try
                        {
                            listener.Output(entry);
                        }
                        catch(Exception)
                        {   
                            // do not retry if somethig goes wrong when writing trace output.
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores information about TraceStack modules.
    /// </summary>
    public class TraceModuleInfo
    {
        /// <summary>
        /// The name of the module.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
    }
}
