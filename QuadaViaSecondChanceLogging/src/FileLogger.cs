using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Threading;

namespace QuadaVia.SecondChance.Logging
{
    /// <summary>
    /// Writes one line per call, with time, thread, level and the caller's type, to the log file
    /// that LogBackendStore points at.
    /// </summary>
    class FileLogger : ILogger
    {
        private readonly string typeName;

        public FileLogger(string typeName)
        {
            this.typeName = typeName;
        }

        public void Debug(string message) => Write("DEBUG", message, null);

        public void Information(string message) => Write("INFO", message, null);

        public void Warning(string message) => Write("WARN", message, null);

        public void Warning(string message, Exception exc) => Write("WARN", message, exc);

        public void Error(string message, Exception exc = null) => Write("ERROR", message, exc);

        private void Write(string level, string message, Exception exc)
        {
            // The order is time to the millisecond, thread id, level, type name, " - ", message. A
            // test looks for "ERROR <type> - <message>", so keep that order.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3} - {4}",
                                        DateTime.Now,
                                        Thread.CurrentThread.ManagedThreadId,
                                        level,
                                        typeName,
                                        message);
            if (exc != null)
            {
                // The exception's ToString goes on the following lines, so its type, message and
                // stack trace sit under the entry.
                line += Environment.NewLine + exc;
            }
            // There is one Append per entry, and the trailing newline ends the entry's last line.
            LogBackendStore.Append(line + Environment.NewLine);
        }
    }
}
