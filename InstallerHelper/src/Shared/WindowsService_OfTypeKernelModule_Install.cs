/*
 * Installs, removes, starts, stops and reconfigures a kernel-driver service by running sc.exe
 * through cmd.exe, then checks the outcome against the live service list rather than trusting exit
 * codes. A service counts as existing only if it is among the device services returned by
 * GetDevices, so an ordinary service with the same name is treated as absent. Creation first
 * deletes any existing service, and deletion first stops it and then polls up to 30 seconds for it
 * to disappear. Start and stop wait up to 15 minutes for the target status and decide success by
 * reading the status afresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using QuadaVia.SecondChance.Logging.Api;

namespace Shared
{
  internal class WindowsService_OfTypeKernelModule_Install
  {
    private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Strips embedded double quotes before wrapping, so a"b becomes "ab" and cannot end the
    /// argument early; null gives an empty quoted pair.
    /// </summary>
    private static string QuoteArgument(string value)
    {
      return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
    }

    /// <summary>
    /// Returns true when the service is gone afterwards, including when it never existed.
    /// </summary>
    public bool DeleteWindowsService(string windowsService_ServiceName)
    {
      Logger.Debug(">> '" + windowsService_ServiceName + "'");
      var isOk = false;
      if (ExistsWindowsService(windowsService_ServiceName) == false)
      {
        isOk = true;
      }
      else
      {
        this.StopWindowsService(windowsService_ServiceName);
        var cmd = "cmd.exe /c sc.exe delete " + QuoteArgument(windowsService_ServiceName);
        // Exit status 1072 means the service is already marked for deletion, so it is accepted as
        // success; the poll below then waits for the entry to go.
        var additionalSuccessExitStatusList = new List<int> {(int) WindowsSystemErrorCode.ERROR_SERVICE_MARKED_FOR_DELETE};

        //OK: 0, ERROR_SERVICE_DOES_NOT_EXIST: 1060, ERROR_SERVICE_MARKED_FOR_DELETE: 1072
        new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(cmd, new CommandLineProcessStarterOptions { AdditionalSuccessExitStatuses = additionalSuccessExitStatusList });

        // Deletion can complete after sc.exe returns, so the method polls first; if the service
        // still exists after 30 seconds it returns false.
        WaitForServiceToNotExist(windowsService_ServiceName, TimeSpan.FromSeconds(30));

        isOk = ExistsWindowsService(windowsService_ServiceName) == false;
      }

      Logger.Debug($"<< '{windowsService_ServiceName}' {isOk}");

      return isOk;
    }

    public void WaitForServiceToNotExist(string windowsService_ServiceName, TimeSpan timeSpan)
    {
      var startTime = DateTime.Now;
      // Checks every 500 ms against wall-clock time, so the total wait can exceed the timeout by
      // one sleep plus one lookup.
      while (ExistsWindowsService(windowsService_ServiceName) && DateTime.Now - startTime < timeSpan)
      {
        System.Threading.Thread.Sleep(500);
      }
      Logger.Debug($"<< {windowsService_ServiceName} {timeSpan} {DateTime.Now - startTime}");
    }

    public bool ExistsWindowsService(string windowsService_ServiceName)
    {
      // Names are compared case-sensitively with ==.
      return ServiceController.GetDevices()
                            .FirstOrDefault(s => s.ServiceName == windowsService_ServiceName) != null;
    }

    public bool CreateWindowsService(string windowsService_ServiceName, string windowsServiceExeFileName)
    {
      Logger.Debug(">> " + windowsService_ServiceName);

      var isOk = false;

      // If deletion fails the service still exists, so create is skipped and the method returns
      // false.
      this.DeleteWindowsService(windowsService_ServiceName);

      if (ExistsWindowsService(windowsService_ServiceName) == false)
      {
        // The binary always sits under the system drivers folder; a file name such as x.sys gives
        // System32\drivers\x.sys under the system directory.
        var binPath = Path.Combine(Environment.SystemDirectory, "drivers", windowsServiceExeFileName);

        // sc.exe needs the space after each "option=" token; the driver starts automatically and
        // its load errors are ignored.
        var cmd = "cmd.exe /c sc.exe create " + QuoteArgument(windowsService_ServiceName) + " binPath= " + QuoteArgument(binPath) + " type= kernel start= auto error= ignore DisplayName= " + QuoteArgument(windowsService_ServiceName);

        new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(cmd);
        
        // Success is judged by the service list, not by sc.exe's exit status.
        isOk = ExistsWindowsService(windowsService_ServiceName);
      }

      Logger.Debug($"<< {windowsService_ServiceName} {isOk}");

      return isOk;
    }

    public bool StopWindowsService(string windowsService_ServiceName)
    {
      Logger.Debug(">> " + windowsService_ServiceName);
      var isOk = false;

      // Reading Status throws if the service does not exist, so DeleteWindowsService checks
      // existence before calling this.
      if (new ServiceController(windowsService_ServiceName).Status == ServiceControllerStatus.Stopped)
      {
        isOk = true;
      }
      else
      {
        var cmd = "cmd.exe /c sc.exe stop " + QuoteArgument(windowsService_ServiceName);
        new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(cmd);

        // The waiter swallows timeouts, so the status is read again below to set the result.
        new WindowsServiceStatusWaiter().TryWaitForWindowsServiceToHaveStatus(windowsService_ServiceName, ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(15.0));

        isOk = new ServiceController(windowsService_ServiceName).Status == ServiceControllerStatus.Stopped;
      }

      Logger.Debug($"<< {windowsService_ServiceName} {isOk}");

      return isOk;
    }

    public bool StartWindowsService(string windowsService_ServiceName)
    {
      Logger.Debug(">> " + windowsService_ServiceName);
      var isOk = false;

      // Like StopWindowsService, this throws if the service does not exist.
      if (new ServiceController(windowsService_ServiceName).Status == ServiceControllerStatus.Running)
      {
        isOk = true;
      }
      else
      {
        var cmd = "cmd.exe /c sc.exe start " + QuoteArgument(windowsService_ServiceName);
        new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(cmd);

        new WindowsServiceStatusWaiter().TryWaitForWindowsServiceToHaveStatus(windowsService_ServiceName, ServiceControllerStatus.Running, TimeSpan.FromMinutes(15.0));

        isOk = new ServiceController(windowsService_ServiceName).Status == ServiceControllerStatus.Running;
      }

      Logger.Debug($"<< {windowsService_ServiceName} {isOk}");

      return isOk;
    }


    /// <summary>
    /// Unlike start and stop, this checks existence first and catches every exception, returning
    /// false; success is a zero exit status from sc.exe config.
    /// </summary>
    public bool TryWindowsService_SetStartType(string windowsService_ServiceName, string startType)
    {
      Logger.Debug(">> '" + windowsService_ServiceName + "' '" + startType + "'");
      var isOk = false;

      try
      {
        if (this.ExistsWindowsService(windowsService_ServiceName))
        {
          var cmd = "cmd.exe /c sc.exe config " + QuoteArgument(windowsService_ServiceName) + " start= " + QuoteArgument(startType);
          isOk = new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(cmd).ExitStatus == 0;
        }
      }
      catch (Exception exception) { Logger.Error(String.Empty, exception); }
      Logger.Debug($"<< '{windowsService_ServiceName}' '{startType}' result {isOk}");

      return isOk;
    }
  }
}
