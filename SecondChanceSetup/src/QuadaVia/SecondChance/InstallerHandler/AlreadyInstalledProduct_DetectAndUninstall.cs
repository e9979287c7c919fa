using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Linq;

namespace QuadaVia.SecondChance.InstallerHandler
{
	class AlreadyInstalledProduct_DetectAndUninstall
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private readonly string currentProductVersion;

		public AlreadyInstalledProduct_DetectAndUninstall(string currentProductVersion)
		{
			this.currentProductVersion = currentProductVersion;
		}

		public void UninstallProductVersionGreaterThanTwoButLessThanCurrentVersion()
		{
			if (IsInstalled_ProductVersionGreaterThanTwoButLessThanCurrentVersion())
			{
				UninstallAgentWithMsiProductId(Branding.MsiProductId);
			}
		}

		private bool IsInstalled_ProductVersionGreaterThanTwoButLessThanCurrentVersion()
		{
			var result = false;

			var displayVersionAsString = new Shared.WindowsRegistryAddRemovePrograms().ReadDisplayVersionAsString();

			// Version.TryParse fails on null, empty or malformed text, so a missing DisplayVersion
			// is treated as not installed and nothing is removed.
			if (!Version.TryParse(displayVersionAsString, out var displayVersion))
			{
				Logger.Information($"The product with our MSI Product ID ('{Branding.MsiProductId}') is not installed.");
			}
			else if (!Version.TryParse(currentProductVersion, out var currentVersion))
			{
				Logger.Error($"Our current installer has invalid version '{currentProductVersion}'."); // This should never happen. This branch is defensive programming.
			}
			else
			{
				// 2.0.1218.615 is from our factory.
				var productVersionOfOurFactory = new Version(2, 0, 1218, 615);

				if (displayVersion == productVersionOfOurFactory || (displayVersion > new Version(2, 0, 0, 0) && displayVersion < currentVersion))
				{
					result = true;
				}
			}

			Logger.Debug($"<< {result} displayVersionAsString '{displayVersionAsString}'");

			return result;
		}

		public void UninstallProductVersionLessThanTwo()
		{
			Logger.Debug(">>");

			var msiProductIdOfAgentWithVersionLessThanTwo = new Shared.WindowsRegistryAddRemovePrograms_ByDisplayName().GetMsiProductID_OfProductWithDisplayName(Branding.ProductName_Normal);

			// An empty or null id means no entry with that display name was found, so nothing is
			// read or removed.
			if (!String.IsNullOrEmpty(msiProductIdOfAgentWithVersionLessThanTwo))
			{
				var displayVersionAsString =
					new Shared.WindowsRegistryAddRemovePrograms(msiProductIdOfAgentWithVersionLessThanTwo)
						.ReadDisplayVersionAsString();

				Logger.Information($"The product with the MSI Product ID '{msiProductIdOfAgentWithVersionLessThanTwo}' is installed and has DisplayVersion '{displayVersionAsString}'.");

				if (!Version.TryParse(displayVersionAsString, out var displayVersion))
				{
					Logger.Information($"The product with the MSI Product ID '{msiProductIdOfAgentWithVersionLessThanTwo}' is installed and does not have DisplayVersion.");
				}
				else if (displayVersion < new Version(2, 0, 0, 0))
				{
					Logger.Information($"The product with the MSI Product ID '{msiProductIdOfAgentWithVersionLessThanTwo}' has DisplayVersion '{displayVersion}'.");
					UninstallAgentWithMsiProductId(msiProductIdOfAgentWithVersionLessThanTwo);
				}
			}

			Logger.Debug($"<<");
		}

		private void UninstallAgentWithMsiProductId(string msiProductId)
		{
			Logger.Debug(">> '" + msiProductId + "'");

			// /X uninstalls the product whose id is wrapped here in braces, /qn suppresses all UI,
			// and /L*v writes a verbose log. %TEMP% is expanded by cmd.exe, not by this code.
			var commandLine = @"cmd.exe /c MsiExec.exe /X{" + msiProductId + @"} /qn /L*v ""%TEMP%\" + Branding.ProductName_TwoLetterShort + @"AgentUninstallLog.txt""";

			var msiExitStatusLists = new Shared.MsiExitStatusLists().GetAdditionalSuccessExitStatuses();
			// ERROR_UNKNOWN_PRODUCT counts as success, so an id that is no longer installed is
			// logged as success. The list only changes logging, and the exit status is not
			// inspected here, so a failed uninstall does not stop the caller.
			msiExitStatusLists.Add((int)Shared.MsiExitStatus.ERROR_UNKNOWN_PRODUCT);

			new Shared.CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine, new Shared.CommandLineProcessStarterOptions() { AdditionalSuccessExitStatuses = msiExitStatusLists });

			Logger.Debug("<< '" + msiProductId + "'");
		}
	}
}
