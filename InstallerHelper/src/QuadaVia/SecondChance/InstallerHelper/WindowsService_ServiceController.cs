using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// Starts, stops and looks up one Windows service; without a name, the product's main service.
    /// </summary>
    public class WindowsService_ServiceController
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly TimeSpan StatusTimeout = TimeSpan.FromMinutes(1);
        private readonly string serviceName;

        public WindowsService_ServiceController()
            : this(Branding.WindowsService_ServiceName)
        {
        }

        public WindowsService_ServiceController(string serviceName)
        {
            this.serviceName = serviceName;
        }

        public bool Exists()
        {
            return ServiceController.GetServices().Concat(ServiceController.GetDevices())
                                    .Any(service => service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        }

        public bool Start()
        {
            return ChangeStatus(ServiceControllerStatus.Running, serviceController => serviceController.Start());
        }

        public bool Stop()
        {
            return ChangeStatus(ServiceControllerStatus.Stopped, serviceController => serviceController.Stop());
        }

        public void WaitUntilStopped()
        {
            new Shared.WindowsServiceStatusWaiter().TryWaitForWindowsServiceToHaveStatus(serviceName, ServiceControllerStatus.Stopped, StatusTimeout);
        }

        /// <summary>
        /// False, with the reason logged, when the service is missing or does not reach the status
        /// in time.
        /// </summary>
        private bool ChangeStatus(ServiceControllerStatus wantedStatus, Action<ServiceController> change)
        {
            try
            {
                using (var serviceController = new ServiceController(serviceName))
                {
                    if (serviceController.Status != wantedStatus)
                    {
                        change(serviceController);
                        serviceController.WaitForStatus(wantedStatus, StatusTimeout);
                    }
                }
                Logger.Information($"The Windows service '{serviceName}' has status '{wantedStatus}'.");
                return true;
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is System.ServiceProcess.TimeoutException)
            {
                Logger.Error($"The Windows service '{serviceName}' did not reach status '{wantedStatus}'.", exception);
                return false;
            }
        }
    }
}
