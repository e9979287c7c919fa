/*
 * Checks that the updater downloads an installer kit from the server's kits folder only when the
 * kit is newer than the installed version. Kits named 3.0.0 and 2.5.0 are not fetched, while 3.1.0
 * is. It also checks that a dry run of the full program downloads the kit and returns 0.
 */
using QuadaVia.SecondChance.Updater;
using System.IO;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void UpdaterDownloadsOnlyAKitNewerThanTheInstalledVersionAndADryRunStartsNone()
        {
            using (var server = new ApiServerStandIn())
            {
                string downloadedKit = new InstallerKitInTempDirComputer().GetInstallerKitInTempDir_FilePath();
                // Each kit holds its version as its content and is deleted after the check, so
                // only one kit is offered at a time. Deleting the downloaded file first means its
                // absence proves nothing came down.
                foreach (var version in new[] { "3.0.0", "2.5.0" })
                {
                    File.Delete(downloadedKit);
                    File.WriteAllText(Path.Combine(server.KitsFolder, $"SecondChanceSetup-{version}.exe"), version);

                    new AutoupdaterProgram(dryRun: false).CheckAndDownload(out bool wasDownloaded);

                    Assert.False(wasDownloaded, version);
                    Assert.False(File.Exists(downloadedKit), version);
                    File.Delete(Path.Combine(server.KitsFolder, $"SecondChanceSetup-{version}.exe"));
                }

                File.WriteAllText(Path.Combine(server.KitsFolder, "SecondChanceSetup-3.1.0.exe"), "kit 3.1.0");
                new AutoupdaterProgram(dryRun: false).CheckAndDownload(out bool newerWasDownloaded);

                Assert.True(newerWasDownloaded);
                Assert.Equal("kit 3.1.0", File.ReadAllText(downloadedKit));

                // A dry run downloads the kit too; starting it would end this process (Environment.Exit).
                File.Delete(downloadedKit);
                Assert.Equal(0, new AutoupdaterProgram(dryRun: true).Main());
                Assert.Equal("kit 3.1.0", File.ReadAllText(downloadedKit));
            }
        }
    }
}
