using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using System.Reflection;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// Could have been a part of QuadaVia.SecondChance.InstallerHelper.WindowsService_ServiceController .
    /// But this is specific to OpManager and not needed for Second Chance core.
    /// </summary>
    public class OpManagerStarter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        public void Start ()
        {
            // Start and Stop always refer to the OpManager service.
            new WindowsService_ServiceController (Branding.WindowsService_OpManagerExe_ServiceName).Start ();
            Logger.Debug ("<<");
        }

        public void Stop ()
        {
            new WindowsService_ServiceController (Branding.WindowsService_OpManagerExe_ServiceName).Stop ();
            Logger.Debug ("<<");
        }
    }
}
