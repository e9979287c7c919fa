/*
 * Checks the update service for a newer product build, downloads the installer kit into the temp
 * directory, and then hands it to ProductUpgradeProcessLauncher unless the run is a dry run. Main
 * drives the flow: it loads the config cache, calls CheckAndDownload, and calls Install only when
 * a download succeeded. An optional parameters ini file can override the server's version before
 * the comparison. CheckAndDownload and Install find the kit through the same temp path from
 * InstallerKitInTempDirComputer.
 */
using System;
using System.IO;
using System.Reflection;
using QuadaVia.SecondChance.Common.TextFile;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using Shared;

namespace QuadaVia.SecondChance.Updater
{
    internal class AutoupdaterProgram
    {
        // Fields
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// When true, the update is still checked and downloaded, but Install is skipped.
        /// </summary>
        private readonly bool dryRun;

        // Methods
        public AutoupdaterProgram(bool dryRun)
        {
            this.dryRun = dryRun;
        }

        public int Main()
        {
            // Must run before Install, which reads the license key and proxy from this cache.
            KB4UCConfigCache.Instance.Initialize();

            CheckAndDownload(out bool wasDownloaded);
            if (wasDownloaded && !dryRun)
            {
                Install();
            }

            // Only reached when nothing is launched, because a launched upgrade ends the process
            // with Environment.Exit.
            return 0;
        }

        public void CheckAndDownload(out bool wasDownloaded)
        {
            wasDownloaded = false;

            WebResult webResult = new ApiAccess().ApiCall(ApiAccess.ApiType.UpdateInfo, string.Empty);
            if (webResult.IsError)
            {
                Logger.Error($"Unable to check for updates... - '{webResult.Message}'.");
            }
            else
            {
                var result = (UpdateReply)webResult.Data;
                // The reply goes through EncryptForLogging before it reaches the debug log.
                Logger.Debug($"UpdateReply '{new EncryptionForConfigurationFile().EncryptForLogging(ToStringConverter.ToStringForLogging<object>(result))}'.");

                try
                {
                    // Only the first package is used. An empty list leaves wasDownloaded false,
                    // and a null list throws into the catch below.
                    if (result.available_packages.Length > 0)
                    {
                        if (File.Exists(IniFilePath.AutoupdateParametersIni))
                        {
                            var iniFile = new IniFile(IniFilePath.AutoupdateParametersIni);

                            // A non-empty value from the ini replaces the server's version for the
                            // first package before any comparison.
                            string productVersionOnQuadaviaServer = iniFile.Read("ProductVersionOnQuadaviaServer");
                            if (!string.IsNullOrEmpty(productVersionOnQuadaviaServer))
                            {
                                result.available_packages[0].semver = productVersionOnQuadaviaServer;
                            }
                        }

                        var versionOfInstalledProduct = new VersionOfProduct().GetVersionOfProduct();
                        var majorMinorBuildOfInstalledProduct = $"{versionOfInstalledProduct.Major}.{versionOfInstalledProduct.Minor}.{versionOfInstalledProduct.Build}";
                        if (result.available_packages[0].semver != majorMinorBuildOfInstalledProduct)
                        {
                            // A malformed version string throws here and is handled by the catch
                            // below.
                            var versionOfUpdate = new Version(result.available_packages[0].semver);
                            Logger.Information($"versionOfInstalledProduct '{versionOfInstalledProduct}' versionOfUpdate '{versionOfUpdate}'.");
                            if (versionOfUpdate <= versionOfInstalledProduct)
                            {
                                Logger.Information($"A newer version of the product is installed '{versionOfInstalledProduct}'. Than the version of the update '{versionOfUpdate}'.");
                            }
                            else if (versionOfUpdate <= new Version("2.0.0"))
                            {
                                Logger.Information($"The update '{versionOfUpdate}' is old.");
                            }
                            else
                            {
                                // Download
                                var webDownloader = new WebDownloader();

                                // The kit goes to the same temp path that Install and the launcher
                                // later read.
                                if (webDownloader.DownloadFileTo(result.available_packages[0].url, new InstallerKitInTempDirComputer().GetInstallerKitInTempDir_FilePath()))
                                {
                                    Logger.Information($"Downloaded upgrade from '{versionOfInstalledProduct}' to '{versionOfUpdate}'.");
                                    wasDownloaded = true;
                                }
                                else
                                {
                                    Logger.Information("Download of update failed.");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Error retrieving from KeyWest.", ex);
                }
            }

            Logger.Debug($"<< wasDownloaded {wasDownloaded}");
        } // CheckAndDownload End

        private void Install()
        {
            Logger.Debug(">>");

            // The kit is checked again here because Install reads it by path, not by a value
            // passed from CheckAndDownload.
            string pathOfFileWeDownloaded = new InstallerKitInTempDirComputer().GetInstallerKitInTempDir_FilePath();

            if (!File.Exists(pathOfFileWeDownloaded))
            {
                Logger.Error($"Installer kit '{pathOfFileWeDownloaded}' does not exist.");
                return;
            }


            // The placeholder "_" is sent when the proxy is null or at most three characters long.
            // For example, "abc" becomes "_".
            var proxyServerOrUnderscore = "_";
            if (KB4UCConfigCache.Instance.Config.ClientProxyUrl != null &&
                KB4UCConfigCache.Instance.Config.ClientProxyUrl.Length > 3)
            {
                proxyServerOrUnderscore = KB4UCConfigCache.Instance.Config.ClientProxyUrl;
            }

            new ProductUpgradeProcessLauncher().LaunchProductUpgradeProcess(KB4UCConfigCache.Instance.Config.LicenseKey, proxyServerOrUnderscore);
        }
    } // class AutoupdaterProgram
} // Namespace QuadaVia.SecondChance.Updater
