/*
 * Tests the installer helper's command-line parsing, its install and uninstall steps and its
 * registry writer. These act on the machine's real data folder, its .bak folder and
 * HKEY_LOCAL_MACHINE. The install test runs the helper as a separate process under Mono against an
 * ApiServerStandIn. Because that server's constructor redirected this process's data folder, the
 * test clears the redirect so both processes read the machine's config. It points that config at
 * the server and restores the old address and port afterwards.
 */
using Microsoft.Win32;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.InstallerHelper;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    /// <summary>
    /// The installer helper works on the machine's own data folder (DATADIR) and its .bak sibling.
    /// </summary>
    public class InstallerHelperTests
    {
        /// <summary>
        /// Computed once and shared by every test here.
        /// </summary>
        private static readonly string BackupDirectory = new DataDirAndState().GetDataDirBakDirectoryPath();

        [Fact]
        public void CommandLineGivesKeyAndProxyWithUnderscoreAsEmpty()
        {
            // An underscore alone as a value reads as empty, while an underscore inside a value,
            // as in proxy_1, stays. A ProductUpgrade of "1" makes the run silent even without
            // --IsSilent.
            var upgrade = new CommandLineOfProgram("helper.exe --Install --LicenseKey \"K-1\" --ProxyServer \"_\" --ProductUpgrade \"1\"");
            Assert.True(upgrade.Is_Install());
            Assert.Equal("K-1", upgrade.GetLicenseKey());
            Assert.Equal(string.Empty, upgrade.GetProxyServer());
            Assert.True(upgrade.Is_ProductUpgrade());
            Assert.True(upgrade.IsSilent());

            var interactive = new CommandLineOfProgram("helper.exe --Install --LicenseKey \"_\" --ProxyServer \"http://proxy_1:8080\"");
            Assert.Equal(string.Empty, interactive.GetLicenseKey());
            Assert.Equal("http://proxy_1:8080", interactive.GetProxyServer());
            Assert.False(interactive.IsSilent());
            // --IsSilent alone also makes the run silent, and a ProductUpgrade of "0" does not
            // count as an upgrade.
            Assert.True(new CommandLineOfProgram("helper.exe --Install --IsSilent").IsSilent());
            Assert.False(new CommandLineOfProgram("helper.exe --Install --ProductUpgrade \"0\"").Is_ProductUpgrade());
            Assert.True(new CommandLineOfProgram("helper.exe --Uninstall").Is_Uninstall());
            Assert.True(new CommandLineOfProgram("helper.exe --StopOpmanagerexe").Is_StopOpmanagerexe());
        }

        [Fact]
        public void InstallWithARefusedKeyFailsAndKeepsTheBackup()
        {
            using (var server = new ApiServerStandIn())
            {
                // The helper is its own process and reads the machine's config, so that config
                // points at the stand-in too. The key keeps its quotes, as the MSI passes them.
                DataDirAndEveryoneFullAccess.InstallDir_ForTests = null;
                // Now that the redirect is cleared, Initialize reloads the machine's config. The
                // old address and port are kept so they can be written back after the helper
                // exits.
                KB4UCConfigCache.Instance.Initialize();
                var config = KB4UCConfigCache.Instance.Config;
                string apiBaseUrl = config.ApiBaseURL, apiPort = config.ApiPort;
                config.ApiBaseURL = "127.0.0.1";
                config.ApiPort = server.Port.ToString();
                KB4UCConfigCache.Instance.Save();
                Directory.CreateDirectory(BackupDirectory);
                // A known old key in the backup shows whether the failed install leaves the backup
                // untouched.
                File.WriteAllText(Path.Combine(BackupDirectory, "license.txt"), "OLD-KEY");

                string helper = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "quadavia.secondchance.installerhelper.exe");
                // The helper receives the key inside escaped quotes. The error output names
                // 'REFUSED' without them, which shows the helper strips the quotes.
                var process = Process.Start(new ProcessStartInfo("mono", $"\"{helper}\" --Install --LicenseKey \\\"REFUSED\\\" --ProxyServer \\\"_\\\" --IsSilent")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                });
                // Standard error is read to the end before WaitForExit, so a full pipe cannot
                // stall the helper while this process waits.
                string errorOutput = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The config is restored before the asserts, so a failing assert still leaves the
                // machine's config as it was.
                config.ApiBaseURL = apiBaseUrl;
                config.ApiPort = apiPort;
                KB4UCConfigCache.Instance.Save();

                Assert.Equal(1, process.ExitCode);
                Assert.Contains("Could not validate the license key 'REFUSED'", errorOutput);
                Assert.Equal("OLD-KEY", File.ReadAllText(Path.Combine(BackupDirectory, "license.txt")));
            }
        }

        [Fact]
        public void UninstallBacksUpLicenseAndProxy()
        {
            var paths = new ProductPaths();
            // License and proxy files go into the real DATADIR, and a stale file goes into the
            // backup. After the call, the backup holds only the two current files.
            Directory.CreateDirectory(paths.GetDirectoryPath(ProductPathSymbolicName.DATADIR));
            File.WriteAllText(paths.GetFilePath(ProductFileName.LicenseTxt), "KEY-TO-KEEP");
            File.WriteAllText(paths.GetFilePath(ProductFileName.ProxyTxt), "http://proxy:3128");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(BackupDirectory).FullName, "stale.txt"), "old");

            new DataDirAndState().BeforeUninstall_BackupState();

            Assert.Equal("KEY-TO-KEEP", File.ReadAllText(Path.Combine(BackupDirectory, "license.txt")));
            Assert.Equal("http://proxy:3128", File.ReadAllText(Path.Combine(BackupDirectory, "proxy.txt")));
            Assert.False(File.Exists(Path.Combine(BackupDirectory, "stale.txt")));
            File.Delete(paths.GetFilePath(ProductFileName.ProxyTxt));
        }

        [Fact]
        public void RegistryOneLinersWriteDwordsInHexAndStrings()
        {
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\QuadaViaTest\Driver";
            var oneLiners = new WindowsRegistryOneLiners();

            // The format is key path, backslash, value name, '=', then either dword: with a hex
            // number (1a becomes 26) or a quoted string whose backslashes are kept as written.
            oneLiners.Write(key + @"\LogLevel=dword:1a");
            oneLiners.Write(key + @"\LogPathMonitor=""C:\ProgramData\QuadaVia\Logs""");

            Assert.Equal(26, Registry.GetValue(key, "LogLevel", null));
            Assert.Equal(@"C:\ProgramData\QuadaVia\Logs", Registry.GetValue(key, "LogPathMonitor", null));
            // Removes the whole test key tree so later runs start without it.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\QuadaViaTest");
        }
    }
}
