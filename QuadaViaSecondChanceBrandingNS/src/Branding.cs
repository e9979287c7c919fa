/*
 * Defines the product's naming constants and resolves its directory and file paths. ProductPaths
 * maps a ProductPathSymbolicName to a folder. INSTALLDIR comes from InstallDirOrBinariesDir, which
 * picks the fixed Program Files (x86) location when the host process is rundll32 and otherwise the
 * folder of the executing assembly. DATADIR sits under CommonApplicationData, and underscored
 * names have their prefix resolved recursively and the rest appended as subfolders by
 * UnderscoredPathToPath. GetFilePath and ExoticDirectories build on those results, and every
 * resolved directory ends in a separator, which the TrimEnd helpers strip when a bare path is
 * needed.
 */
using Shared;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace QuadaVia.SecondChance.BrandingNS
{
    public class Branding
    {
        public const string CompanyName = "QuadaVia";

        public const string ProductName_WithoutCompany = "Second Chance";
        public const string ProductName_TwoLetterShort = "sc";
        /// <summary>
        /// Built from the company and product names with a space, and as a const it is fixed at
        /// compile time, as is every constant derived from it below.
        /// </summary>
        public const string ProductName_Normal = CompanyName + " " + ProductName_WithoutCompany;

        public const string MessageBoxTitle = Branding.ProductName_Normal;

        /// <summary>
        /// Ends in a dot so a type or member name can be appended directly.
        /// </summary>
        public const string NamespacePrefix = Branding.CompanyName + ".SecondChance.";    // "QuadaVia.SecondChance.";
        /// <summary>
        /// The service, driver service and opmanager names below are all built on this prefix, so
        /// changing it renames each of them.
        /// </summary>
        public const string FilePrefix = "quadavia.secondchance.";

        public const string InstallerExeShortFileName = "SecondChanceSetup.exe";
        public const string InstallerMsiShortFileName = "SecondChanceSetup.msi";
        public const string MsiProductId = "DBEE0453-2CC5-4ECC-905A-0E5EF970B668";
        public const string MsiUpgradeCode = "cd260067-75a0-4763-bb92-4455e4666bbb";

        // Window Service Names (Second Chance Agent Service)
        public const string WindowsService_DisplayName = ProductName_WithoutCompany + " Agent Service";
        public const string WindowsService_ServiceName = FilePrefix + "service";
        public const string WindowsService_ExecutableName = WindowsService_ServiceName + ".exe";
        public const string WindowsService_OpManagerExe_ServiceName = FilePrefix + "opmanager";

        public const string WindowsKernelModule_ServiceName = FilePrefix + "driver";
        /// <summary>
        /// The driver file name embeds ProductName_TwoLetterShort, so changing that constant also
        /// changes the .sys file name.
        /// </summary>
        public const string WindowsKernelModule_ExecutableName = "dalnolix" + ProductName_TwoLetterShort + "drv.sys";

        // These are only visible in RUNNING PROCESSES -> HANDLES
        public const string StopEverything_MutexName = @"Global\0D5D9810-DDE8-4C31-9C29-5514A8A66BE3"; // arbitrary GUID
        /// <summary>
        /// The Global\ prefix places both mutexes in the machine-wide object namespace, so
        /// processes in different sessions open the same object.
        /// </summary>
        public const string WindowsServiceIsRunning_MutexName = @"Global\FABF9B03-27C9-4512-AF86-0CFE0412560E"; // arbitrary GUID
    }

    static class CurrentProcessName_Cached
    {
        /// <summary>
        /// Null means not yet fetched; once set, the name is reused for the life of the process.
        /// </summary>
        static string currentProcessName = null;

        internal static string Get()
        {
            if (currentProcessName == null)
            {
                // The Process object is disposed right after its name is read, so no handle stays
                // open for the cache.
                using (Process currentProcess = Process.GetCurrentProcess())
                {
                    currentProcessName = currentProcess.ProcessName;
                }
            }
            return currentProcessName;
        }
    }

    public class ProductPaths
    {
        /// <summary>
        /// Unknown values fall through every branch and return String.Empty; recognised values
        /// return a path ending in a separator.
        /// </summary>
        public string GetDirectoryPath(ProductPathSymbolicName productPathSymbolicName)
        {
            string productDirectoryPath = String.Empty;
            if (productPathSymbolicName == ProductPathSymbolicName.INSTALLDIR)
            {
                productDirectoryPath = new InstallDirOrBinariesDir().GetInstallDirOrBinariesDir();
            }
            else if (productPathSymbolicName == ProductPathSymbolicName.DATADIR)
            {
                productDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                    Branding.CompanyName,
                                                    Branding.ProductName_WithoutCompany) + Path.DirectorySeparatorChar;
            }
            else if (productPathSymbolicName.ToString().Contains("_"))
            {
                string stringResult = productPathSymbolicName.ToString();
                int indexOfUnderscore = stringResult.IndexOf("_", StringComparison.OrdinalIgnoreCase);
                string dataDirOrInstallDirAsUnderscoredString = stringResult.Substring(0, indexOfUnderscore); // DATADIR or INSTALLDIR
                string remaining = stringResult.Substring(indexOfUnderscore + 1);

                // If the prefix is not a member name, the result stays empty instead of throwing.
                if (Enum.TryParse(dataDirOrInstallDirAsUnderscoredString, out ProductPathSymbolicName parsedEnum))
                {
                    // The recursion ends after one step because the parsed prefix contains no
                    // underscore and hits one of the first two branches.
                    productDirectoryPath = new UnderscoredPathToPath().ConvertUnderscoredPathToPath(directory: GetDirectoryPath(parsedEnum),
                                                                                                    remaining: remaining);
                }
            }
            return productDirectoryPath;
        }

        public string GetFilePath(string productFileName)
        {
            string productFilePath = string.Empty;
            // Names are matched with ordinal, case-sensitive string equality, so "LICENSE.TXT" or
            // any file not listed here yields an empty string.
            if ((productFileName == ProductFileName.LoggersettingsXml) ||
                (productFileName == ProductFileName.ProductdebugXml))
            {
                // Logger settings and debug settings live beside the binaries, while license,
                // proxy and config files go to the data folder.
                productFilePath = Path.Combine(GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR),
                                               productFileName);
            }
            else if ((productFileName == ProductFileName.LicenseTxt) ||
                     (productFileName == ProductFileName.ProxyTxt) ||
                     (productFileName == ProductFileName.Kb4ucconfigXml))
            {
                productFilePath = Path.Combine(GetDirectoryPath(ProductPathSymbolicName.DATADIR),
                                               productFileName);
            }
            return productFilePath;
        }
    }

    /// <summary>
    /// Members after DATADIR encode a subfolder path: the part before the first underscore must be
    /// an existing member, and each later underscore becomes a directory separator.
    /// </summary>
    public enum ProductPathSymbolicName
    {
        INSTALLDIR,

        // Nothing after
        DATADIR,

        // Everything after
        DATADIR_Config,
        DATADIR_Config_Files_Default,
        DATADIR_Logs,
        DATADIR_Storage
    }

    public class ProductFileName
    {
        public const string IeaddonDll = Branding.FilePrefix + "bho.dll";
        public const string Ieaddon64Dll = Branding.FilePrefix + "bho64.dll";
        public const string Kb4ucconfigXml = "kb4ucconfig.xml";
        public const string LicenseTxt = "license.txt";
        public const string LoggersettingsXml = "loggersettings.xml";
        public const string OpmanagerExe = Branding.FilePrefix + "opmanager.exe";
        public const string ProductdebugXml = "productdebug.xml";
        public const string ProxyTxt = "proxy.txt";
    }

    public class ExoticDirectories
    {
        public string GetDataDir_Parent_LogsDir()
        {
            return Path.Combine(GetDataDir_Parent_Dir(), "Logs") + Path.DirectorySeparatorChar;
        }

        public string GetDataDir_Parent_Dir()
        {
            // The trailing separator is trimmed so the DirectoryInfo names the data folder itself
            // and Parent is the folder above it; for a data folder under
            // ProgramData\<company>\Second Chance\ this gives ProgramData\<company>\ with a
            // trailing separator.
            return new DirectoryInfo(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.DATADIR)
                                                      .TrimEnd(new char[]
                                                      {
                                                          Path.DirectorySeparatorChar,
                                                          Path.AltDirectorySeparatorChar
                                                      })).Parent.FullName + Path.DirectorySeparatorChar;
        }

        public string GetInstallDir_Parent_Dir()
        {
            // Same trimming as for the data folder, applied to whichever install or binaries
            // folder INSTALLDIR resolves to.
            return new DirectoryInfo(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR)
                                                      .TrimEnd(new char[]
                                                      {
                                                          Path.DirectorySeparatorChar,
                                                          Path.AltDirectorySeparatorChar
                                                      })).Parent.FullName + Path.DirectorySeparatorChar;
        }
    }

    public class DirectoryPathEndSeparator
    {
        public static string TrimEnd(string directoryPath)
        {
            // Removes every trailing separator of either kind, so "C:\a\\" and "C:\a/" both become
            // "C:\a".
            return directoryPath.TrimEnd(Path.DirectorySeparatorChar,
                                         Path.AltDirectorySeparatorChar);
        }
    }

    class InstallDirOrBinariesDir
    {
        public string GetInstallDirOrBinariesDir()
        {
            if (ShouldPreferInstallDir())
            {
                return GetInstallDir();
            }
            else
            {
                return GetBinariesDir();
            }
        }

        public string GetInstallDir()
        {
             return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
                                 Branding.CompanyName,
                                 Branding.ProductName_WithoutCompany) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The process name has no extension and is compared case-insensitively, so rundll32.exe
        /// matches, while every other host uses the assembly's own folder.
        /// </summary>
        public bool ShouldPreferInstallDir()
        {
            if (CurrentProcessName_Cached.Get().Equals("rundll32",
                                                       StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public string GetBinariesDir()
        {
            return new DirectoryOfThisModule().GetDirectoryOfThisModule();
        }
    }

    class UnderscoredPathToPath
    {
        public string ConvertUnderscoredPathToPath(string directory, string remaining)
        {
            string directoryPath = directory;
            // Each underscore-separated piece becomes one nested folder; an empty piece from a
            // doubled underscore leaves the path unchanged because Path.Combine ignores an empty
            // second argument.
            foreach (string individualPathComponent in remaining.Split('_'))
            {
                directoryPath = Path.Combine(directoryPath, individualPathComponent);
            }
            // Adds the trailing separator so results match the other directory paths, which all
            // end in one.
            return directoryPath + Path.DirectorySeparatorChar;
        }
    }

    public class Urls
    {
        public const string Autoupdate_BaseUri = "https://api.updates.vendor.example";

        public const string QuadaviaDotCom = "https://www.vendor.example";

        public const string SC_BaseUri = QuadaviaDotCom + "/second-chance";

        public const string ProductManual = "https://support.vendor.example/hc/en-us/articles/x";
    }
}

namespace Shared
{
    public class DirectoryOfThisModule
    {
        public string GetDirectoryOfThisModule()
        {
            // Appends a separator to match the trailing-separator convention used for INSTALLDIR.
            return Path.GetDirectoryName(GetFilePathOfThisModule()) + Path.DirectorySeparatorChar;
        }

        internal string GetFilePathOfThisModule()
        {
            // CodeBase is a file URI, so UriBuilder extracts its path part and UnescapeDataString
            // turns escapes such as %20 back into characters before the path is used.
            UriBuilder builder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);

            return Uri.UnescapeDataString(builder.Path);
        }
    }
}
