/*
 * Reads values from one MSI product's Add/Remove Programs entry in the 32-bit registry view. The
 * product id comes from the caller or defaults to Branding.MsiProductId. Missing or non-string
 * values come back as null from RegistryValue.Read.
 */
using QuadaVia.SecondChance.BrandingNS;

namespace Shared
{
    public class WindowsRegistryAddRemovePrograms
    {
        /// <summary>
        /// nameof yields the literal strings "DisplayVersion" and "DisplayName", the value names
        /// read from uninstall entries.
        /// </summary>
        public const string DisplayVersion = nameof(DisplayVersion);
        public const string DisplayName = nameof(DisplayName);

        readonly string msiProductId;

        public WindowsRegistryAddRemovePrograms()
            : this(Branding.MsiProductId)
        { }

        public WindowsRegistryAddRemovePrograms(string msiProductId)
        {
            this.msiProductId = msiProductId;
        }

        public string ReadDisplayVersionAsString()
        {
            RegistryValue registryValue = new RegistryValue(Microsoft.Win32.RegistryView.Registry32);
            // The doubled braces are literal, so id "ABC" gives ...\Uninstall\{ABC}; the id must
            // be supplied without braces.
            string registryKeyPath = $@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{{{msiProductId}}}";
            return registryValue.Read(registryKeyPath, DisplayVersion);
        }

        public string ReadValueAsString(string valueName)
        {
            RegistryValue registryValue = new RegistryValue(Microsoft.Win32.RegistryView.Registry32);
            string registryKeyPath = $@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{{{msiProductId}}}";
            return registryValue.Read(registryKeyPath, valueName);
        }

    }
}
