/*
 * Writes each trace entry to the console as one pipe-separated line, colored by its trace level.
 * Open, Close and Dispose do nothing, so Output works without any setup call.
 */
using System;
using System.Globalization;
using System.Text;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Core.Trace
{
    public sealed class LandaliaTraceConsoleListener : ITraceListener
    {
        public void Open()
        {
        }

        /// <summary>
        /// Outputs the entry to the console.
        /// </summary>
        public void Output(TraceEntry entry)
        {
            if (entry == null) { return; }
            var sb = new StringBuilder();
            // The line holds local time with milliseconds, the thread id padded to four digits,
            // the module id padded to two, and the numeric level. A bracketed status code follows
            // only when it is not Good, and then the message.
            sb.Append($"{entry.Timestamp.ToLocalTime().ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture)}");
            sb.Append($"|{entry.ThreadId:0000}");
            sb.Append($"|{entry.ModuleId:00}");
            sb.Append($"|{(int)entry.Level}");
            sb.Append($"|{((entry.StatusCode != StatusCodes.Good) ? $"[{entry.StatusCode}] " : "")}");
            if (entry.Args == null || entry.Args.Length == 0)
            {
                sb.Append(entry.Message);
            }
            else
            {
                try
                {
                    // The message is used as a composite format string over Args. An unbalanced
                    // brace or a placeholder index beyond Args throws FormatException.
                    sb.AppendFormat(CultureInfo.InvariantCulture, entry.Message, entry.Args);
                }
                catch (FormatException ex)
                {
                    // The warning goes out as its own console line before the entry, which then
                    // shows the raw message in quotes with the arguments joined by commas.
                    Console.WriteLine("### The following Trace Message is not well formatted! " + ex.Message);
                    sb.Append("'" + entry.Message + "' (" + string.Join(",", entry.Args) + ")");
                }
            }
            if (entry.Exception != null)
            {
                sb.Append("|" + entry.Exception.GetType().Name);
                sb.Append("|" + entry.Exception.Message);
            }
            // The color is restored in finally, so a failing write does not leave the console in
            // the entry's color.
            var currentTextColor = Console.ForegroundColor;
            try
            {
                SetForegroundColor(entry);
                Console.WriteLine(sb.ToString());
            }
            finally
            {
                Console.ForegroundColor = currentTextColor;
            }
        }


        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private static void SetForegroundColor(TraceEntry entry)
        {
            // Levels not listed keep whatever color the console already has.
            switch (entry.Level)
            {
                case TraceLevel.Error:
                    Console.ForegroundColor = ConsoleColor.Red;
                    break;
                case TraceLevel.Warning:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    break;
                case TraceLevel.ProgramFlow:
                case TraceLevel.Data:
                    Console.ForegroundColor = ConsoleColor.Gray;
                    break;
            }
        }
    }
}
