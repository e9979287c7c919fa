/*
 * Reads string values from the 32-bit uninstall entry of one MSI product, whose key name is the
 * product code wrapped in braces. The parameterless constructor supplies a fixed code, and the
 * other constructor takes any code. Both read methods go through RegistryValue.Read, so a missing
 * key, a missing value or non-string data gives null.
 */
using Microsoft.Win32;

namespace Shared
{
    public class WindowsRegistryAddRemovePrograms
    {
        public const string DisplayVersion = "DisplayVersion";

        public const string DisplayName = "DisplayName";

        private readonly string msiProductId;

        public WindowsRegistryAddRemovePrograms() : this("DBEE0453-2CC5-4ECC-905A-0E5EF970B668")
        {
        }

        public WindowsRegistryAddRemovePrograms(string msiProductId)
        {
            this.msiProductId = msiProductId;
        }

        public string ReadDisplayVersionAsString()
        {
            RegistryValue registryValue = new RegistryValue(registryView: RegistryView.Registry32);

            const string registryKeyPath_Prefix = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{";
            string registryKeyPath_Suffix = "}";

            // For a code X the path becomes
            // SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{X}, so the code must be passed
            // without braces.
            string registryKeyPath = registryKeyPath_Prefix + msiProductId + registryKeyPath_Suffix;

            string setupVersion = registryValue.Read(registryKeyPath, DisplayVersion);

            return setupVersion;
        }

         public string ReadValueAsString(string valueName)
         {
             RegistryValue registryValue = new RegistryValue(registryView: RegistryView.Registry32);
 
             const string registryKeyPath_Prefix = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{";
             string registryKeyPath_Suffix = "}";
 
             string registryKeyPath = registryKeyPath_Prefix + msiProductId + registryKeyPath_Suffix;
 
             string dataAsString = registryValue.Read(registryKeyPath, valueName);
 
             return dataAsString;
         }
    }
}
