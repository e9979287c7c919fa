/*
 * Decides whether setup must stop because a product with the same display name is already
 * registered in the 32-bit Add/Remove Programs uninstall key. Do_ShouldInstallerStop enumerates
 * the uninstall subkeys and matches each DisplayName case-insensitively against the names from
 * GetNamesOfIncompatibleProducts. It hands the first match's DisplayVersion to
 * SameProductAlreadyInstalled_ShouldInstallerStop, which compares it with the version given to the
 * constructor and builds the user-facing message. Every branch of that method sets Bool to true,
 * so any match stops the installer. With no match the default-constructed result is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;

namespace Shared
{
    internal class StopProductInstallIfProductInstalled
    {
        private readonly string currentProductName;

        private readonly string currentProductVersion;

        public StopProductInstallIfProductInstalled(string currentProductName, string currentProductVersion)
        {
            this.currentProductName = currentProductName;
            this.currentProductVersion = currentProductVersion;
        }

        public BoolAndErrorMessage Do_ShouldInstallerStop()
        {
            Logger.Debug(">> '" + currentProductName + "' '" + currentProductVersion + "'");
            BoolAndErrorMessage ret = new BoolAndErrorMessage();

            // The list holds only the product's own name, so only an earlier install of this same
            // product can match.
            List<string> namesOfIncompatibleProducts = GetNamesOfIncompatibleProducts();

            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                       RegistryView.Registry32))
            using (RegistryKey registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall = registryKey_HKLM
                       .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall != null)
                {
                    // Entries with a missing or blank DisplayName are skipped. The loop stops at
                    // the first matching entry, so later entries with the same name under other
                    // subkeys are never examined.
                    foreach (string registryKeySubkey_SubkeyName in
                             registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey registryKeySubkey =
                               registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall.OpenSubKey(
                                   registryKeySubkey_SubkeyName))
                        {
                            string displayNameAsString = registryKeySubkey
                                .GetValue(WindowsRegistryAddRemovePrograms.DisplayName)?.ToString();

                            if (string.IsNullOrWhiteSpace(displayNameAsString))
                            {
                                continue;
                            }

                            if (displayNameAsString.EqualsCaseInsensitivelyMultiple(namesOfIncompatibleProducts))
                            {
                                // DisplayVersion may be absent and give null, which the version
                                // check below treats as unparsable.
                                string displayVersionAsString = registryKeySubkey
                                    .GetValue(WindowsRegistryAddRemovePrograms.DisplayVersion)?.ToString();

                                ret = SameProductAlreadyInstalled_ShouldInstallerStop(displayNameAsString,
                                    displayVersionAsString);
                                break;
                            }
                        }
                    }
                }
            }

            Logger.Debug("<< " + QuadaVia.SecondChance.Logging.ToStringConverter.ToStringForLogging(ret));
            return ret;
        }

        /// <summary>
        /// Returns a fresh list on each call, containing just the name passed to the constructor.
        /// </summary>
        private List<string> GetNamesOfIncompatibleProducts()
        {
            List<string> ret = new List<string>
            {
                currentProductName
            };

            return ret;
        }

        private BoolAndErrorMessage SameProductAlreadyInstalled_ShouldInstallerStop(
            string displayNameAsString,
            string displayVersionAsString)
        {
            BoolAndErrorMessage ret = new BoolAndErrorMessage();

            Version usersCurrentProductVersion;
            Version alreadyInstalledProductsVersion;
            // Version.TryParse needs at least major.minor, so a value like "2", a null or free
            // text fails and the invalid-version message is used. Both parses must succeed to
            // reach the comparison.
            if (!(Version.TryParse(currentProductVersion, out usersCurrentProductVersion) &&
                  Version.TryParse(displayVersionAsString, out alreadyInstalledProductsVersion)))
            {
                string errorMessage =
                    "Installation failed. Please uninstall '" + displayNameAsString + " " + displayVersionAsString +
                    "' and then try again." +
                    Environment.NewLine + Environment.NewLine +
                    "Details: '" + currentProductVersion + "' or '" + displayVersionAsString + "' is not a valid version.";

                ret.Bool = true;
                ret.ErrorMessage = errorMessage;
            }
            else
            {
                // Version compares numerically component by component, so installed 1.2 against
                // current 1.10 counts as older and takes this upgrade branch. A missing component
                // counts as lower, so installed 1.2 against current 1.2.0 also lands here.
                if (alreadyInstalledProductsVersion < usersCurrentProductVersion)
                {
                    string errorMessage =
                        "Installation failed. Please uninstall '" + displayNameAsString + " " +
                        displayVersionAsString + "' and then try again." +
                        Environment.NewLine + Environment.NewLine +
                        "Details: we do not support upgrading from '" + displayNameAsString + " " +
                        displayVersionAsString + "'." + Environment.NewLine + Environment.NewLine +
                        "You are installing '" + currentProductName + " " + currentProductVersion + "'.";

                    ret.Bool = true;
                    ret.ErrorMessage = errorMessage;
                }
                else if (alreadyInstalledProductsVersion == usersCurrentProductVersion)
                {
                    Logger.Information("The same product and version is already installed '" + displayNameAsString +
                                       " " + displayVersionAsString + "'.");

                    string errorMessage =
                        "Installation failed. Please uninstall '" + displayNameAsString + " " +
                        displayVersionAsString + "' and then try again." +
                        Environment.NewLine + Environment.NewLine +
                        "You are installing '" + currentProductName + " " + currentProductVersion + "'.";

                    ret.Bool = true;
                    ret.ErrorMessage = errorMessage;
                }
                else
                {
                    // Reached when the installed version is newer, e.g. installed 2.0 against
                    // current 1.9. The message asks the user to uninstall first rather than
                    // letting the downgrade proceed.
                    string errorMessage =
                        "You are trying to perform downgrade. '" + displayNameAsString + " " + displayVersionAsString +
                        "' is already installed." +
                        Environment.NewLine + Environment.NewLine +
                        "You are installing '" + currentProductName + " " + currentProductVersion +
                        "'. If you really want to perform downgrade, please uninstall the existing product first.";

                    ret.Bool = true;
                    ret.ErrorMessage = errorMessage;
                }
            }

            Logger.Debug("<< " + QuadaVia.SecondChance.Logging.ToStringConverter.ToStringForLogging(ret));
            return ret;
        }

        // BEGIN: LOGGING

        private static readonly ILogger Logger =
            LoggerFactory.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        // END: LOGGING
    }
}
