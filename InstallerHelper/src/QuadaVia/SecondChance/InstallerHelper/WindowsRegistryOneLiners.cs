using System;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;
using QuadaVia.SecondChance.Logging.Api;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// Writes one registry value given as one line in the .reg file style:
    /// HKEY_LOCAL_MACHINE\Key\Name=dword:4 (hexadecimal) or HKEY_LOCAL_MACHINE\Key\Name="text".
    /// </summary>
    public class WindowsRegistryOneLiners
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string DwordPrefix = "dword:";

        public void Write(string oneLiner)
        {
            int indexOfEquals = oneLiner.IndexOf('=');
            string keyAndName = oneLiner.Substring(0, indexOfEquals);
            string data = oneLiner.Substring(indexOfEquals + 1);
            int indexOfName = keyAndName.LastIndexOf('\\');
            string keyName = keyAndName.Substring(0, indexOfName);
            string valueName = keyAndName.Substring(indexOfName + 1);
            if (data.StartsWith(DwordPrefix, StringComparison.OrdinalIgnoreCase))
            {
                int number = int.Parse(data.Substring(DwordPrefix.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                Registry.SetValue(keyName, valueName, number, RegistryValueKind.DWord);
            }
            else
            {
                Registry.SetValue(keyName, valueName, data.Trim('"'), RegistryValueKind.String);
            }
            Logger.Debug($"<< '{oneLiner}'");
        }
    }
}
