using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace NormeTra.UaBase
{
    #region TraceEntry Class
    /// <summary>
    /// Stores the values being traced.
    /// </summary>
    public class TraceEntry
    {
        /// <summary>
        /// The Time the event occured.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The id of the process.
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// The unique identifier for the thread.
        /// </summary>
        public int ThreadId { get; set; }

        /// <summary>
        /// The unique identifier for the module.
        /// </summary>
        public int ModuleId { get; set; }

        /// <summary>
        /// The importance level of the trace.
        /// </summary>
        public TraceLevel Level { get; set; }

        /// <summary>
        /// A status code associated with the trace.
        /// </summary>
        public StatusCode StatusCode { get; set; }

        /// <summary>
        /// An exception associated with the trace.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// A format string for the trace.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The list of format arguments to use when formatting the message.
        /// </summary>
        public object[] Args { get; set; }
    }
    #endregion

    #region TraceConsoleListener Class
    /// <summary>
    /// Writes trace entries to the console.
    /// </summary>
    public class TraceConsoleListener : ITraceListener, IDisposable
    {
        #region ITraceListener Members
        /// <summary>
        /// Gets or sets the format to use for timestamps.
        /// </summary>
        /// <value>The format for timestamps.</value>
        public string TimestampFormat { get; set; }
        /// <summary>
        /// Opens the listener.
        /// </summary>
        public void Open()
        {
        }

        /// <summary>
        /// Trace to the Console, but with the same format as Trace base (when TraceFileListener is configured, TraceConsoleListener can directly replaced 
        /// to observe any trace output from Console).
        /// </summary>
        /// <param name="entry">The entry.</param>
        public void Output(TraceEntry entry)
        {
            // NOTE: Default format used by TraceFileListener.
            StringBuilder str = new StringBuilder();

            // Timestamps are always shown in local time here, while the file listener converts
            // only when LocalTime is set.
            str.Append(entry.Timestamp.ToLocalTime().ToString(TimestampFormat));
            str.Append("|");
            // The "0000" and "00" formats pad with zeros only; ids with more digits are written in
            // full and widen the column.
            str.Append(entry.ThreadId.ToString("0000"));
            str.Append("|");
            str.Append(entry.ModuleId.ToString("00"));
            str.Append("|");
            str.Append((int)entry.Level);
            str.Append("|");

            // The status code is added in brackets only when it is nonzero, so ordinary messages
            // carry no status prefix.
            if (entry.StatusCode != 0)
            {
                str.Append("[");
                str.Append(entry.StatusCode);
                str.Append("] ");
            }

            // Args are formatted only when there are some, so a message holding literal braces but
            // no args is written unchanged.
            if (entry.Args == null || entry.Args.Length == 0)
            {
                str.Append(entry.Message);
            }
            else
            {
                // Arguments are formatted with the invariant culture so numbers and dates look the
                // same whatever the machine's locale.
                str.AppendFormat(CultureInfo.InvariantCulture, entry.Message, entry.Args);
            }

            // Only the exception's type name and message are written; the stack trace and inner
            // exceptions are left out.
            if (entry.Exception != null)
            {
                str.Append("|");
                str.Append(entry.Exception.GetType().Name);
                str.Append("|");
                str.Append(entry.Exception.Message);
            }

            // Trace.WriteLine sends the line to System.Diagnostics listeners, not straight to the
            // console.
            System.Diagnostics.Trace.WriteLine(str.ToString());
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Nothing is held by this class, but the standard dispose pattern lets subclasses
            // release their own resources.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
    #endregion
}
