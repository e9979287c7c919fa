/*
 * Shuts the product down for uninstall: first the OpManager service, then the main Windows
 * service, waiting until it has stopped. Only after that wait returns is the kernel driver stopped
 * and then uninstalled.
 */
using QuadaVia.SecondChance.Logging.Api;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class ProductUninstallOP
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        public void StopServiceStopProcessesUninstallDriver ()
        {
            Logger.Debug (">>");

            new OpManagerStarter().Stop();

            new WindowsService_ServiceController ().Stop ();
            new WindowsService_ServiceController ().WaitUntilStopped ();

            new WindowsKernelDriverInstaller().Stop();
            new WindowsKernelDriverInstaller().Uninstall();

            Logger.Debug ("<<");
        }
    }
}
