using System;
using System.Reflection;
using System.Windows.Forms;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class ProductInstallOP
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        /// <returns>
        /// True = successfully installed
        /// False = not successfully installed
        /// </returns>
        public bool ActionForCommandLineInstall ()
        {
            var success = false;

            Logger.Debug (">>");

            /* It is suspected that Windows likes to eat the scheduled task
             * between the installer shuts down and the restart.
             * Therefore this is the workaround to remove this suspected scheduled task.
             * The behavior is reliable. When the installer task exists then it is triggered
             * at next start, regardless if the installation was successful or not.
             * Therefore we do not need error handling there.
             */
            new Workaround_RunInstallerAtWindowsStart ().DeleteScheduledTaskIfNeeded();

            // This runs before any proxy or license file is written into the data directory.
            DataDirAndEveryoneFullAccess.DataDir_AddEveryoneFullControl();

            var commandLineOfProgram = new CommandLineOfProgram (Environment.CommandLine);

            var proxyServerFromCommandLine = commandLineOfProgram.GetProxyServer ();
            // The backup proxy is used only when the command line gives none and this is a product
            // upgrade. On a fresh install a leftover backup proxy is ignored.
            var proxyServerFromBackupDataDir = new DataDirAndState ().GetProxyServerFromDataBakDir ();

            Logger.Debug ($"Proxy server from command line '{proxyServerFromCommandLine}'. Proxy server from <DataDir>.bak '{proxyServerFromBackupDataDir}'.");

            string proxyServer = null;

            if (! string.IsNullOrEmpty (proxyServerFromCommandLine))
            {
                proxyServer = proxyServerFromCommandLine;
            }
            else if (string.IsNullOrEmpty(proxyServerFromCommandLine) && commandLineOfProgram.Is_ProductUpgrade() && ! string.IsNullOrEmpty(proxyServerFromBackupDataDir))
            {
                /* The situation may exist that InstallerHelper.exe is not started
                 * with the command line that includes the proxy server e.g.
                 * because a product upgrade is done and the end user only
                 * starts the EXE file and does not provide a proxy option.
                 * This is the reason why we save the proxy server into
                 * the X.bak directory in this case.
                 * This is the reason why can use the saved proxy server.
                 * Yes - this is a bit unsatisfactory because it a special case.
                 * Such special cases make the software more complex.
                 */

                proxyServer = proxyServerFromBackupDataDir;
            }

            if (! string.IsNullOrEmpty(proxyServer))
            {
                // Passing null as the storage file name writes to the store's own default location
                // and not to the backup directory.
                new ProxyServerStore (filePath: null).Write (proxyServer);
            }

            var licenseKeyFromCommandLine = commandLineOfProgram.GetLicenseKey ();
            var licenseKeyFromBackupDataDir = new DataDirAndState().GetLicenseKeyFromDataBakDir ();

            Logger.Debug ($"License key from command line given '{!string.IsNullOrEmpty (licenseKeyFromCommandLine)}'. License key from <DataDir>.bak given '{!string.IsNullOrEmpty (licenseKeyFromBackupDataDir)}'.");

            string licenseKeyToUse = null;

            // A key on the command line always wins over the backed-up one. Otherwise the
            // backed-up key is offered as the default in the input box.
            if (!string.IsNullOrEmpty (licenseKeyFromCommandLine))
            {
                licenseKeyToUse = licenseKeyFromCommandLine;
            }
            else
            {
                licenseKeyToUse = licenseKeyFromBackupDataDir;
                if (! commandLineOfProgram.IsSilent ())
                {
                    // InputBox returns an empty string when cancelled, and an empty key skips
                    // validation and leads to the error message below.
                    licenseKeyToUse = Microsoft.VisualBasic.Interaction.InputBox ("Please enter your license key:", Branding.MessageBoxTitle, licenseKeyToUse);
                    Logger.Debug ("User has given a license key.");
                }
            }

            var licenseKeyValidated = false;

            if (!string.IsNullOrEmpty (licenseKeyToUse))
            {
                new OperationalInitializer ().InitializeOperational_ValidateLicenseKey (licenseKeyToUse, out licenseKeyValidated);

                if (!licenseKeyValidated && ! commandLineOfProgram.IsSilent())
                {
                    // The user gets at most three attempts in total: the first validation plus 2
                    // retries. The retry boxes start empty.
                    var noRetriesExceptFirstTime = 2;
                    for (var retryCounter = 0; retryCounter < noRetriesExceptFirstTime; retryCounter++)
                    {
                        licenseKeyToUse = Microsoft.VisualBasic.Interaction.InputBox ($"Could not validate the license key '{licenseKeyToUse}'. Please enter your license key:", Branding.MessageBoxTitle);
                        Logger.Debug ("User has given a license key.");

                        if (!string.IsNullOrEmpty (licenseKeyToUse))
                        {
                            new OperationalInitializer ().InitializeOperational_ValidateLicenseKey (licenseKeyToUse, out licenseKeyValidated);

                            if (licenseKeyValidated)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            {
                if (! licenseKeyValidated)
                {
                    /* This error message is also given when the license key is correct
                     * but the server has temporarily a problem.
                     */
                    string errorMessage = $"Error! Could not validate the license key '{licenseKeyToUse}'." + Environment.NewLine + Environment.NewLine
                        + "Possible reasons: The license key is not correct or could not connect to the QuadaVia server."
                        + Environment.NewLine + Environment.NewLine
                        + "Possible solution: Make sure you are connected to the internet. Run the installer again and provide a correct license key.";

                    if (! commandLineOfProgram.IsSilent())
                    {
                        MessageBox.Show (errorMessage, Branding.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        new Shared.ConsoleQuoteMessageBoxQuote ().Show_DoNotWait(errorMessage);
                    }

                    Logger.Error ("Showed message box: could not validate the license key.");
                }

                if (licenseKeyValidated)
                {
                    // The backup is deleted only after a successful validation, so a failed
                    // attempt keeps the saved key and proxy for the next run.
                    new DataDirAndState ().DeleteDataBakDir ();
                }
            }

            var kernelModuleFailed = false;

            if (licenseKeyValidated)
            {
                // From here on licenseKeyValidated is reused as the "everything so far succeeded"
                // flag. Each later step runs only if all earlier ones passed.
                licenseKeyValidated = new WindowsKernelDriverInstaller().Install();

                if (! licenseKeyValidated)
                {
                    Logger.Error ("Could not install the Windows kernel module.");

                    kernelModuleFailed = true;
                }
            }

            if (licenseKeyValidated)
            {
                licenseKeyValidated = new WindowsKernelDriverInstaller().Start();

                if (! licenseKeyValidated)
                {
                    Logger.Error ("Could not start the Windows kernel module.");

                    kernelModuleFailed = true;
                }
            }

            // A driver that failed to install or start is uninstalled again, so no half-installed
            // driver stays behind. Failures of this rollback are only logged.
            if (kernelModuleFailed)
            {
                try
                {
                    new WindowsKernelDriverInstaller().Uninstall();
                }
                catch (Exception exception)
                {
                    Logger.Error ("[AcknowledgedException]. Installation has failed.", exception);
                }

                /* Realistically this error message will only happen during manual testing.
                 * Because a setup action does not exist on other systems.
                 */
                string errorMessage = "Error! Could not install the kernel driver." + Environment.NewLine + Environment.NewLine
                    + "Possible solution: Please restart your system. Then run the installer again.";

                if (! commandLineOfProgram.IsSilent())
                {
                    MessageBox.Show (errorMessage, Branding.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    new Shared.ConsoleQuoteMessageBoxQuote ().Show_DoNotWait(errorMessage);
                }

                Logger.Error ($"Showed message box '{errorMessage}'.");
            }

            // The result is decided right after the driver steps. Failures of the add-on, the
            // service or the OpManager start below are only logged and do not change the return
            // value.
            if (licenseKeyValidated)
            {
                /* Do this if the kernel module has been successfully installed.
                 * Otherwise we have to roll back the state
                 * which we do not want to implement.
                 */
                success = true;
            }

            if (licenseKeyValidated)
            {
                licenseKeyValidated = new IEAddOnInstaller().Install();

                if (! licenseKeyValidated)
                {
                    Logger.Error ("Could not install the Internet Explorer add-on.");
                }
            }

            if (licenseKeyValidated)
            {
                licenseKeyValidated = new WindowsService_ServiceController().Start();

                if (! licenseKeyValidated)
                {
                    Logger.Error ("Could not start the Windows service.");
                }
            }

            if (licenseKeyValidated)
            {
                new OpManagerStarter().Start();
            }

            Logger.Debug ($"<< '{success}'");
            return success;
        }
    }
}
