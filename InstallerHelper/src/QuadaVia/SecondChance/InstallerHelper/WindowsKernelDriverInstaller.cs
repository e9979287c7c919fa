/*
 * Installs and removes a kernel module registered as a Windows service. Install arms an installer
 * rerun and removes any existing install. It then copies the driver file into the system drivers
 * folder, creates the service and writes its registry settings, stopping at the first step that
 * returns false, and disarms the rerun only when all steps succeed. Uninstall stops the service,
 * sets its start type to demand, deletes it and the file, then reports whether the service is
 * gone. Two helper classes copy or delete a file that may be locked by first moving the target to
 * the same name with "_" appended.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;

namespace QuadaVia.SecondChance.InstallerHelper
{
    public class WindowsKernelDriverInstaller
    {
        static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool Install()
        {
            Logger.Debug(">>");
            bool returnValue = false;
            // Enable only schedules a rerun in the upgrade case it checks for. Disable is called
            // below only on full success, so a failed Install leaves any rerun armed.
            new Workaround_RunInstallerAtWindowsStart().Enable();

            // The result of Uninstall is ignored, so the copy and create steps run even if the old
            // service could not be fully removed.
            if (IsInstalled())
            {
                Uninstall();
            }

            // Each step runs only if the one before returned true. For example, a failed copy
            // means no service is created and Install returns false.
            bool needSubsequentProcessing = this.CopyKernelModuleToSystem32DriversDir();

            if (needSubsequentProcessing)
            {
                needSubsequentProcessing = this.CreateServiceForKernelModule();
            }

            if (needSubsequentProcessing)
            {
                needSubsequentProcessing = this.WriteToWindowsRegistryForKernelModuleWindowsService();
            }

            if (needSubsequentProcessing)
            {
                returnValue = true;
            }
            if (returnValue)
            {
                new Workaround_RunInstallerAtWindowsStart().Disable();
            }
            Logger.Debug(string.Format("<< result '{0}'", returnValue));
            return returnValue;
        }

        public bool Uninstall()
        {
            Logger.Debug(">>");
            bool returnValue = false;

            Stop();

            // The start type is switched to demand before the delete request, so a service entry
            // that survives the delete no longer keeps its previous start type. The results of
            // both calls are ignored.
            new Shared.WindowsService_OfTypeKernelModule_Install().TryWindowsService_SetStartType(Branding.WindowsKernelModule_ServiceName, "demand");
            new Shared.WindowsService_OfTypeKernelModule_Install().DeleteWindowsService(Branding.WindowsKernelModule_ServiceName);

            // The file deletion result is also ignored; the return value reflects only whether the
            // service still exists.
            DeleteKernelModuleFromSystem32DriversDir();

            returnValue = !IsInstalled();

            Logger.Debug(string.Format("<< result '{0}'", returnValue));
            return returnValue;
        }

        private bool CopyKernelModuleToSystem32DriversDir()
        {
            Logger.Debug(">>");
            bool returnValue = false;
            // The source subfolder is chosen by OS bitness. For example, on 64-bit Windows the
            // file is taken from sys\vista\win64 under the install directory.
            string containerDir = @"sys\vista\win" + (Environment.Is64BitOperatingSystem ? "64" : "32");
            string kernelModuleSourceFilePath = Path.Combine(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR), containerDir, Branding.WindowsKernelModule_ExecutableName);
            // Environment.SystemDirectory is the System32 folder, so the target is its drivers
            // subfolder.
            string kernelModuleDestFilePath = Path.Combine(Environment.SystemDirectory, "drivers", Branding.WindowsKernelModule_ExecutableName);

            returnValue = new BestEffortFileCopier().CopyFileWithOverwriteAndRename(kernelModuleSourceFilePath, kernelModuleDestFilePath);

            Logger.Debug(string.Format("<< result '{0}'", returnValue));
            return returnValue;
        }

        private bool DeleteKernelModuleFromSystem32DriversDir()
        {
            string kernelModuleDestFilePath = Path.Combine(Environment.SystemDirectory, "drivers", Branding.WindowsKernelModule_ExecutableName);

            // The file may only be renamed or queued for deletion at reboot rather than removed
            // now; see WithRenameFileDeleter.
            bool returnValue = new WithRenameFileDeleter().DeleteFileWithRename(kernelModuleDestFilePath);
            Logger.Debug(string.Format("<< result '{0}'", returnValue));
            return returnValue;
        }

        private bool WriteToWindowsRegistryForKernelModuleWindowsService()
        {
            Logger.Debug(">>");
            bool returnValue = false;

            try
            {
                string registryValueOwner = @"SYSTEM\CurrentControlSet\Services\" + Branding.WindowsKernelModule_ServiceName;
                // OpenSubKey returns null when the service key does not exist, and then the method
                // returns false without throwing.
                using (RegistryKey windowsKernelModuleDriver = Registry.LocalMachine.OpenSubKey(registryValueOwner/* path */, true/* writeable */))
                {
                    if (windowsKernelModuleDriver != null)
                    {
                        // LogLevel 3 is the default here; EnableVerboseLog raises it to 4 and
                        // DisableVerboseLog writes 3 again.
                        windowsKernelModuleDriver.SetValue("Enable", 1);
                        windowsKernelModuleDriver.SetValue("LogLevel", 3);

                        // Both values come from the same INSTALLDIR path with its trailing
                        // separator trimmed, so the application log path and the two application
                        // paths end up identical.
                        string installationDir = DirectoryPathEndSeparator.TrimEnd(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR));
                        string applicationDirectory = DirectoryPathEndSeparator.TrimEnd(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR));

                        string windowsKernelModule_LogDirectory = new WindowsKernelModule_LogDirectory().Get();
                        Logger.Debug("windowsKernelModule_LogDirectory '" + windowsKernelModule_LogDirectory + "'.");

                        windowsKernelModuleDriver.SetValue("LogPathDriver", windowsKernelModule_LogDirectory); // This is circumventing the registry expansion problem.
                        windowsKernelModuleDriver.SetValue("LogPathApplication", installationDir); // This is circumventing the registry expansion problem.
                        // Install always resets LogPathMonitor to empty, which is the same state
                        // DisableVerboseLog_ForMonitorModule writes.
                        windowsKernelModuleDriver.SetValue("LogPathMonitor", string.Empty); // ProcessMonitor_Driver and others will write this when needed, with whatever settings they are using at the moment.

                        windowsKernelModuleDriver.SetValue("AppPathMonitor", applicationDirectory); // This is circumventing the registry expansion problem.
                        windowsKernelModuleDriver.SetValue("AppPathUser", applicationDirectory); // This is circumventing the registry expansion problem.
                        windowsKernelModuleDriver.SetValue("LogPathService", windowsKernelModule_LogDirectory); // This is circumventing the registry expansion problem.

                        returnValue = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the file helpers, this step logs and rethrows, so a registry failure
                // escapes from Install and Disable is never reached.
                Logger.Error("", ex);
                throw;
            }

            Logger.Debug(string.Format("<< result '{0}'", returnValue));
            return returnValue;
        }

        private bool CreateServiceForKernelModule()
        {
            // Its result decides whether Install goes on to the registry step.
            return new Shared.WindowsService_OfTypeKernelModule_Install().CreateWindowsService(Branding.WindowsKernelModule_ServiceName, Branding.WindowsKernelModule_ExecutableName);
        }

        public bool IsInstalled()
        {
            // Installed means the service exists; whether the driver file is present is not
            // checked.
            return new WindowsService_ServiceController(Branding.WindowsKernelModule_ServiceName).Exists();
        }

        public bool Start()
        {
            // A fresh controller is built for each call, so Start, Stop and IsInstalled share no
            // state.
            return new WindowsService_ServiceController(Branding.WindowsKernelModule_ServiceName).Start();
        }

        public bool Stop()
        {
            return new WindowsService_ServiceController(Branding.WindowsKernelModule_ServiceName).Stop();
        }

        public void EnableVerboseLog()
        {
            // Circumvent the registry expansion problem.
            new WindowsRegistryOneLiners().Write(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + Branding.WindowsKernelModule_ServiceName + @"\" + @"LogLevel=dword:4");
        }

        public void DisableVerboseLog()
        {
            // Circumvent the registry expansion problem.
            new WindowsRegistryOneLiners().Write(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + Branding.WindowsKernelModule_ServiceName + @"\" + @"LogLevel=dword:3");
        }

        public void EnableVerboseLog_ForMonitorModule()
        {
            ExoticDirectories exoticDirectories = new ExoticDirectories();
            // The logs directory is trimmed of its end separator and wrapped in double quotes
            // inside the one-line registry value.
            string logsDirectory = DirectoryPathEndSeparator.TrimEnd(exoticDirectories.GetDataDir_Parent_LogsDir());

            // Circumvent the registry expansion problem.
            new WindowsRegistryOneLiners().Write(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + Branding.WindowsKernelModule_ServiceName + @"\" + @"LogPathMonitor=" + "\"" + logsDirectory + "\"");
        }

        public void DisableVerboseLog_ForMonitorModule()
        {
            // Circumvent the registry expansion problem.
            new WindowsRegistryOneLiners().Write(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + Branding.WindowsKernelModule_ServiceName + @"\" + @"LogPathMonitor=" + "\"" + "\"");
        }
    }

    /// <summary>
    /// Removes a file that may be locked by deleting it, or, failing that, by moving it aside to
    /// the same path plus "_".
    /// </summary>
    class WithRenameFileDeleter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Does not throw Exception. Returns false instead.
        /// </summary>
        public bool DeleteFileWithRename(string filePath)
        {
            Logger.Debug(">> filePath '" + filePath + "'.");
            bool wasSuccessful = false;
            try
            {
                // Delete older aux file. No problem if fails silently.
                string filePathAlternative = filePath + "_";
                // This clears a leftover from an earlier rename so the move target is free. Its
                // result is ignored.
                new Shared.BestEffortFileManagement().TryDeleteFile(filePathAlternative);

                wasSuccessful = new Shared.BestEffortFileManagement().TryDeleteFile(filePath);
                if (wasSuccessful == false)
                {
                    try
                    {
                        Logger.Information("Could not delete the file. Trying to move the file to an auxiliary file.");
                        // A successful move counts as success because the original path is now
                        // free. The overwrite flag replaces an aux file that could not be deleted
                        // above.
                        new QuadaVia.SecondChance.Logging.FileMoverWithOverwrite().MoveFile(filePath, filePathAlternative, true);
                        wasSuccessful = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("File delete or move '" + filePath + "' failed.", ex);
                    }
                }
                // Delay delete of file indefinitely, for scenario in which it did not succeed. Workaround until reboot.
                new FileDeleter_DelayUntilRebootIfNeeded().DeleteFile_DelayUntilRebootIfNeeded(filePath);
                // The renamed copy is queued as well, so whichever name still holds the file can
                // be cleared at reboot.
                new FileDeleter_DelayUntilRebootIfNeeded().DeleteFile_DelayUntilRebootIfNeeded(filePathAlternative);
            }
            catch (Exception ex)
            {
                // Anything thrown, including by the reboot deleter, ends up here, and the method
                // returns whatever wasSuccessful already held, which may be true.
                Logger.Error("[AcknowledgedException]. This method does not throw. Returns false instead of throwing.", ex);
            }
            Logger.Debug(string.Format("<< filePath '{0}' result {1}.", filePath, wasSuccessful));
            return wasSuccessful;
        }
    }

    /// <summary>
    /// Copies a file over a destination that may be locked by moving the destination aside to the
    /// same path plus "_" and retrying.
    /// </summary>
    class BestEffortFileCopier
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Does not throw Exception. Returns false instead.
        /// </summary>
        public bool CopyFileWithOverwriteAndRename(string sourceFilePath, string destFilePath)
        {
            Logger.Debug(">> sourceFileName '" + sourceFilePath + "' destFileName '" + destFilePath + "'.");
            bool wasSuccessful = false;
            try
            {
                try
                {
                    // The overwrite flag is true, so this fails only when the destination cannot
                    // be replaced, for example when it is locked or access is denied.
                    System.IO.File.Copy(sourceFilePath, destFilePath, true);
                    wasSuccessful = true;
                }
                catch (Exception ex)
                {
                    Logger.Error("File.Copy '" + sourceFilePath + "' '" + destFilePath + "' failed.", ex);
                }

                string filePathAlternative = destFilePath + "_";
                if (!wasSuccessful)
                {
                    try
                    {
                        Logger.Information("Could not copy the file. Trying to move the destination file to an auxiliary file.");
                        // For example, a locked drivers\x.sys is moved to x.sys_, overwriting any
                        // older aux file, and the new copy is then written as x.sys.
                        new FileMoverWithOverwrite().MoveFile(destFilePath, filePathAlternative, true);
                        System.IO.File.Copy(sourceFilePath, destFilePath, true);
                        wasSuccessful = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("File delete, move or copy '" + sourceFilePath + "' '" + destFilePath + "' failed.", ex);
                    }
                }
                // Delay delete of file indefinitely, for scenario in which it did not succeed. Workaround until reboot.
                new FileDeleter_DelayUntilRebootIfNeeded().DeleteFile_DelayUntilRebootIfNeeded(filePathAlternative);
            }
            catch (Exception ex)
            {
                Logger.Error("[AcknowledgedException]. This method does not throw. Returns false instead of throwing.", ex);
            }
            Logger.Debug(string.Format("<< sourceFileName '{0}' destFileName '{1}' result {2}.", sourceFilePath, destFilePath, wasSuccessful));
            return wasSuccessful;
        }
    }
}
