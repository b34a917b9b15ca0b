/*
 * Runs the console command loop once the server is up. In a service session it returns true at
 * once without reading input. In an interactive session it reads keys without echo and runs the
 * matching command, such as start/stop, status output, trace settings or reconfiguration. Q ends
 * the loop and the method returns false, so the caller can tell a service run from a user quit.
 */
using TorteRen.Core.ConsoleLogic;
using TorteRen.Core.Trace;
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Starter.Application
{
    internal static class UserInteraction
    {
        public static bool ProcessUserInput(NormeTra.UaServer.ServerManager server)
        {
            // A service has no console to read from, so the method returns without waiting.
            if (!Environment.UserInteractive)
            {
                RunTimetrace.Info("Application ran as service");
                return true;
            }

            RunTimetrace.Info("Application ran as UserInteractive => wait for input");

            WriteHelp();

            ConsoleKeyInfo cki;
            do
            {
                // Passing true keeps the pressed key from being echoed to the console.
                cki = Console.ReadKey(true);

                switch (cki.Key)
                {
                    case ConsoleKey.Help:
                    case ConsoleKey.H:
                        WriteHelp();
                        break;

                    case ConsoleKey.S:

                        // Chooses Stop or Start from Program.IsStarted, so repeated S presses
                        // alternate between the two.
                        if (Program.IsStarted)
                        {
                            RunTimetrace.Info("--- console cmd: Stop() ---");
                            Program.Stop();
                        }
                        else
                        {
                            RunTimetrace.Info("--- console cmd: Start() ---");
                            Program.Start();
                        }
                        break;

                    case ConsoleKey.P:
                        ConsoleLogic.WriteSystemStatus();
                        break;

                    case ConsoleKey.T:
                        ConsoleLogic.WriteSystemClockResolution();
                        break;

                    case ConsoleKey.L:
                        ConsoleLogic.SetTraceLevel();
                        break;

                    case ConsoleKey.C:
                    case ConsoleKey.Clear:
                        Console.Clear();
                        break;

                    case ConsoleKey.R:
                        RunTimetrace.Info("---- reconfig start by console ----");
                        // Reconfiguration goes through a server stop with a localized reason; the
                        // loop keeps running afterwards.
                        server.Stop(3, new LocalizedText("I/O Drivers Reconfiguration"), true);
                        break;

                    case ConsoleKey.X:
                        // Raising the level to ProgramFlow makes sure the marker line is written.
                        // The earlier level is then put back.
                        TraceLevel previous = RunTimetrace.Level;
                        RunTimetrace.Level = TraceLevel.ProgramFlow;
                        RunTimetrace.Info("xxxxxxxxxxxxxxxxxxxxxxxx");
                        RunTimetrace.Level = previous;
                        break;

                    // Q has no case of its own, so it also prints "->" before the loop condition
                    // ends the loop.
                    default:
                        Console.WriteLine("->");
                        break;
                }
            } while (cki.Key != ConsoleKey.Q);

            return false;
        }

        private static void WriteHelp()
        {
            Console.WriteLine("q => quit\n" +
                              "h => this help\n" +
                              "s => toggle start/stop\n" +
                              "p => process data (memory)\n" +
                              "t => timer resolution (clock)\n" +
                              "c => clean console window\n" +
                              "r => reconfig\n" +
                              "l => logging flags/settings\n" +
                              "x => TraceServer line with xxxxxxxxxxxxx");
        }
    }
}
