using System.IO;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class DataDirAndState
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        public string GetDataDirBakDirectoryPath ()
        {
            var ProductPaths = new ProductPaths ();

            /* A directory name that ends with "." can cause problems:
             * You can not delete it with the Explorer.
             * Initiative: I rely on the fact that the DataDir directory path ends with no."
             */
            var BackupDataDirDirectoryName = (ProductPaths.GetDirectoryPath (ProductPathSymbolicName.DATADIR)).TrimEnd (Path.DirectorySeparatorChar) + ".bak";

            return BackupDataDirDirectoryName;
        }

        /// <summary>
        /// Do not use this function when we are in a product upgrade operation.
        /// </summary>
        public void BeforeUninstall_BackupState ()
        {
            var BackupDataDirDirectoryName = GetDataDirBakDirectoryPath();

            Shared.BestEffortFileManagement bestEffortFileManagement = new Shared.BestEffortFileManagement();

            // Any older backup is removed first, so the backup only ever holds files from this
            // uninstall.
            bestEffortFileManagement.TryDeleteDirectoryRecursive (BackupDataDirDirectoryName);

            System.IO.Directory.CreateDirectory (BackupDataDirDirectoryName);

            string FileNameOfLicenseKey = new ProductPaths ().GetFilePath ("license.txt");

            // A missing license file is only logged. The backup directory is still created and the
            // proxy file is still checked.
            if (!System.IO.File.Exists (FileNameOfLicenseKey))
            {
                Logger.Error ($"File '{FileNameOfLicenseKey}' does not exist. Product does not have state.");
            }
            else
            {
                System.IO.File.Copy (FileNameOfLicenseKey, Path.Combine (BackupDataDirDirectoryName, "license.txt"), overwrite: true);
            }

            string FileNameOfProxyServer = new ProductPaths ().GetFilePath ("proxy.txt");

            // The proxy file is optional, so its absence is not logged as an error.
            if (System.IO.File.Exists (FileNameOfProxyServer))
            {
                Logger.Information ($"File '{FileNameOfProxyServer}' exists.");
                System.IO.File.Copy (FileNameOfProxyServer, Path.Combine (BackupDataDirDirectoryName, "proxy.txt"), overwrite: true);
            }
        }

        public void DeleteDataBakDir ()
        {
            var BackupDataDirDirectoryName = GetDataDirBakDirectoryPath ();

            // The backup is deleted only after a license key has been validated on install, so a
            // failed install keeps it for the next attempt.
            if (System.IO.Directory.Exists (BackupDataDirDirectoryName))
            {
                Shared.BestEffortFileManagement bestEffortFileManagement = new Shared.BestEffortFileManagement();

                bestEffortFileManagement.TryDeleteDirectoryRecursive (BackupDataDirDirectoryName);
            }
        }

        public string GetLicenseKeyFromDataBakDir ()
        {
            string LicenseKey = string.Empty;

            LicenseKey = new LicenseKeyStore (System.IO.Path.Combine (GetDataDirBakDirectoryPath(), "license.txt")).Read ();

            // Only whether a key was found is logged, never the key itself.
            Logger.Debug ($"<< license key found '{!string.IsNullOrEmpty (LicenseKey)}'");
            return LicenseKey;
        }

        public string GetProxyServerFromDataBakDir ()
        {
            string ProxyServer = string.Empty;

            ProxyServer = new ProxyServerStore (System.IO.Path.Combine (GetDataDirBakDirectoryPath(), "proxy.txt")).Read();

            Logger.Debug ($"<< '{ProxyServer}'");
            return ProxyServer;
        }
    }
}
