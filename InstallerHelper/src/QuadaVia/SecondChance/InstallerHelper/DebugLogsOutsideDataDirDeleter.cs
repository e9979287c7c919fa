/*
 * Deletes debug logs kept outside the data directory. It first removes the logs directory that
 * ExoticDirectories returns, then has IEAddOnDebugLogs delete the Internet Explorer add-on logs.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using Shared;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class DebugLogsOutsideDataDirDeleter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        /// <summary>
        /// The uninstall action calls this after the service and driver are stopped and before the
        /// data directory itself is deleted.
        /// </summary>
        public void TryDeleteDebugLogsOutsideDataDir ()
        {
            // The trailing separator is removed before the directory is deleted recursively.
            var directoryPath = DirectoryPathEndSeparator.TrimEnd (new ExoticDirectories().GetDataDir_Parent_LogsDir ());

            new BestEffortFileManagement().TryDeleteDirectoryRecursive (directoryPath);

            new IEAddOnDebugLogs().DeleteAll();

            Logger.Debug ("<<");
        }
    }
}
