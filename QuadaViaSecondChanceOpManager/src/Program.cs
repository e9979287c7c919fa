/*
 * Sets up logging, then hosts OpManagerService. It runs as a Windows service through
 * ServiceBase.Run, or, when the command line contains --Interactive, it calls the service's
 * OnStart directly and blocks the main thread for good.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;
using Shared;

namespace QuadaVia.SecondChance.OpManager
{
    class Program
    {
        static ILogger Logger;

        static void Main()
        {
            // _CATCH_EXCEPTIONS_THAT_MIGHT_HAPPEN_VERY_EARLY_
            try
            {
                // If setting up logging throws, the outer empty catch swallows it, since no logger
                // exists yet to record it.
                Logger = InitializeAndGetLogger();

                Logger.Information(">> '" + Environment.CommandLine + @"'");
                try
                {
                    new Program().Run();
                }
                catch (Exception e)
                {
                    Logger.Error("Unhandled exception.", e);
                }
                Logger.Information("<< '" + Environment.CommandLine + @"'");
            }

            // _CATCH_EXCEPTIONS_THAT_MIGHT_HAPPEN_VERY_EARLY_
            catch (Exception)
            {
            }
        }


        static ILogger InitializeAndGetLogger()
        {
            LogBackendStore logBackendStore = new LogBackendStore();
            // The directory is set on the backend store before the first logger is requested just
            // below.
            logBackendStore.SetDirectory(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.DATADIR_Logs));
            return LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        void Run()
        {
            // Registered before OpManagerService is constructed, so failed assembly loads while
            // creating or starting the service reach this handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyBindingRedirect.CurrentDomain_AssemblyResolve);

            OpManagerService opManagerService = new OpManagerService();

            ServiceBase[] ServicesToRun = new ServiceBase[]
            {
                opManagerService
            };
            // A case-sensitive substring test on the whole command line, so for example
            // --interactive in lower case falls through to ServiceBase.Run.
            if (Environment.CommandLine.Contains("--Interactive"))
            {
                opManagerService.OnStart();
                Console.WriteLine("Press 'Ctrl + c' to continue...");
                // Nothing on this path calls OnStop; the process simply runs until it is killed,
                // for instance by Ctrl+C.
                Thread.Sleep(Timeout.Infinite);
            }
            else
            {
                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
