/*
 * Starts the updater executable found in the INSTALLDIR product directory, not this process's
 * directory, through cmd.exe /c with its quoted path and no further arguments.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Common;
using Shared;
using System.IO;

namespace QuadaVia.SecondChance.OpManager
{
    class UpdaterExeProcessLauncher
    {
        private const string UpdaterExe = "quadavia.secondchance.updater.exe";

        public void RunUpdaterProcess()
        {
            string commandLine_PathOfExeFile = Path.Combine
                (
                    new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR),
                    UpdaterExe
                );
            string commandLine_FullArgs = @"cmd.exe /c """ + commandLine_PathOfExeFile + @""" ";
            new CommandLineProcessStarter().StartCommandLineStartingWithCmdexe(commandLine_FullArgs);
        }
    }
}
