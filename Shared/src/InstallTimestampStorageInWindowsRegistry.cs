/*
 * Stores, reads back and removes one install timestamp, kept as a string value under the product's
 * Uninstall registry key. Write turns the current UTC time into text through
 * Rfc3339Iso8601DateTimeConversion, and Read parses that text with the same conversion, so the two
 * must keep using the same class. Each method builds its own RegistryValue, so no state is shared
 * between calls.
 */
using Microsoft.Win32;
using System;

namespace Shared
{
    /// <summary>
    /// All three methods use the same key path and the 32-bit registry view. A value written in one
    /// view is not seen from the other.
    /// </summary>
    public class InstallTimestampStorageInWindowsRegistry
    {
        /// <summary>
        /// This is the value name, not the key. The key path is repeated as a local string in each
        /// method, so any change to it must be made in all three.
        /// </summary>
        private const string InstallTimestamp_RegistryKeyValue = @"InstallTimestamp";

        public void Write()
        {
            string machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid =
@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}";
            var registryValue = new RegistryValue(RegistryView.Registry32);
            // The time is taken with UtcNow, so comparisons against the stored value should also
            // use UTC.
            registryValue.Write(
                machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid,
                InstallTimestamp_RegistryKeyValue,
                new Rfc3339Iso8601DateTimeConversion().ToString(DateTime.UtcNow));
        }

        public DateTime? Read()
        {
            DateTime? installTimestamp = null;

            var registryValue = new RegistryValue(RegistryView.Registry32);
            string machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid =
@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}";
            string installTimestampAsString = registryValue.Read(
                machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid,
                InstallTimestamp_RegistryKeyValue);

            // A value that does not match that exact format yields null.
            if (new Rfc3339Iso8601DateTimeConversion().TryParse(installTimestampAsString, out DateTime parsedInstallTimestamp))
            {
                installTimestamp = parsedInstallTimestamp;
            }

            return installTimestamp;
        }

        public void Delete()
        {
            string machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid =
@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{DBEE0453-2CC5-4ECC-905A-0E5EF970B668}";
            var registryValue = new RegistryValue(RegistryView.Registry32);
            registryValue.Delete(
                machineUninstallSubKeyUnder_Software_Microsoft_Windows_CurrentVersion_Uninstall_ProductGuid,
                InstallTimestamp_RegistryKeyValue);
        }
    }
}
