/*
 * Serves as the setup entry point. Run builds msiexec arguments from this command line, hides the
 * console unless " /qn" is present, and removes older installed versions. It then either reports
 * why installation must stop or runs msiexec /i on the MSI beside this executable and returns its
 * exit status. Messages go to a topmost message box when the console is hidden and to console text
 * otherwise. After Run returns or fails, Main terminates every process named like the setup exe
 * and passes them the final result as their exit code.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using System;

namespace QuadaVia.SecondChance.InstallerHandler
{
	class Program
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// An exception from Run is written to the console and the log and sets the result to 1, as
		/// does an exception in logging or in the parent-kill step.
		/// </summary>
		public static int Main()
		{
			int result = 0;

			try
			{
				Logger.Information(">> '" + Environment.CommandLine + "'");

				try
				{
					result = new Program().Run();
				}
				catch (Exception exception)
				{
					System.Console.WriteLine(exception);
					Logger.Error("Unhandled exception.", exception);
					result = 1;
				}

				Logger.Information($"<< '{Environment.CommandLine}' result {result}");

				new Workaround_KillParentInstallerExe().KillParentInstallerExe(result);
			}
			catch (Exception)
			{
				result = 1;
			}

			return result;
		}

		public int Run()
		{
			int result = 0;

			// Computed first, from the raw command line and possibly a .cfg file beside the
			// running setup exe, before any uninstall or console change.
			var remainingCommandLineForMsi_Computer = new RemainingCommandLineForMsi_Computer();
			var remainingCommandLineForMsi = remainingCommandLineForMsi_Computer.Get();

			shouldHideConsole = GetShouldHideConsole();
			if (shouldHideConsole)
			{
				new Shared.ConsoleWindowHider().HideConsoleWindow();
			}

			var currentProductVersion = new Shared.VersionOfProduct().GetVersionOfProduct().ToString();

			var alreadyInstalledProductDetectAndUninstall = new AlreadyInstalledProduct_DetectAndUninstall(currentProductVersion);
			// The two removal passes run in this order: first an entry found by display name with
			// a version below 2, then the fixed MSI product id when its version lies between 2 and
			// the current version.
			alreadyInstalledProductDetectAndUninstall.UninstallProductVersionLessThanTwo();
			alreadyInstalledProductDetectAndUninstall.UninstallProductVersionGreaterThanTwoButLessThanCurrentVersion();

			Shared.BoolAndErrorMessage result_Do_ShouldInstallerStop = new Shared.StopProductInstallIfProductInstalled(Branding.ProductName_Normal, currentProductVersion).Do_ShouldInstallerStop();
			// When the check says stop, the message is shown and msiexec never runs, yet result
			// stays 0.
			if (result_Do_ShouldInstallerStop.Bool)
			{
				Logger.Error(result_Do_ShouldInstallerStop.ErrorMessage);

				if (shouldHideConsole)
				{
					new Shared.TopmostMessageBox().Show(0, result_Do_ShouldInstallerStop.ErrorMessage, Branding.ProductName_Normal, Shared.User32Dll.NativeTypes.MessageBoxType.MB_OK);
				}
				else
				{
					new Shared.ConsoleQuoteMessageBoxQuote().Show_DoNotWait(result_Do_ShouldInstallerStop.ErrorMessage);
				}
			}
			else
			{
				var pathOfMsiFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Shared.ExecutableOfThisProcess().GetFullPathOfExecutableOfThisProcess()), Branding.InstallerMsiShortFileName);

				// The MSI path is quoted because it may contain spaces. The remaining arguments
				// are appended exactly as computed, so switches such as /qn reach msiexec.
				var commandLine = @"cmd.exe /c msiexec.exe /i """ + pathOfMsiFile + @""" " + remainingCommandLineForMsi;

				var msiExitStatusLists = new Shared.MsiExitStatusLists().GetAdditionalSuccessExitStatuses();

				// This exit status becomes the program's result. The extra success statuses only
				// decide whether the run is logged as success or failure.
				result = new Shared.CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine, new Shared.CommandLineProcessStarterOptions() { AdditionalSuccessExitStatuses = msiExitStatusLists }).ExitStatus;

				// MSIEXEC.EXE returns 3010 exit status if reboot is required.
				if (!shouldHideConsole && result == (int)Shared.MsiExitStatus.ERROR_SUCCESS_REBOOT_REQUIRED)
				{
					var reboot_Message = "You must restart your system for the configuration changes made to " + Branding.ProductName_Normal + " to take effect.";

					new Shared.ConsoleQuoteMessageBoxQuote().Show_DoNotWait(reboot_Message);
				}
			}

			Logger.Information($"<< {result}");

			return result;
		}

		bool shouldHideConsole = false;

		private bool GetShouldHideConsole()
		{
			// This is a case-sensitive substring test. "setup.exe /qn" gives false and keeps the
			// console visible, while "/QN", or a /qn with no leading space, does not match and the
			// console is hidden.
			return !Environment.CommandLine.Contains(" /qn");
		}
	}

	class Workaround_KillParentInstallerExe
	{
		internal void KillParentInstallerExe(int exitStatus)
		{
			foreach (var process in System.Diagnostics.Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Branding.InstallerExeShortFileName)))
			{
				// Each process whose name equals the setup exe name without its extension is ended
				// with the installer's exit status as its exit code.
				Pinvoke.Kernel32Dll.NativeMethods.TerminateProcess(process.Handle, exitStatus);
			}
		}
	}
}
