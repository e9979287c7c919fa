/*
 * Starts the downloaded installer quietly through cmd.exe, passing the license key and proxy as
 * installer properties, then ends the current process. The kit path comes from
 * InstallerKitInTempDirComputer. An ini entry can redirect it to another file in the same
 * directory. Both values have shell metacharacters stripped before they are placed on the command
 * line.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Common;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;

namespace QuadaVia.SecondChance.Updater
{
    internal class ProductUpgradeProcessLauncher
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void LaunchProductUpgradeProcess(string licenseKey, string proxyServerOrUnderscore)
        {
            Logger.Debug(">>");
            
            string pathOfFileWeDownloaded = new InstallerKitInTempDirComputer().GetInstallerKitInTempDir_FilePath();

            if (File.Exists(Common.TextFile.IniFilePath.AutoupdateParametersIni))
            {
                var iniFile = new Common.TextFile.IniFile(Common.TextFile.IniFilePath.AutoupdateParametersIni);

                // The alternative name is used only if that file already exists next to the
                // default kit. Otherwise the default path stays.
                string newInstallerKitName = iniFile.Read("NewInstallerKitName");
                if (!string.IsNullOrEmpty(newInstallerKitName))
                {
                    string pathOfFileWeDownloadedPossiblyNewName = Path.Combine(Path.GetDirectoryName(pathOfFileWeDownloaded), newInstallerKitName);
                    if (File.Exists(pathOfFileWeDownloadedPossiblyNewName))
                    {
                        pathOfFileWeDownloaded = pathOfFileWeDownloadedPossiblyNewName;
                    }
                }
            }

            // The text after /c starts and ends with an extra quote, which cmd strips so the
            // quoted kit path survives intact. Doubled quotes inside the ComponentArgs value embed
            // literal quotes around each property.
            string commandLine = "/c \"\"" + pathOfFileWeDownloaded + "\" /q /ComponentArgs \"" + Branding.ProductName_Normal + "\":\"PRODUCT_UPGRADE=\"\"1\"\" LICENSEKEY=\"\"" + RemoveCommandLineMetaCharacters(licenseKey) + "\"\" PROXYSERVER=\"\"" + RemoveCommandLineMetaCharacters(proxyServerOrUnderscore) + "\"\"\"\"";
            bool proceed = new Process()
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    FileName = "cmd.exe",
                    Arguments = commandLine // Use /c for debug /q for quiet.
                }
            }.Start();
            // Process.Start returns false when no new process was started.
            if (!proceed)
            {
                Logger.Error("Could not start product installer using command line '" + "cmd.exe " + commandLine + "'.");
            }

            Logger.Information("Successfully started product installer using command line '" + "cmd.exe " + commandLine + "'.");
            // Ends the updater with exit code 0, so the calls up through Install and Main never
            // return.
            Environment.Exit(0);
        }

        /// <summary>
        /// Returns null for null. The concatenation that uses the result then treats null as empty.
        /// </summary>
        private static string RemoveCommandLineMetaCharacters(string value)
        {
            if (value == null)
            {
                return null;
            }

            var builder = new StringBuilder(value.Length);
            foreach (char character in value)
            {
                // Characters found in this set are dropped. For example, "a&b%c" becomes "abc", so
                // the value cannot break out of its quotes or chain another cmd command.
                if ("\"&|<>^%".IndexOf(character) < 0)
                {
                    builder.Append(character);
                }
            }

            return builder.ToString();
        }
    }
}
