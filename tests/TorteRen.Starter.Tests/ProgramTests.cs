/*
 * Runs the built program under the Unix script command, which gives it a terminal, then types s, s
 * and q five seconds apart on its input. It strips terminal escape sequences from the collected
 * output and expects two licence messages, a Stop command logged before a Start command, and no
 * start failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TorteRen.Starter.Tests
{
    /// The program as shipped, run on a terminal (script gives it one): Main stops at the licence check.
    public class ProgramTests
    {
        [Fact]
        public void AsShipped_TheProgramReportsTheMissingLicence_AndItsSKeyTogglesStopAndStart()
        {
            string program = Path.Combine(AppContext.BaseDirectory, "TorteRen.Starter.dll");
            ProcessStartInfo start = new ProcessStartInfo("script", $"-qfec \"dotnet '{program}'\" /dev/null")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (Process process = Process.Start(start)!)
            {
                string output = "";
                // Standard output is drained on its own thread while the keys are written, so a
                // full pipe cannot block the program.
                Thread reader = new Thread(() => output = process.StandardOutput.ReadToEnd());
                reader.Start();
                foreach (char key in "ssq")
                {
                    Thread.Sleep(TimeSpan.FromSeconds(5));
                    process.StandardInput.Write(key);
                    process.StandardInput.Flush();
                }

                Assert.True(process.WaitForExit(60000), "the program did not end on q");
                reader.Join();
                // This removes CSI escape sequences and the ESC = and ESC > keypad sequences that
                // the terminal output carries.
                output = Regex.Replace(output, "\x1b\\[[0-9;?]*[A-Za-z=>]|\x1b[=>]", "");

                // One message comes from the launch and one from the Start sent by the second s.
                Assert.Equal(2, Regex.Matches(output, "The application license was not found").Count);
                Assert.Matches("(?s)console cmd: Stop\\(\\).*console cmd: Start\\(\\)", output);
                Assert.DoesNotContain("Failed to start server", output);
            }
        }
    }
}
