/*
 * Entry point of the user dialog. It sets up logging and takes the URL to judge either from a
 * serialized shell hook or from an Internet Explorer style command line. It then repairs
 * URL-defense links and asks the user, through a plain message box when a marker file exists and
 * otherwise through the main form. The answer becomes the process exit code, and on Allow any
 * recorded shell call is replayed.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using Shared;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace QuadaVia.SecondChance.UserDialog
{
  /// <summary>
  /// As exit codes, Allow is 0 and Deny is 1.
  /// </summary>
  public enum UserDialogExe_ExitStatus
  {
    Allow,
    Deny
  }

  internal class Program
  {
    private static ILogger Logger;

    [STAThread]
    private static int Main()
    {
      // If Run throws, the exception is logged and the exit code stays 0, the value of Allow.
      var result = 0;
      try
      {
        Logger = InitializeAndGetLogger();
        Logger.Information(">> '" + Environment.CommandLine + "'");
        try
        {
          result = new Program().Run();
        }
        catch (Exception exception)
        {
          Logger.Error("Unhandled exception.", exc: exception);
        }

        Logger.Information("<< '" + Environment.CommandLine + "' result " + result);
      }
      catch (Exception exc)
      {
        // Reached when logging setup itself fails, so the error can only be shown in a message
        // box.
        MessageBox.Show(exc.ToString());
      }

      return result;
    }

    private static ILogger InitializeAndGetLogger()
    {
      var logDir = new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.DATADIR_Logs);
      var logBackendStore = new LogBackendStore();
      logBackendStore.SetDirectory(logDir);
      return LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    private int Run()
    {
      var result = 0;
      AppDomain.CurrentDomain.AssemblyResolve += AssemblyBindingRedirect.CurrentDomain_AssemblyResolve;
      DataDirAndEveryoneFullAccess.DataDir_AddEveryoneFullControl();
      var hookShellExecuteAndOtherCommandLineParameters = new HookShellExecuteAndOtherCommandLineParameters();
      var continueExecution = true;
      var args = Environment.GetCommandLineArgs();
      var commandLineOfProgram = new CommandLineOfProgram(Environment.CommandLine);
      // Hook mode expects exactly three arguments after the program path: run, the numeric hook
      // type and the base64 record. A non-numeric type throws from Int32.Parse.
      if (args.Length == 4 && args[1] == "run")
      {
        var type = Int32.Parse(args[2]);
        var hookFactory = new HookFactory(args[3]);
        hookShellExecuteAndOtherCommandLineParameters.HookShellExecute = hookFactory.Create(type);
      }
      else if (!string.IsNullOrEmpty(commandLineOfProgram.GetInternetExplorer_Url()))
      {
        hookShellExecuteAndOtherCommandLineParameters.Url = commandLineOfProgram.GetInternetExplorer_Url();
      }
      else
      {
        // With no usable command line, the dialog is skipped and Run returns 0.
        var message = "This process was started with an incorrect command line '" + Environment.CommandLine + "'.";
        Logger.Error(message);
        MessageBox.Show(message, caption: Branding.MessageBoxTitle);
        continueExecution = false;
      }

      if (continueExecution)
      {
        hookShellExecuteAndOtherCommandLineParameters.Url =
          new ProofpointUrlWithMissingSlashQuirk()
            .ImproveUrlIfNeeded(hookShellExecuteAndOtherCommandLineParameters.Url);

        // A marker file at this fixed path replaces the main form with a simple OK/Cancel box
        // showing the URL.
        if (File.Exists(path: "C:\\temp\\ShowJustMessageBox.txt"))
        {
          if (MessageBox.Show(
                    text: "Url: '" + hookShellExecuteAndOtherCommandLineParameters.Url + "'.",
                    caption: Branding.MessageBoxTitle,
                    buttons: MessageBoxButtons.OKCancel) == DialogResult.OK)
          {
            result = (int)UserDialogExe_ExitStatus.Allow;
            if (hookShellExecuteAndOtherCommandLineParameters.HookShellExecute != null)
            {
              hookShellExecuteAndOtherCommandLineParameters.HookShellExecute.Execute();
            }
          }
          else
          {
            result = (int)UserDialogExe_ExitStatus.Deny;
          }
        }
        else
        {
          // These rendering settings must be made before the first form is created.
          Application.EnableVisualStyles();
          Application.SetCompatibleTextRenderingDefault(false);
          var appMainLoopForm = new AppMainLoopForm();
          // The event thread is started before the message loop. Application.Run blocks until the
          // form closes, and then IsAllowedToNavigate decides the outcome.
          new InjecterOfOneEvent(
                appMainLoopForm: appMainLoopForm,
                urlToNavigateTo: hookShellExecuteAndOtherCommandLineParameters.Url)
            .InjectOneEvent();
          Application.Run(mainForm: appMainLoopForm);
          if (appMainLoopForm.IsAllowedToNavigate)
          {
            result = (int)UserDialogExe_ExitStatus.Allow;
            // In command-line URL mode there is no hook, so only the exit code carries the answer.
            if (hookShellExecuteAndOtherCommandLineParameters.HookShellExecute != null)
            {
              hookShellExecuteAndOtherCommandLineParameters.HookShellExecute.Execute();
            }
          }
          else
          {
            result = (int)UserDialogExe_ExitStatus.Deny;
          }
        }
      }

      return result;
    }
  }
}
