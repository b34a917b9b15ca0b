using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Implements a trace listenter that writes to a text file.
    /// </summary>
    public sealed class TraceFileListener : ITraceListener, IDisposable
    {
        #region ITraceListener Members
        /// <summary>
        /// The path to the log file.
        /// </summary>
        public string LogFilePath { get; set; }

        /// <summary>
        /// The maximum number of log file backups.
        /// </summary>
        public byte MaxLogFileBackups { get; set; }

        /// <summary>
        /// The maximum number of entries written to a single log file before a new log file is written.
        /// </summary>
        public uint MaxEntriesPerLog { get; set; }

        /// <summary>
        /// Indicates that logging performance is more important than the cost of writing to disk.
        /// </summary>
        public bool FastTrace { get; set; }
    
        /// <summary>
        /// Indicates if the local time should be used.
        /// </summary>
        public bool LocalTime { get; set; }
    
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
            // The lock is reentrant, so taking it here and again inside Initialize does not
            // deadlock on the same thread.
            lock (m_lock) Initialize();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Opens the listener.
        /// </summary>
        private void Initialize()
        {
            lock (m_lock)
            {
                // Any open stream is released before rotating, because the current log file is
                // about to be copied and deleted.
                Close();

                // rotate the log file.
                if (File.Exists(LogFilePath))
                {
                    string path = LogFilePath;

                    // The ".log.txt" suffix is removed so backups keep the same base name. For
                    // example, "app.log.txt" becomes "app.2024-..." and then ".log.txt" again.
                    if (path.EndsWith(".log.txt"))
                    {
                        path = path.Substring(0, path.Length - ".log.txt".Length);
                    }

                    string backupFilePath = path + "." + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss.fff") + ".log.txt";

                    // Two rotations within the same millisecond would produce the same name;
                    // waiting until the clock moves on gives a unique backup name.
                    while (File.Exists(backupFilePath))
                    {
                        Thread.Sleep(100);
                        backupFilePath = path + "." + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss.fff") + ".log.txt";
                    }

                    // The file is copied rather than moved, so the original can still be deleted
                    // on its own afterwards, or left in place if deleting fails.
                    File.Copy(LogFilePath, backupFilePath);

                    try
                    {
                        File.Delete(LogFilePath);
                    }
                    catch (Exception)
                    {
                        // If the old file cannot be deleted, logging moves to a new file named
                        // "base (n).log.txt", and this listener then keeps writing to that new
                        // path.
                        path = LogFilePath;

                        if (path.EndsWith(".log.txt"))
                        {
                            path = path.Substring(0, path.Length - ".log.txt".Length);
                        }

                        int ii = 1;

                        while (File.Exists(LogFilePath))
                        {
                            Thread.Sleep(100);
                            LogFilePath = path + " (" + ii++ + ").log.txt";
                        }
                    }

                    FileInfo log = new FileInfo(LogFilePath);
                    // The filter matches every file that starts with the base name, so the live
                    // log and numbered variants are counted along with the backups.
                    string filter = Path.GetFileName(path) + "*.*";
                    List<string> backups = new List<string>();

                    foreach (FileInfo backup in log.Directory.GetFiles(filter))
                    {
                        backups.Add(backup.FullName);
                    }

                    // Sorting by full path orders the timestamped names from oldest to newest, so
                    // removing index 0 discards the oldest one first.
                    backups.Sort();

                    // Only MaxLogFileBackups files are kept. If it is 0, every matching file is
                    // removed. A failed delete is still dropped from the count.
                    while (backups.Count > MaxLogFileBackups)
                    {
                        try
                        {
                            File.Delete(backups[0]);
                        }
                        catch (Exception)
                        {
                        }

                        backups.RemoveAt(0);
                    }
                }
                
                m_logFile = new FileInfo(LogFilePath);

                if (!m_logFile.Directory.Exists)
                {
                    Directory.CreateDirectory(m_logFile.DirectoryName);
                }
                
                // FileMode.Create truncates the file. FileShare.Read lets other processes read the
                // log while it is being written.
                m_ostrm = m_logFile.Open(FileMode.Create, FileAccess.Write, FileShare.Read);
                m_writer = new StreamWriter(m_ostrm);

                // write header
                StringBuilder str = new StringBuilder();
                str.Append("Timestamp");
                str.Append("|");
                str.Append("ThreadId");
                str.Append("|");
                str.Append("ModuleId");
                str.Append("|");
                str.Append("TraceLevel");
                str.Append("|");
                str.Append("Message");
                str.Append("|");
                str.Append("Exception");
        
                m_writer.WriteLine(str.ToString());

                // write blank line
                m_writer.WriteLine(string.Empty);
                m_writer.Flush();

                // disable writing to file if fast mode selected.
                if (!FastTrace)
                {
                    // When FastTrace is off, the file is closed after every write and reopened in
                    // Output, which is slower but leaves it unlocked between entries.
                    Close();
                }

                // The count is reset before the preamble entries are written, so those entries
                // count toward the new file's limit.
                m_count = 0;
                
                // write a first line with debug options used
                TraceEntry firstentry = new TraceEntry();
                firstentry.Timestamp = DateTime.UtcNow;
                firstentry.ThreadId = Thread.CurrentThread.ManagedThreadId;
                firstentry.ModuleId = 0;
                firstentry.Level = TraceLevel.None;
                firstentry.Message = "Log created at " + DateTime.UtcNow +" with TraceLevel " + TraceBase.DefaultLevel;
                Output(firstentry);
                // When no entry assembly is available, as in some hosts, the assembly holding
                // NodeId is reported instead.
                Assembly entry = PlatformUtils.GetEntryAssembly();

                if (entry == null)
                {
                    entry = PlatformUtils.GetAssembly(typeof(NodeId));
                }

                string name = (entry != null)?entry.FullName:"null";

                firstentry = new TraceEntry();
                firstentry.Timestamp = DateTime.UtcNow;
                firstentry.ThreadId = Thread.CurrentThread.ManagedThreadId;
                firstentry.ModuleId = 0;
                firstentry.Level = TraceLevel.None;
                firstentry.Message = "Entry Assembly: " + name;
                Output(firstentry);

                entry = PlatformUtils.GetAssembly(GetType());
                name = (entry != null)?entry.FullName:"null";

                firstentry = new TraceEntry();
                firstentry.Timestamp = DateTime.UtcNow;
                firstentry.ThreadId = Thread.CurrentThread.ManagedThreadId;
                firstentry.ModuleId = 0;
                firstentry.Level = TraceLevel.None;
                firstentry.Message = "Stack Assembly: " + name;
                Output(firstentry);
            }

            // write a line for each known module
            foreach (TraceEntry entry in TraceBase.GetKnownModules())
            {
                // This loop runs outside the lock and calls Output on each module. Output takes
                // the lock itself for every entry.
                this.Output(entry);
            }
        }

        /// <summary>
        /// Writes a trace entry to the log file.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public void Output(TraceEntry entry)
        {
            lock (m_lock)
            {
                // format message.
                StringBuilder str = new StringBuilder();
                // Timestamps are written exactly as stored unless LocalTime is set; entries
                // created here hold UTC.
                if (LocalTime)
                {
                    str.Append(entry.Timestamp.ToLocalTime().ToString(TimestampFormat));
                }
                else
                {
                    str.Append(entry.Timestamp.ToString(TimestampFormat));
                }
                str.Append("|");
                str.Append(entry.ThreadId.ToString("0000"));
                str.Append("|");
                str.Append(entry.ModuleId.ToString("00"));
                str.Append("|");
                str.Append((int)entry.Level);
                str.Append("|");

                if (entry.StatusCode != 0)
                {
                    str.Append("[");
                    str.Append(entry.StatusCode);
                    str.Append("] ");
                }

                if (entry.Args == null || entry.Args.Length == 0)
                {
                    str.Append(entry.Message);
                }
                else
                {
                    str.AppendFormat(CultureInfo.InvariantCulture, entry.Message, entry.Args);
                }

                if (entry.Exception != null)
                {
                    str.Append("|");
                    str.Append(entry.Exception.GetType().Name);
                    str.Append("|");
                    str.Append(entry.Exception.Message);
                }

                // write cached data.
                try
                {
                    if (!FastTrace)
                    {
                        // When not in fast mode, each write opens the file in append mode; the
                        // finally block closes it again, even if the write throws.
                        m_ostrm = m_logFile.Open(FileMode.Append, FileAccess.Write, FileShare.Read);
                        m_writer = new StreamWriter(m_ostrm);
                    }

                    m_writer.WriteLine(str.ToString());
                    m_writer.Flush();
                }
                finally
                {
                    if (!FastTrace)
                    {
                        Close();
                    }
                }

                m_count++;

                // check if a new log file needs to be created.
                if (m_count >= 100)
                {
                    if (MaxEntriesPerLog > 0 && m_count >= MaxEntriesPerLog)
                    {
                        // Initialize is called while this method holds the lock; the lock is
                        // reentrant, so the same thread can take it again.
                        Initialize();
                    }
                }
            }
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            lock (m_lock)
            {
                if (m_writer != null)
                {
                    // The writer is disposed before the stream. Disposing it also closes the
                    // stream, so the separate Close call that follows does no further harm.
                    m_writer.Dispose();
                    m_writer = null;
                }

                if (m_ostrm != null)
                {
                    m_ostrm.Close();
                    m_ostrm = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Close runs at most once; a second call to Dispose does nothing.
            if (!m_disposed)
            {
                Close();
            }

            m_disposed = true;
        }

        /// <summary>
        /// An object used to synchronize access to the listener.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// A flag indicating if the object is disposed.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Describes the log file being written.
        /// </summary>
        private FileInfo m_logFile;

        /// <summary>
        /// The stream to which the log file is written.
        /// </summary>
        private Stream m_ostrm;

        /// <summary>
        /// The text writer used to write the log file.
        /// </summary>
        private TextWriter m_writer;

        /// <summary>
        /// The number of trace entries written to the current log file.
        /// </summary>
        private int m_count;
    }
}
