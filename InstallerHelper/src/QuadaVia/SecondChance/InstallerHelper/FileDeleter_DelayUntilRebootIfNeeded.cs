using System;
using System.IO;
using System.Reflection;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.Pinvoke;

namespace QuadaVia.SecondChance.InstallerHelper
{
    public class FileDeleter_DelayUntilRebootIfNeeded
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Deletes the file now, or, when it is in use, asks Windows to delete it at the next start.
        /// A file that does not exist is left alone.
        /// </summary>
        public void DeleteFile_DelayUntilRebootIfNeeded(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            try
            {
                File.Delete(filePath);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                bool scheduled = Kernel32Dll.NativeMethods.MoveFileEx(filePath, null, Kernel32Dll.NativeTypes.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                Logger.Information($"File '{filePath}' is in use; delete at reboot scheduled: {scheduled}.");
            }
        }
    }
}
