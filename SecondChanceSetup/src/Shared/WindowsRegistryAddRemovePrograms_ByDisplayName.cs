/*
 * Finds the MSI product code of the first entry in the 32-bit uninstall key whose DisplayName
 * exactly equals a given name. It enumerates the uninstall subkeys and skips entries with no
 * DisplayName or a blank one. It returns the matching subkey's name with the braces stripped, or
 * null when the uninstall key is missing or nothing matches.
 */
using System;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;

namespace Shared
{
    internal class WindowsRegistryAddRemovePrograms_ByDisplayName
    {
        public string GetMsiProductID_OfProductWithDisplayName(string displayName)
        {
            Logger.Debug(">> '" + displayName + "'");
            string ret = null;

            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall = registryKey_HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall != null)
                {
                    foreach (string registryKeySubkey_MsiProductId_Adorned in registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey registryKeySubkey_MsiProductId = registryKey_SOFTWARE_Microsoft_Windows_CurrentVersion_Uninstall.OpenSubKey(registryKeySubkey_MsiProductId_Adorned))
                        {
                            string currentProductDisplayName = registryKeySubkey_MsiProductId.GetValue(WindowsRegistryAddRemovePrograms.DisplayName)?.ToString();

                            if (string.IsNullOrWhiteSpace(currentProductDisplayName))
                            {
                                continue;
                            }

                            // The == comparison is ordinal and case-sensitive, unlike the
                            // case-insensitive match used when deciding whether setup should stop,
                            // so a name that differs only in case is not found here.
                            if (currentProductDisplayName == displayName)
                            {
                                // Trim removes every leading and trailing brace, e.g. "{X}"
                                // becomes "X", which is the form the product-code constructor of
                                // WindowsRegistryAddRemovePrograms expects.
                                ret = registryKeySubkey_MsiProductId_Adorned.Trim('{', '}');
                                break;
                            }
                        }
                    }
                }
            }

            Logger.Debug("<< '" + ret + "'");
            return ret;
        }

        // BEGIN: LOGGING

        private static readonly QuadaVia.SecondChance.Logging.Api.ILogger Logger =
            QuadaVia.SecondChance.Logging.Api.LoggerFactory.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        // END: LOGGING
    }
}
