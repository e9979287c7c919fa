using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace QuadaVia.SecondChance.Logging
{
    /// <summary>
    /// Writes a minidump of a process (0: this process) beside the log file, through dbghelp.dll.
    /// </summary>
    public class ProcessMemoryDumper
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(typeof(ProcessMemoryDumper));

        /// <summary>
        /// This is the MINIDUMP_TYPE value for a full-memory dump, so the file can be as large as
        /// the process's memory.
        /// </summary>
        private const int MiniDumpWithFullMemory = 2;

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int processId, SafeHandle hFile, int dumpType,
                                                     IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        public void CreateMemoryDump(int processId)
        {
            try
            {
                // 0 means this process. An id with no running process throws, and the catch below
                // logs that as a warning.
                using (Process process = processId == 0 ? Process.GetCurrentProcess() : Process.GetProcessById(processId))
                {
                    // The name holds the process name, the id and a timestamp to the second. A
                    // second dump of the same process within that second overwrites the first,
                    // because of FileMode.Create.
                    string dumpFilePath = Path.Combine(LogBackendStore.CurrentDirectory,
                                                       process.ProcessName + "_" + process.Id + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".dmp");
                    using (FileStream dumpFile = new FileStream(dumpFilePath, FileMode.Create))
                    {
                        // A false result is only logged, and the file created above stays in
                        // place.
                        bool written = MiniDumpWriteDump(process.Handle, process.Id, dumpFile.SafeFileHandle, MiniDumpWithFullMemory,
                                                         IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                        Logger.Information("Memory dump '" + dumpFilePath + "' written: " + written + ".");
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Warning("Memory dump failed.", exception);
            }
        }
    }
}
