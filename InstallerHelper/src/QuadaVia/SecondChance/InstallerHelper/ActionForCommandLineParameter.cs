/*
 * Holds the actions that Program.Run dispatches for the --UpdateX86Files, --Uninstall and
 * --StopOpmanagerexe switches. On a 32-bit OS, the x86 update copies every file from the "x86"
 * subdirectory of this module's directory up into that directory, and any exception is logged and
 * swallowed. Uninstall runs fixed steps in order while a self-killing watchdog runs.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class ActionForCommandLineParameter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        public void ActionForCommandLineParameter_UpdateX86Files ()
        {
            try
                {
                Logger.Debug (">>");

                if (Environment.Is64BitOperatingSystem)
                {
                    Logger.Information ($"This is a 64 bit OS.");
                }
                else
                {
                    Logger.Information ($"This is not a 64 bit OS. Updating x86 files.");

                    // If the x86 subdirectory is missing, GetFiles throws; the catch below logs it
                    // and the method returns normally, so Run still reports 0.
                    foreach (var fileNameWithDir in Directory.GetFiles (Path.Combine (new Shared.DirectoryOfThisModule ().GetDirectoryOfThisModule (), "x86"), "*.*"))
                    {
                        if (string.IsNullOrWhiteSpace (fileNameWithDir)) continue;

                        // Overwrite is true, so an existing file of the same name is replaced
                        // instead of causing an IOException on a repeated run.
                        File.Copy (fileNameWithDir, Path.Combine (new Shared.DirectoryOfThisModule ().GetDirectoryOfThisModule (), Path.GetFileName (fileNameWithDir)), true);
                    }

                    Logger.Information ($"Successfully updated x86 files.");
                }
            }
            catch (Exception exception)
            {
                Logger.Error (string.Empty, exception);
            }
        }

        public void ActionForCommandLineParameter_Uninstall ()
        {
            Logger.Debug (">>");

            // If a step below throws, Stop is skipped, but Dispose still runs when the using block
            // exits.
            using (var watchdog = new Watchdog_SelfKiller (300000))
            {
                /* There has been "InstallerHelper.exe has stopped working" errors
                 * when running this code with the command line parameter --Uninstall.
                 * Therefore insert a watchdog that terminates this process
                 * when the code hangs.
                 */

                watchdog.Start ();

                new IEAddOnInstaller ().Uninstall ();
                // The license and proxy files are copied to DataDir.bak before DataDir is deleted
                // on the last step; otherwise a later install could not read them back.
                new DataDirAndState ().BeforeUninstall_BackupState ();
                new ProductUninstallOP ().StopServiceStopProcessesUninstallDriver ();
                new DebugLogsOutsideDataDirDeleter ().TryDeleteDebugLogsOutsideDataDir ();
                // DataDir is removed only after the service, processes and driver were stopped in
                // the step above.
                new Shared.BestEffortFileManagement ().TryDeleteDirectoryRecursive (new ProductPaths ().GetDirectoryPath (ProductPathSymbolicName.DATADIR));

                watchdog.Stop ();
            }
        }

        public void ActionForCommandLineParameter_StopOpmanagerexe ()
        {
            Logger.Debug (">>");

            new OpManagerStarter ().Stop ();

            Logger.Debug ("<<");
        }
    }
}
