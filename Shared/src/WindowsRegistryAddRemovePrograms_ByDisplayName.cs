/*
 * Finds the MSI product id of an installed product by display name. It scans every subkey of the
 * Uninstall key in the 32-bit view and returns the name of the first subkey whose DisplayName
 * matches, with braces stripped. It returns null when nothing matches or the Uninstall key is
 * absent. Entry and exit are logged at debug level.
 */
using System;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;

namespace Shared
{
    class WindowsRegistryAddRemovePrograms_ByDisplayName
    {
        /// <summary>
        /// Reflection names the logger after the declaring type, once per type.
        /// </summary>
        static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public string GetMsiProductID_OfProductWithDisplayName(string displayName)
        {
            Logger.Debug($">> '{displayName}'");

            string msiProductId = null;

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (RegistryKey addRemoveProgramsKey = baseKey.OpenSubKey(RegistryValue.AddRemovePrograms_RegistryKeyPath))
                {
                    if (addRemoveProgramsKey != null)
                    {
                        // Only the first match counts, so if several entries share a display name,
                        // enumeration order decides the result.
                        foreach (var subkeyName in addRemoveProgramsKey.GetSubKeyNames())
                        {
                            using (RegistryKey subkey = addRemoveProgramsKey.OpenSubKey(subkeyName))
                            {
                                string subkeyDisplayName = subkey.GetValue(WindowsRegistryAddRemovePrograms.DisplayName)?.ToString();
                                if (string.IsNullOrWhiteSpace(subkeyDisplayName))
                                    continue;

                                // Exact, case-sensitive comparison with no trimming of either
                                // side.
                                if (subkeyDisplayName == displayName)
                                {
                                    // Trim removes braces only at the ends: "{ABC}" becomes "ABC",
                                    // the form WindowsRegistryAddRemovePrograms expects; a key
                                    // named "Foo" stays "Foo".
                                    msiProductId = subkeyName.Trim(new char[] { '{', '}' });
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            Logger.Debug($"<< '{msiProductId}'");
            return msiProductId;
        }
    }
}
