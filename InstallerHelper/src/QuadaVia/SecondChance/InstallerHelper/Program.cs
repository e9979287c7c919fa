/*
 * Entry point that hides the console window unless --AllowConsoleWindow is given, runs one action
 * chosen from the command line, and returns its exit code. Install is checked first, so a command
 * line containing both --Install and --Uninstall installs. Only the install branch sets a nonzero
 * code in Run; the other branches yield 0 unless they throw, in which case Main keeps its default
 * of 1.
 */
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class Program
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        [STAThread]
        static int Main ()
        {
            // Starts at 1 so an exception from Run, caught below, ends the process with exit code
            // 1.
            var result = 1;

            // The outer catch lets Main still return result even if hiding the console or logging
            // fails.
            try
                {
                if (! Environment.CommandLine.Contains ("--AllowConsoleWindow"))
                {
                    new Shared.ConsoleWindowHider().HideConsoleWindow();
                }

                Logger.Information ($">> '{Environment.CommandLine }'");

                try
                {
                    result = new Program().Run();
                }
                catch (Exception exception)
                {
                    Console.WriteLine (exception);
                    Logger.Error ("Unhandled exception.", exception);
                }

                Logger.Information ($"<< '{Environment.CommandLine}' result {result}");
            }
            catch (Exception)
            {
            }

            return result;
        }

        int Run()
        {
            var result = 0;

            // Registered before any action runs, so assembly load failures during the actions
            // reach the redirect handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler (Shared.AssemblyBindingRedirect.CurrentDomain_AssemblyResolve);

            var commandLineOfProgram = new CommandLineOfProgram (Environment.CommandLine);

            if (commandLineOfProgram.Is_Install ())
            {
                // IsSilent is also true when a license key or --ProductUpgrade "1" is given, so
                // those installs show the console again, where errors are written instead of shown
                // in message boxes.
                if (commandLineOfProgram.IsSilent())
                {
                    /* Show the console window that we have hidden before.
                     */
                    new Shared.ConsoleWindowHider().ShowConsoleWindow();
                }

                result = new ProductInstallOP ().ActionForCommandLineInstall () ? 0 : 1;
            }
            else if (Environment.CommandLine.Contains ("--UpdateX86Files"))
            {
                new ActionForCommandLineParameter().ActionForCommandLineParameter_UpdateX86Files();
            }
            else if (commandLineOfProgram.Is_Uninstall())
            {
                new ActionForCommandLineParameter().ActionForCommandLineParameter_Uninstall();
            }
            else if (commandLineOfProgram.Is_StopOpmanagerexe())
            {
                new ActionForCommandLineParameter().ActionForCommandLineParameter_StopOpmanagerexe();
            }

            Logger.Information ($"<< {result}");
            return result;
        }
    }
}
