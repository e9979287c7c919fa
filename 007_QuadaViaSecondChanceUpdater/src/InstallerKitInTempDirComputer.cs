using System.IO;

namespace QuadaVia.SecondChance.Updater
{
    internal class InstallerKitInTempDirComputer
    {
        public string GetInstallerKitInTempDir_FilePath()
        {
            return Path.Combine(Path.GetTempPath(), "SecondChanceSetup.exe");
        }
    }
}
