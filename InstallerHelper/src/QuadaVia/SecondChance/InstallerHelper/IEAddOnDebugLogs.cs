using System;
using System.IO;
using QuadaVia.SecondChance.BrandingNS;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// The IE add-on runs in Internet Explorer's protected mode, where only LocalLow is writable, so
    /// its debug logs lie there, outside the data folder.
    /// </summary>
    public class IEAddOnDebugLogs
    {
        public void DeleteAll()
        {
            string localLow = Path.Combine(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)), "LocalLow");
            new Shared.BestEffortFileManagement().TryDeleteDirectoryRecursive(Path.Combine(localLow, Branding.CompanyName, Branding.ProductName_WithoutCompany, "Logs"));
        }
    }
}
