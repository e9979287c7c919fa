/*
 * Derives the argument string passed to msiexec after the MSI path. It takes this process's
 * command line, drops everything through the first ".exe" and a following quote, and keeps the
 * rest if it already names both SERVER_ADDRESSES and SERVER_PORT. Otherwise it appends the trimmed
 * text of a .cfg file that sits beside the running setup exe, when such a file exists.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadaVia.SecondChance.InstallerHandler
{
	class RemainingCommandLineForMsi_Computer
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public string Get()
		{
			var remainingCommandLineForMsi = Environment.CommandLine;

			// Example 1. cmd.exe /c "Branding.InstallerExeShortFileName" /X{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}
			// Example 2. "Branding.InstallerExeShortFileName" /X{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}

			remainingCommandLineForMsi = remainingCommandLineForMsi.Substring(remainingCommandLineForMsi.IndexOf(".exe", StringComparison.InvariantCultureIgnoreCase) + ".exe".Length).TrimStart(new[] { '"' }).TrimStart();

			if (IsCorrectCommandLineForAgent(remainingCommandLineForMsi))
			{
				return remainingCommandLineForMsi;
			}

			// We are here because, under remote execution of the installer, e.g. ATERA, remainingCommandLineForMsi has no /i, no SERVER_ADDRESSES, no SERVER_PORT.

			var pathOfCfgFile = this.GetPathOfCfgFile();
			if (File.Exists(pathOfCfgFile))
			{
				// If GetPathOfCfgFile returned an empty path, File.Exists is false and the command
				// line is returned without additions.
				remainingCommandLineForMsi = remainingCommandLineForMsi + " " + File.ReadAllText(pathOfCfgFile, new System.Text.UTF8Encoding(false)).Trim(); // Append
			}

			return remainingCommandLineForMsi;
		}

		private string GetPathOfCfgFile()
		{
			var pathOfCfgFile = string.Empty;

			var installerExeProcesses = System.Diagnostics.Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Branding.InstallerExeShortFileName));
			// Exactly one running setup process is required; zero or several produce an empty
			// path.
			if (installerExeProcesses.Length != 1)
			{
				Logger.Error("The process '" + Branding.InstallerExeShortFileName + "' is not running.");
			}
			else
			{
				var installerExeProcess = installerExeProcesses[0];

				var shortFileNameOfCfgFile = System.IO.Path.ChangeExtension(Branding.InstallerExeShortFileName, ".cfg");

				// The .cfg file is looked for beside the setup process's own executable, whose
				// path is taken from its main module.
				pathOfCfgFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(installerExeProcess.MainModule.FileName), shortFileNameOfCfgFile);
			}

			Logger.Information("<< '" + pathOfCfgFile + "'");

			return pathOfCfgFile;
		}

		/// <summary>
		/// Both names must appear, matched case-sensitively anywhere in the text.
		/// </summary>
		public bool IsCorrectCommandLineForAgent(string remainingCommandLine)
		{
			return
				(
					remainingCommandLine.Contains("SERVER_ADDRESSES")
					&& remainingCommandLine.Contains("SERVER_PORT")
				);
		}

		public bool IsCorrectCommandLineForNotAgent(string remainingCommandLine)
		{
			return
			(
					!remainingCommandLine.Contains("SERVER_ADDRESSES")
					&& !remainingCommandLine.Contains("SERVER_PORT")
			);
		}

		public bool IsRSClientProduct_Home(string remainingCommandLineForMsi)
		{
			return remainingCommandLineForMsi.Contains("RSAgentHome");
		}
	}
}
