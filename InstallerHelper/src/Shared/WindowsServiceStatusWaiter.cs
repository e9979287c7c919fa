/*
 * Blocks until a named Windows service reaches a wanted status or the timeout runs out, then logs
 * the status it saw.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using QuadaVia.SecondChance.Logging.Api;

namespace Shared
{
  internal class WindowsServiceStatusWaiter
  {
    private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public void TryWaitForWindowsServiceToHaveStatus(string windowsService_ServiceName, ServiceControllerStatus serviceControllerStatus, TimeSpan timeSpan)
    {
      try
      {
        var serviceController = new ServiceController(windowsService_ServiceName);
        // WaitForStatus throws on timeout, so the log line below is written only if the status was
        // reached in time.
        serviceController.WaitForStatus(serviceControllerStatus, timeSpan);
        Logger.Information($"The Windows service '{windowsService_ServiceName}' has actual status '{serviceController.Status}'. Expected status '{serviceControllerStatus}'.");
      }
      catch (Exception ex)
      {
        // Timeouts and unknown service names are logged and swallowed, so callers must read the
        // status again to learn the outcome.
        Logger.Information("[AcknowledgedException]" + ex.Message);
      }
    }
  }
}
