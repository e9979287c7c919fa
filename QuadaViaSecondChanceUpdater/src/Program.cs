/*
 * Entry point of the updater. Main logs the command line, calls Run inside a catch that logs any
 * exception, and returns Run's result as the exit code. Run either prints usage or passes control
 * to AutoupdaterProgram, telling it whether --DryRun appears anywhere in the command line.
 */
using System;
using System.IO;
using System.Reflection;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Shared;

namespace QuadaVia.SecondChance.Updater
{
    internal class Program
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Methods
        private static int Main()
        {
            // An exception thrown by Run is only logged and leaves this at 0. It becomes 1 only
            // when the logging itself throws.
            int result = 0;

            try
            {
                Logger.Information($">> '{Environment.CommandLine}'");

                try
                {
                    result = new Program().Run();
                }
                catch (Exception ex)
                {
                    Logger.Error("Unhandled exception.", ex);
                }
                
                Logger.Information($"<< '{Environment.CommandLine}' result {result}");
            }
            catch (Exception)
            {
                result = 1;
            }

            return result;
        }

        private int Run()
        {
            int result = 0;

            string commandLine = Environment.CommandLine;
            // These are plain substring tests on the raw command line. "-h" counts only at the
            // very end: "upd.exe -h" shows usage, but "upd.exe -h --DryRun" runs the updater.
            if (commandLine.Contains("/?") || commandLine.Contains("--help") || commandLine.EndsWith(" -h"))
            {
                Usage();
            }
            else
            {
                result = new AutoupdaterProgram(commandLine.Contains("--DryRun")).Main();
            }

            return result;
        }

        private void Usage()
        {
            Console.WriteLine(Path.GetFileName(new ExecutableOfThisProcess().GetFullPathOfExecutableOfThisProcess()) + "\r\n\r\n--help | -h - Shows usage.\r\n--DryRun\r\n");
        }
    }
}
