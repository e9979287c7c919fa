/*
 * Builds the installer kit's path as the branded installer file name inside the user's temp
 * directory.
 */
using System.IO;
using QuadaVia.SecondChance.BrandingNS;

namespace QuadaVia.SecondChance.Updater
{
    internal class InstallerKitInTempDirComputer
    {
        public string GetInstallerKitInTempDir_FilePath()
        {
            return Path.Combine(Path.GetTempPath(), Branding.InstallerExeShortFileName);
        }
    }
}
