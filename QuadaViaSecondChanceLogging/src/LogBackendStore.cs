using System;
using System.Diagnostics;
using System.IO;

namespace QuadaVia.SecondChance.Logging
{
    /// <summary>
    /// Holds the directory of the process's log file; until SetDirectory is called, the file lies
    /// beside the running exe. The file is named after the process.
    /// </summary>
    public class LogBackendStore
    {
        private static readonly object FileLock = new object();
        private static string directory = AppDomain.CurrentDomain.BaseDirectory;

        internal static string CurrentDirectory => directory;

        public void SetDirectory(string directoryPath)
        {
            lock (FileLock)
            {
                directory = directoryPath;
            }
        }

        internal static void Append(string text)
        {
            lock (FileLock)
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    File.AppendAllText(Path.Combine(directory, Process.GetCurrentProcess().ProcessName + ".log"), text);
                }
                catch (Exception)
                {
                    // A log line that cannot be written must not stop the program.
                }
            }
        }
    }
}
