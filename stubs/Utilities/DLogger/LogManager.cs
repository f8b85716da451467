// Stand-in for the DLogger logging library: a thread-safe logger appending to Documents/torsaFen/torsaFen.log.
using System;
using System.IO;
using System.Threading;

namespace DLogger
{
    public interface ILogger
    {
        void Debug(string message, Exception ex = null);
        void Info(string message, Exception ex = null);
        void Warning(string message, Exception ex = null);
        void Error(string message, Exception ex = null);
        /// <summary>How many errors were logged since the program started.</summary>
        int GetErrorCount();
        /// <summary>Deletes the log file.</summary>
        void ClearLog();
    }

    public static class LogManager
    {
        static readonly FileLogger logger = new FileLogger();

        /// <summary>The program's logger; never null and never throws.</summary>
        public static ILogger GetLogger() { return logger; }

        class FileLogger : ILogger
        {
            readonly object sync = new object();
            int errors;

            string FileName { get { return Path.Combine(Utilities.Settings.GetDataDirectory(), "torsaFen.log"); } }

            public void Debug(string message, Exception ex = null) { Write("DEBUG", message, ex); }
            public void Info(string message, Exception ex = null) { Write("INFO", message, ex); }
            public void Warning(string message, Exception ex = null) { Write("WARN", message, ex); }
            public void Error(string message, Exception ex = null) { Interlocked.Increment(ref errors); Write("ERROR", message, ex); }

            public int GetErrorCount() { return errors; }

            public void ClearLog() { lock (sync) File.Delete(FileName); }

            void Write(string level, string message, Exception ex)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} [{2}] {3}{4}{5}", DateTime.Now, level,
                    Thread.CurrentThread.ManagedThreadId, message, ex == null ? "" : Environment.NewLine, ex);
                try { lock (sync) File.AppendAllText(FileName, line + Environment.NewLine); }
                catch (IOException) { } // logging must never take the program down
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
