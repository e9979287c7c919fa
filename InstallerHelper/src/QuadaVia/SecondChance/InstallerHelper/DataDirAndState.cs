/*
 * Keeps the license key and proxy server across an uninstall and reinstall by copying them into a
 * sibling directory named like DataDir with ".bak" appended. Uninstall calls
 * BeforeUninstall_BackupState. Install later reads both values back through LicenseKeyStore and
 * ProxyServerStore, and removes the directory with DeleteDataBakDir once a license key has
 * validated. Each method recomputes the path from ProductPaths, so they agree only while DATADIR
 * resolves the same way.
 */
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

        /// <summary>
        /// The trailing separator is trimmed first: for a DataDir of "C:\Data\" the result is
        /// "C:\Data.bak", not "C:\Data\.bak" inside DataDir itself.
        /// </summary>
        public string GetDataDirBakDirectoryPath ()
        {
            /* A directory name that ends with "." can cause problems:
             * You can not delete it with the Explorer.
             * Initiative: I rely on the fact that the DataDir directory path ends with no."
             */
            return new ProductPaths ().GetDirectoryPath (ProductPathSymbolicName.DATADIR).TrimEnd (Path.DirectorySeparatorChar) + ".bak";
        }

        /// <summary>
        /// Do not use this function when we are in a product upgrade operation.
        /// </summary>
        public void BeforeUninstall_BackupState ()
        {
            var backupDataDirDirectoryName = GetDataDirBakDirectoryPath();

            Shared.BestEffortFileManagement bestEffortFileManagement = new Shared.BestEffortFileManagement();

            // An earlier backup is removed first so stale files from a previous uninstall do not
            // survive; the delete is best effort, and CreateDirectory also succeeds if the
            // directory is still there.
            bestEffortFileManagement.TryDeleteDirectoryRecursive (backupDataDirDirectoryName);

            System.IO.Directory.CreateDirectory (backupDataDirDirectoryName);

            string fileNameOfLicenseKey = new ProductPaths ().GetFilePath (ProductFileName.LicenseTxt);

            // A missing license file is logged as an error but does not stop the method; the proxy
            // file is still backed up.
            if (!System.IO.File.Exists (fileNameOfLicenseKey))
            {
                Logger.Error ($"File '{fileNameOfLicenseKey}' does not exist. Product does not have state.");
            }
            else
            {
                // Overwrite is true because the best-effort delete above may have left the old
                // copy in place.
                System.IO.File.Copy (fileNameOfLicenseKey, Path.Combine (backupDataDirDirectoryName, ProductFileName.LicenseTxt), overwrite: true);
            }

            string fileNameOfProxyServer = new ProductPaths ().GetFilePath (ProductFileName.ProxyTxt);

            // The proxy file is optional, so its absence is not logged.
            if (System.IO.File.Exists (fileNameOfProxyServer))
            {
                Logger.Information ($"File '{fileNameOfProxyServer}' exists.");
                System.IO.File.Copy (fileNameOfProxyServer, Path.Combine (backupDataDirDirectoryName, ProductFileName.ProxyTxt), overwrite: true);
            }
        }

        public void DeleteDataBakDir ()
        {
            var backupDataDirDirectoryName = GetDataDirBakDirectoryPath ();

            if (System.IO.Directory.Exists (backupDataDirDirectoryName))
            {
                Shared.BestEffortFileManagement bestEffortFileManagement = new Shared.BestEffortFileManagement();

                bestEffortFileManagement.TryDeleteDirectoryRecursive (backupDataDirDirectoryName);
            }
        }

        public string GetLicenseKeyFromDataBakDir ()
        {
            string licenseKey = new LicenseKeyStore (System.IO.Path.Combine (GetDataDirBakDirectoryPath(), ProductFileName.LicenseTxt)).Read ();

            // Only whether a key was found is logged, not the key itself.
            Logger.Debug ($"<< license key found '{!string.IsNullOrEmpty (licenseKey)}'");
            return licenseKey;
        }

        public string GetProxyServerFromDataBakDir ()
        {
            string proxyServer = new ProxyServerStore (System.IO.Path.Combine (GetDataDirBakDirectoryPath(), ProductFileName.ProxyTxt)).Read();

            Logger.Debug ($"<< '{proxyServer}'");
            return proxyServer;
        }
    }
}
