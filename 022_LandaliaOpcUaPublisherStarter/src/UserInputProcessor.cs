/*
 * Runs the console command loop for the starter. When the process is not interactive, it returns
 * true at once. Otherwise it prints the key help and reads keys without echo, mapping each to a
 * start, stop or restart of Program or to a console diagnostic, until Q is pressed and it returns
 * false. Main uses that result to decide whether to call Program.Stop itself.
 */
using System;

namespace Landalia.OpcUaPublisher.Starter
{
    using JetBrains.Annotations;

    using TorteRen.Core.ConsoleLogic;
    using TorteRen.Core.Trace;

    using NormeTra.UaBase;

    using ModuleTrace = Landalia.OpcUaPublisher.Starter.TraceModule;

    internal static class UserInputProcessor
    {
        /// <summary>
        /// </summary>
        /// <returns>
        /// True, if run as service (no interactive user console).
        /// False, after the user quit the interactive console.
        /// </returns>
        public static bool Process()
        {
            // Without an interactive user there is no one to press keys, so the loop is skipped
            // and Main ends.
            if (!Environment.UserInteractive)
            {
                ModuleTrace.Info("Application ran as service");
                return true;
            }

            ModuleTrace.Info("Application ran as UserInteractive => wait for input");
            WriteHelp();
            ConsoleKeyInfo key;
            do
            {
                // intercept: true keeps the pressed key from being echoed to the console.
                key = Console.ReadKey(intercept: true);
                switch (key.Key)
                {
                    case ConsoleKey.Help:
                    case ConsoleKey.H:
                        WriteHelp();
                        break;

                    case ConsoleKey.S:
                        {
                            // S toggles on IsStarted, which Program.Start sets only inside its
                            // start callback and Program.Stop clears.
                            if (Program.IsStarted)
                            {
                                ModuleTrace.Info("--- console cmd: Stop() ---");
                                Program.Stop();
                            }
                            else
                            {
                                ModuleTrace.Info("--- console cmd: Start() ---");
								Program.Start();
                            }

                            break;
                        }

                    case ConsoleKey.R:
                        {
                            // Restart calls Stop and then Start without checking IsStarted.
                            ModuleTrace.Info("--- console cmd: Restart ---");
							Program.Stop();
							Program.Start();
                            break;
                        }

                    case ConsoleKey.P:
                        {
                            ConsoleLogic.WriteSystemStatus();
                            break;
                        }

                    case ConsoleKey.T:
                        {
                            ConsoleLogic.WriteSystemClockResolution();
                            break;
                        }

                    case ConsoleKey.L:
                        {
                            ConsoleLogic.SetTraceLevel();
                            break;
                        }

                    case ConsoleKey.Clear:
                    case ConsoleKey.C:
                        {
                            Console.Clear();
                            break;
                        }

                    case ConsoleKey.X:
                        {
                            // The current level is saved and raised to ProgramFlow for this single
                            // marker line, then restored so the earlier setting stays in force.
                            TraceLevel traceLevel = ModuleTrace.Level;
                            ModuleTrace.Level = TraceLevel.ProgramFlow;
                            ModuleTrace.Info("xxxxxxxxxxxxxxxxxxxxxxxx");
                            ModuleTrace.Level = traceLevel;

                            break;
                        }

                    default:
                        {
                            // Any other key, Q included, prints "->", so pressing Q prints "->"
                            // before the loop condition ends the loop.
                            Console.WriteLine("->");
                            break;
                        }
                }
                
            } while (key.Key != ConsoleKey.Q);

            // Q-Key => Quit
            return false;
        }

        /// <summary>
        /// Prints the key list shown at start and on H or Help.
        /// </summary>
        private static void WriteHelp()
        {
            Console.WriteLine("q => quit\nh => this help\ns => toggle start/stop\np => process data (memory)\nc => clean console window\nl => logging flags/settings\nx => TraceLandalia line with xxxxxxxxxxxxx");
        }
    }
}
