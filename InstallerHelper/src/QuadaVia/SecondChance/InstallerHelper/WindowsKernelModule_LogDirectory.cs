using QuadaVia.SecondChance.BrandingNS;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// Where the kernel driver and the service write their logs: the product's log folder, written
    /// to the registry already expanded and without the trailing separator.
    /// </summary>
    public class WindowsKernelModule_LogDirectory
    {
        public string Get()
        {
            return DirectoryPathEndSeparator.TrimEnd(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.DATADIR_Logs));
        }
    }
}
