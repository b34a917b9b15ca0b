/*
 * Console helper routines. QuickEdit selection is switched off through one process-wide
 * ConsoleConfig, created on first use, which saves the console input mode when built and writes it
 * back on Dispose or finalization. An interactive prompt picks a known trace module by number and
 * sets its trace level. Other routines print timer resolution and memory figures of the current
 * process. The only shared state is the static consoleConfig field.
 */
using System;
using System.Linq;
using TorteRen.Core.Time;
using NormeTra.UaBase;

namespace TorteRen.Core.ConsoleLogic
{
    public static class ConsoleLogic
    {
        /// <summary>
        /// Null until the first DisableQuickEdit call. Dispose does not clear it, so later calls
        /// return the same instance without clearing the QuickEdit bit again.
        /// </summary>
        private static ConsoleConfig consoleConfig;

        /// <summary>
        ///     Prevents selection of text in console window. Call <see cref="ConsoleConfig.Dispose" /> to turn it off.
        /// </summary>
        public static IDisposable DisableQuickEdit()
        {
            // Repeat calls hand back the existing instance, so the mode saved by the first
            // construction stays the one that gets restored.
            if (consoleConfig != null)
            {
                return consoleConfig;
            }

            // The constructor saves the current mode before the bit is cleared, which lets Dispose
            // put back the original rather than the modified mode.
            consoleConfig = new ConsoleConfig();
            consoleConfig.DisableQuickEditInternal();

            return consoleConfig;
        }

        /// <summary>
        ///     Asks for a tracelogger by number and prompts for LogLevel to set for this trace logger.
        /// </summary>
        public static void SetTraceLevel()
        {
            Console.WriteLine("Select Number of TraceLogger (<num> + ENTER):");
            // Materialized once so the numbers printed below and the index used after input refer
            // to the same array.
            TraceEntry[] tracers = TraceBase.GetKnownModules().ToArray();

            for (int i = 0; i < tracers.Length; i++)
            {
                Console.WriteLine(string.Format(" {0}:  {1}", i + 1, tracers[i].Message));
            }

            // Non-numeric input, including an empty line or end of input, ends the prompt without
            // changing anything.
            if (!int.TryParse(Console.ReadLine(), out int mod))
            {
                Console.WriteLine("invalid input");
                return;
            }

            // The user enters a 1-based number. With 5 tracers, input 3 becomes index 2, while 0
            // becomes -1 and 6 becomes 5, and both are rejected below.
            mod--;

            if (mod < 0 || mod > tracers.Length - 1)
            {
                Console.WriteLine("nothing selected");
                return;
            }

            TraceEntry tracer = tracers[mod];
            // The module name is the text after the first ']', trimmed, so a message "[x] Foo"
            // yields "Foo". Without a ']', IndexOf gives -1 and the whole trimmed message is used.
            string module = tracer.Message.Substring(tracer.Message.IndexOf(']') + 1).Trim();
            Console.WriteLine("=>selected => \"" + module + "\"");

            Console.WriteLine("Enter LogLevel (-1=Default,0=None,1=Error,2=Warning,3=System,4=Info,5=InterfaceCall,6=Constructor,7=ProgramFlow,8=Data)");
            if (!int.TryParse(Console.ReadLine(), out int loglevel))
            {
                Console.WriteLine("abort");
                return;
            }
            // The cast accepts any integer, so the IsDefined check is what rejects numbers such as
            // 42 that name no TraceLevel member.
            TraceLevel ll = (TraceLevel)loglevel;

            if (!Enum.IsDefined(typeof(TraceLevel), ll))
            {
                Console.WriteLine("invalid input");
                return;
            }

            TraceBase.SetModuleTraceLevel(module, ll);
            Console.WriteLine(string.Format("Set TraceLevel of {0} to {1}", module, ll));
        }

        public static void WriteSystemClockResolution()
        {
            // Raw values are divided by 10000.0 and shown in ms, so a raw 156250 prints as 15.625
            // ms.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                ResolutionInfo clockResolution = WinApi.QueryTimerResolution();
                Console.WriteLine("Clock Resolution:");
                Console.WriteLine(string.Format(" Min \u00A0 \u00A0 = {0,6} ({1,3:0.000' ms'}))", clockResolution.Min, clockResolution.Min / 10000.0));
                Console.WriteLine(string.Format(" Max \u00A0 \u00A0 = {0,6} ({1,3:0.000' ms'})", clockResolution.Max, clockResolution.Max / 10000.0));
                Console.WriteLine(string.Format(" Current = {0,6} ({1,3:0.000' ms'})", clockResolution.Current, clockResolution.Current / 10000.0));
            }
            else
            {
                // Other platforms are not queried; all three lines print the fixed raw value
                // 10000000 and 1000 ms.
                Console.WriteLine("Clock Resolution:");
                Console.WriteLine(string.Format(" Min \u00A0 \u00A0 = {0,6} ({1,3:0.000' ms'}))", 10000000L, 1000.0));
                Console.WriteLine(string.Format(" Max \u00A0 \u00A0 = {0,6} ({1,3:0.000' ms'})", 10000000L, 1000.0));
                Console.WriteLine(string.Format(" Current = {0,6} ({1,3:0.000' ms'})", 10000000L, 1000.0));
            }
        }

        public static void WriteSystemStatus()
        {
            var proc = System.Diagnostics.Process.GetCurrentProcess();

            Console.WriteLine("Process Information:");
            // Integer division by 1000000 truncates, so 1500000 bytes prints as 1 MB.
            Console.WriteLine(" - Physical Memory     : {0} ({1} MB)", proc.WorkingSet64, proc.WorkingSet64 / 1000000);
            Console.WriteLine(" - Private Memory      : {0} ({1} MB)", proc.PrivateMemorySize64, proc.PrivateMemorySize64 / 1000000);
            Console.WriteLine(" - Virtual Memory      : {0} ({1} MB)", proc.VirtualMemorySize64, proc.VirtualMemorySize64 / 1000000);
        }

        /// <summary>
        ///     Switches off the quick edit setting of the console
        /// </summary>
        private class ConsoleConfig : IDisposable
        {
            /// <summary>
            /// Setting ExtendedFlags is needed for changes to the QuickEdit bit to apply. It is
            /// set whenever the QuickEdit bit is cleared or set.
            /// </summary>
            private const int ExtendedFlags = 0x0080;
            /// <summary>
            /// Bit in the console input mode that enables mouse text selection.
            /// </summary>
            private const int QuickEditMode = 0x0040;
            private const int STD_INPUT_HANDLE = -10;

            /// <summary>
            /// GetStdHandle returns -1 on failure, which this value is compared against.
            /// </summary>
            private readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

            /// <summary>
            /// -1 means no mode was saved, and RestoreConsoleMode then does nothing. It stays -1
            /// when the constructor skips saving on services or non-Windows hosts.
            /// </summary>
            private int savedMode = -1;

            public ConsoleConfig()
            {
                // Services without a console, and hosts other than Windows, neither save nor change the mode.
                if (System.Environment.UserInteractive && System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                {
                    SaveConsoleMode();
                }
            }

            /// <summary>
            /// Restores the saved mode if Dispose was never called.
            /// </summary>
            ~ConsoleConfig()
            {
                ReleaseUnmanagedResources();
            }

            #region Public Functions

            public void Dispose()
            {
                ReleaseUnmanagedResources();
                // Restoration already ran, so the finalizer is suppressed to avoid writing the
                // mode a second time.
                GC.SuppressFinalize(this);
            }

            /// <summary>
            ///     Disable the quick edit and insert mode flags via the console API that control how the mouse input is handled.
            /// </summary>
            public void DisableQuickEditInternal()
            {
                // The same conditions as in the constructor: without a console or on another
                // platform, the mode is left alone.
                if (!System.Environment.UserInteractive || !System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                {
                    return;
                }

                IntPtr hStdIn = GetStdHandle(STD_INPUT_HANDLE);
                if (hStdIn == INVALID_HANDLE_VALUE)
                {
                    WriteError("DisableQuickEdit-GetStdHandle");
                    return;
                }

                if (!GetConsoleMode(hStdIn, out int lpMode))
                {
                    WriteError("DisableQuickEdit-GetConsoleMode");
                    return;
                }

                //clear the quick edit bit in the mode flags
                lpMode = (lpMode & ~QuickEditMode) | ExtendedFlags;

                //set the new mode
                if (!SetConsoleMode(hStdIn, lpMode))
                {
                    WriteError("DisableQuickEdit-SetConsoleMode");
                }
            }

            /// <summary>
            ///     Enable the quick edit and insert mode flags via the console API that control how the mouse input is handled.
            /// </summary>
            public void EnableQuickEdit()
            {
                // Only UserInteractive is checked here before the console API is called.
                if (!System.Environment.UserInteractive)
                {
                    return;
                }

                IntPtr hStdIn = GetStdHandle(STD_INPUT_HANDLE);
                if (hStdIn == INVALID_HANDLE_VALUE)
                {
                    WriteError("EnableQuickEdit-GetStdHandle");
                    return;
                }

                if (!GetConsoleMode(hStdIn, out int lpMode))
                {
                    WriteError("EnableQuickEdit-GetConsoleMode");
                    return;
                }

                // Sets QuickEdit together with ExtendedFlags and keeps every other bit as read.
                lpMode |= QuickEditMode | ExtendedFlags;


                if (!SetConsoleMode(hStdIn, lpMode))
                {
                    WriteError("EnableQuickEdit-SetConsoleMode");
                }
            }

            #endregion

            #region Private Functions

            private static void WriteError(string callerMessage)
            {
                // Reads the error recorded by the most recent P/Invoke declared with SetLastError,
                // so it must run right after the failing call. A code of 0 prints nothing.
                int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();

                if (lastError == 0)
                {
                    return;
                }

                string message = new System.ComponentModel.Win32Exception(lastError).Message;

                Console.WriteLine($"{callerMessage}:{lastError} {message}");


            }

            private void ReleaseUnmanagedResources()
            {
                RestoreConsoleMode();
            }

            private void RestoreConsoleMode()
            {
                if (savedMode != -1)
                {
                    // The handle is fetched again rather than kept, since the saved mode is all
                    // that was stored at construction.
                    IntPtr stdHandle = GetStdHandle(STD_INPUT_HANDLE);

                    if (stdHandle == INVALID_HANDLE_VALUE)
                    {
                        int errorCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        WriteError($"RestoreConsoleMode Failed: {errorCode}");
                        return;
                    }

                    SetConsoleMode(stdHandle, savedMode);
                }
            }

            private void SaveConsoleMode()
            {
                // Each step that fails reports through WriteError and stops, leaving savedMode as
                // the callee left it.
                IntPtr hStdIn = GetStdHandle(STD_INPUT_HANDLE);
                if (hStdIn == INVALID_HANDLE_VALUE)
                {
                    WriteError("SaveConsoleMode-GetStdHandle");
                    return;
                }

                if (!GetConsoleMode(hStdIn, out savedMode))
                {
                    WriteError("SaveConsoleMode-GetConsoleMode");
                }
            }

            #endregion

            #region Win32 API

            /// <summary>
            /// SetLastError = true on these imports is what makes Marshal.GetLastWin32Error in
            /// WriteError meaningful.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
            private static extern bool GetConsoleMode(IntPtr hConsoleHandle, out int lpMode);

            [System.Runtime.InteropServices.DllImport("Kernel32.dll", SetLastError = true)]
            private static extern IntPtr GetStdHandle(int nStdHandle);

            [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
            private static extern bool SetConsoleMode(IntPtr hConsoleHandle, int ioMode);

            #endregion
        }
    }
}
