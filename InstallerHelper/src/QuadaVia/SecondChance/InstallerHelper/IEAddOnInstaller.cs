/*
 * Registers and unregisters the browser add-on DLLs in INSTALLDIR by running regsvr32 silently
 * through cmd.exe. On a 64-bit OS, both the 64-bit DLL and the plain DLL are processed. Only the
 * plain DLL's result is returned; the 64-bit result is logged inside the helper and then
 * discarded. Install and Uninstall mirror each other and differ only in regsvr32's /u switch.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using Shared;
using System;
using System.IO;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// Cares about the Internet Explorer add-on.
    /// Also known as Browser Helper Object.
    /// </summary>
    class IEAddOnInstaller
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        public bool Install ()
        {
            var success = false;

            Logger.Debug (">>");

            if (Environment.Is64BitOperatingSystem)
            {
                // The return value is ignored, so a failed 64-bit registration does not make
                // Install return false.
                Regsvr32_RegisterOneFile (ProductFileName.Ieaddon64Dll);
            }

            success = Regsvr32_RegisterOneFile (ProductFileName.IeaddonDll);

            Logger.Debug ($"<< '{success}'");
            return success;
        }

        /// <param name="fileName">Only the file name without the directory path.</param>
        public bool Regsvr32_RegisterOneFile (string fileName)
        {
            var success = false;

            Logger.Debug ($">> '{fileName}'");

            string pathRegsvr32 = Path.Combine (Environment.SystemDirectory, "regsvr32.exe");
            string fileNameDLL = Path.Combine (new ProductPaths().GetDirectoryPath (ProductPathSymbolicName.INSTALLDIR), fileName);

            // With regsvr32 at C:\Windows\system32\regsvr32.exe and the DLL at C:\App\a.dll, this
            // builds cmd.exe /c ""C:\Windows\system32\regsvr32.exe" /s "C:\App\a.dll"". The outer
            // quote pair lets cmd.exe keep the inner quotes around both paths, which may contain
            // spaces; /s suppresses regsvr32's dialogs.
            var commandLine = "cmd.exe /c \"\"" + pathRegsvr32 + "\" /s \"" + fileNameDLL + "\"\"";

            // Success means exit status 0 from cmd.exe, which passes on regsvr32's exit code as
            // the last command it ran.
            success = (new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine).ExitStatus == 0);

            Logger.Debug ($"<< '{fileName}' '{success}'");
            return success;
        }

        public bool Uninstall ()
        {
            var success = false;

            Logger.Debug (">>");

            if (Environment.Is64BitOperatingSystem)
            {
                // As in Install, a failed 64-bit unregistration does not affect the returned
                // result.
                Regsvr32_UnregisterOneFile (ProductFileName.Ieaddon64Dll);
            }

            success = Regsvr32_UnregisterOneFile (ProductFileName.IeaddonDll);

            Logger.Debug ($"<< '{success}'");
            return success;
        }

        /// <param name="fileName">Only the file name without the directory path.</param>
        public bool Regsvr32_UnregisterOneFile (string fileName)
        {
            var success = false;

            Logger.Debug ($">> '{fileName}'");

            string pathRegsvr32 = Path.Combine (Environment.SystemDirectory, "regsvr32.exe");
            string fileNameDLL = Path.Combine (new ProductPaths().GetDirectoryPath (ProductPathSymbolicName.INSTALLDIR), fileName);

            // Same command as in Regsvr32_RegisterOneFile, with /u added so regsvr32 unregisters
            // the DLL.
            var commandLine = "cmd.exe /c \"\"" + pathRegsvr32 + "\" /u /s \"" + fileNameDLL + "\"\"";

            success = (new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine).ExitStatus == 0);

            Logger.Debug ($"<< '{fileName}' '{success}'");
            return success;
        }
    }
}
