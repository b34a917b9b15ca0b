// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the controller's trace, driven by the
// variables $TRACE (NAME[], CONFIG[], MODE, STATE) and $TRACE_FOLDER[]. Setting MODE to #T_START starts a trace: its
// STATE is #T_WAIT until the trigger (MODE #T_TRIGGER, or one second after the start), #TRIGGERED while it records
// the measured axis positions ($AXIS_ACT_MEAS) ten times a second for one second, #T_WRITING while it writes the trace
// files NAME_1.dat (name, configuration, channels, samples) and NAME_1.r64 (the samples as 64-bit reals) into the
// folder $TRACE_FOLDER[] of its trace folder, then #T_END. MODE #T_STOP ends a waiting trace without files and a
// triggered one early with them. The trace folder is named by the environment variable CROSS3KRC_TRACE (default:
// Log/Trace/Traces beside the KRC folder, as in the server's shipped data root).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerTrace
    {
        public const string FolderVariable = "CROSS3KRC_TRACE";
        private const int TriggerTime = 1000, RecordTime = 1000, SamplePeriod = 100;
        private static readonly string[] Channels = { "A1", "A2", "A3", "A4", "A5", "A6" };
        private static readonly object Gate = new object();
        private static Task running = Task.CompletedTask;

        public static string Folder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetDirectoryName(ControllerFiles.Root), "Log", "Trace", "Traces") : Path.GetFullPath(folder);
            }
        }

        /// <summary>MODE was set: #T_START starts a trace unless one runs.</summary>
        public static void ModeSet()
        {
            lock (Gate)
            {
                if (Mode() == "#T_START" && running.IsCompleted)
                {
                    running = Task.Run(Run);
                }
            }
        }

        private static void Run()
        {
            State("#T_WAIT");
            var waiting = Stopwatch.StartNew();
            while (Mode() == "#T_START" && waiting.ElapsedMilliseconds < TriggerTime)
            {
                Thread.Sleep(20);
            }

            if (Mode() == "#T_STOP")
            {
                State("#T_END");
                return;
            }

            State("#TRIGGERED");
            var samples = new List<double[]>();
            var recording = Stopwatch.StartNew();
            while (Mode() != "#T_STOP" && recording.ElapsedMilliseconds < RecordTime)
            {
                samples.Add(Channels.Select(axis => double.Parse(ControllerVariables.Read(null, "$AXIS_ACT_MEAS." + axis), System.Globalization.CultureInfo.InvariantCulture)).ToArray());
                Thread.Sleep(SamplePeriod);
            }

            State("#T_WRITING");
            var name = Text(ControllerVariables.Read(null, "$TRACE.NAME[]"));
            var folder = Path.Combine(Folder, Text(ControllerVariables.Read(null, "$TRACE_FOLDER[]")));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, name + "_1.dat"), new[]
            {
                "NAME=" + name, "CONFIG=" + Text(ControllerVariables.Read(null, "$TRACE.CONFIG[]")), "CHANNELS=" + string.Join(";", Channels),
                "SAMPLES=" + samples.Count, "SAMPLE_PERIOD_MS=" + SamplePeriod
            });
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name + "_1.r64"))))
            {
                samples.SelectMany(sample => sample).ToList().ForEach(writer.Write);
            }

            State("#T_END");
        }

        private static string Mode() => ControllerVariables.Read(null, "$TRACE.MODE").Trim().ToUpperInvariant();

        private static void State(string state) => ControllerVariables.Write(null, "$TRACE.STATE", state);

        /// <summary>The text of a KRL string literal ("NAME'H0'"): character codes 'Hxx' resolved, cut at the first NUL.</summary>
        private static string Text(string literal) =>
            Regex.Replace(literal.Trim().Trim('"'), @"'H([0-9A-F]{1,2})'", match => ((char)Convert.ToInt32(match.Groups[1].Value, 16)).ToString(), RegexOptions.IgnoreCase)
                .Split('\0')[0].Trim();
    }
}
