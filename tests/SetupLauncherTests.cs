/*
 * Seeds product entries under the 32-bit view of the local machine's Uninstall key and checks how
 * the setup launcher reacts to them. Seed writes a display name and version under a product id.
 * Dispose deletes both test ids without failing when they are absent, and a test also calls it
 * midway to empty the registry before a last check. ConsoleOutputOf swaps Console.Out for a
 * StringWriter around an action and restores it even when the action throws.
 */
using Microsoft.Win32;
using QuadaVia.SecondChance.InstallerHandler;
using System;
using System.IO;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    /// <summary>
    /// The setup launcher reads the 32-bit uninstall entries of Mono's registry, seeded here.
    /// </summary>
    public class SetupLauncherTests : IDisposable
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string OurProductId = "{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}";
        private const string OldProductId = "{11111111-2222-3333-4444-555555555555}";

        private static void Seed(string productId, string displayName, string displayVersion)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = baseKey.CreateSubKey(UninstallKey + productId))
            {
                key.SetValue("DisplayName", displayName);
                key.SetValue("DisplayVersion", displayVersion);
            }
        }

        public void Dispose()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                baseKey.DeleteSubKeyTree(UninstallKey + OurProductId, false);
                baseKey.DeleteSubKeyTree(UninstallKey + OldProductId, false);
            }
        }

        private static string ConsoleOutputOf(Action action)
        {
            var previous = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }

        [Fact]
        public void InstalledProductStopsTheInstallationWhateverItsVersion()
        {
            // Any installed version stops the install, even one that does not parse. The display
            // name matches despite different letter case, and the message names the product and
            // its version.
            foreach (var installed in new[] { "2.5.0", "3.0.0.0", "4.0", "five" })
            {
                Seed(OurProductId, "QUADAVIA Second Chance", installed);

                var result = new Shared.StopProductInstallIfProductInstalled("QuadaVia Second Chance", "3.0.0.0").Do_ShouldInstallerStop();

                Assert.True(result.Bool, installed);
                Assert.Contains("QUADAVIA Second Chance " + installed, result.ErrorMessage);
            }
            // The message depends on the installed version against 3.0.0.0. An older one says
            // upgrading is unsupported, an equal one says nothing about upgrading, a newer one
            // mentions a downgrade, and an unparseable one is called not valid.
            Assert.Contains("we do not support upgrading", Run("2.5.0"));
            Assert.DoesNotContain("upgrading", Run("3.0.0.0"));
            Assert.Contains("downgrade", Run("4.0"));
            Assert.Contains("is not a valid version", Run("five"));

            // With both entries gone, nothing counts as installed and the install goes on.
            Dispose();
            Assert.False(new Shared.StopProductInstallIfProductInstalled("QuadaVia Second Chance", "3.0.0.0").Do_ShouldInstallerStop().Bool);
        }

        private static string Run(string installed)
        {
            Seed(OurProductId, "QuadaVia Second Chance", installed);
            return new Shared.StopProductInstallIfProductInstalled("QuadaVia Second Chance", "3.0.0.0").Do_ShouldInstallerStop().ErrorMessage;
        }

        [Fact]
        public void OlderVersionsAreUninstalledByTheirProductId()
        {
            // The 1.5 entry is removed by the first step. The entry whose name ends in 2, at
            // 2.5.0, is removed by the second step, being below 3.0.0.0. Each removal prints /X
            // with the product id and /qn.
            Seed(OldProductId, "QuadaVia Second Chance", "1.5");
            Seed(OurProductId, "QuadaVia Second Chance 2", "2.5.0");
            var detectAndUninstall = new AlreadyInstalledProduct_DetectAndUninstall("3.0.0.0");

            string output = ConsoleOutputOf(() =>
            {
                detectAndUninstall.UninstallProductVersionLessThanTwo();
                detectAndUninstall.UninstallProductVersionGreaterThanTwoButLessThanCurrentVersion();
            });
            Assert.Contains("[msiexec.exe stand-in] /X" + OldProductId + " /qn", output);
            Assert.Contains("[msiexec.exe stand-in] /X" + OurProductId + " /qn", output);
            // The removal takes the entries away, so the install goes on.
            Assert.False(new Shared.StopProductInstallIfProductInstalled("QuadaVia Second Chance", "3.0.0.0").Do_ShouldInstallerStop().Bool);

            Seed(OldProductId, "QuadaVia Second Chance", "2.0.0.0");
            Seed(OurProductId, "QuadaVia Second Chance 2", "3.0.0.0");
            output = ConsoleOutputOf(() =>
            {
                detectAndUninstall.UninstallProductVersionLessThanTwo();
                detectAndUninstall.UninstallProductVersionGreaterThanTwoButLessThanCurrentVersion();
            });
            Assert.DoesNotContain("msiexec.exe stand-in", output);
        }

        [Fact]
        public void MsiOptionsFromTheCommandLineNeedBothServerSettings()
        {
            var computer = new RemainingCommandLineForMsi_Computer();

            // SERVER_ADDRESSES and SERVER_PORT must both be present, and they match only in upper
            // case.
            Assert.True(computer.IsCorrectCommandLineForAgent(" /qn SERVER_ADDRESSES=127.0.0.1 SERVER_PORT=8080"));
            Assert.False(computer.IsCorrectCommandLineForAgent(" /qn SERVER_ADDRESSES=127.0.0.1"));
            Assert.False(computer.IsCorrectCommandLineForAgent(" /qn server_addresses=127.0.0.1 server_port=8080"));
        }
    }
}
