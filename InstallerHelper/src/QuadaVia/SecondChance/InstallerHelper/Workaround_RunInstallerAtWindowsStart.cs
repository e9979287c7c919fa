/*
 * When this process runs as a product upgrade with a license key, and the installer executable in
 * the Windows Temp folder is currently running, copies that installer to a persistent data
 * directory. It then registers a command line that reruns it later: a scheduled task on Windows
 * versions above 10.0, or a machine RunOnce registry value otherwise. Disable removes whichever
 * registration the same version test selects and deletes the persistent copy. ScheduledTaskWriter
 * fills an embedded XML task template and calls schtasks.exe. ProcessFinderByPath matches running
 * processes by full executable path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using QuadaVia.SecondChance.Logging.Api;
using Microsoft.Win32;
using QuadaVia.SecondChance.Common;
using System.IO;

namespace QuadaVia.SecondChance.InstallerHelper
{
    /// <summary>
    /// This class works around a problem with the windows installer.
    /// <para>
    /// The problem is that if the windows installer updates a running Windows Service,
    /// then the execution of the windows installer process stops, abruptly,
    /// without completing the execution of the whole installer.
    /// </para>
    /// </summary>
    internal class Workaround_RunInstallerAtWindowsStart
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A fixed value name lets Write and Delete address the same RunOnce entry across runs.
        /// </summary>
        public const string RunOnce_RegistryValueName = "DB7BC17D-9CDF-4391-817A-8D0C624FA8FE";

        public void Enable()
        {
            Logger.Debug(">>");

            CommandLineOfProgram commandLineOfProgram = new CommandLineOfProgram(Environment.CommandLine);
            // Both conditions are required. For example, a run without the upgrade flag, or with
            // an empty key, registers nothing.
            bool is_Product_Upgrade = commandLineOfProgram.Is_ProductUpgrade() == true;
            bool licenseKeyHasValue = string.IsNullOrEmpty(commandLineOfProgram.GetLicenseKey()) == false;
            if (is_Product_Upgrade
                && licenseKeyHasValue
                )
            {
                // Update operation is assumed that it is from a full package installer kit to a full package installer kit.

                string temporaryExecutablePathFromThisProcess = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\Temp", BrandingNS.Branding.InstallerExeShortFileName);
                if (File.Exists(temporaryExecutablePathFromThisProcess) == true)
                {
                    Logger.Information("File '" + temporaryExecutablePathFromThisProcess + "' exists.");

                    ProcessFinderByPath processFinderByPath = new ProcessFinderByPath();
                    Process[] processes = processFinderByPath.GetProcessesByPath(temporaryExecutablePathFromThisProcess);
                    // Only when a process runs from exactly this file, compared by path ignoring
                    // case, is the rerun armed.
                    if (processes.Length > 0)
                    {
                        Logger.Information("Process with path '" + temporaryExecutablePathFromThisProcess + "' exists.");

                        PersistentInstallerKit persistentInstallerKit = new PersistentInstallerKit();
                        // The target path is taken before the copy. The copy is best effort and
                        // its outcome is not checked, so the registration can point to a file that
                        // is missing.
                        string installerFileAtPersistentLocation = persistentInstallerKit.GetFilePath();
                        persistentInstallerKit.CopyToPersistentLocation(temporaryExecutablePathFromThisProcess);

                        string commandLineOfInstaller = GetCommandLineOfInstallerKit(installerFileAtPersistentLocation, commandLineOfProgram.GetLicenseKey(), commandLineOfProgram.GetProxyServer());

                        bool useScheduledTask = new ScheduledTaskWriter().ShouldUseScheduledTask_NotRunOnce();
                        if (useScheduledTask)
                        {
                            // The command line always starts with "cmd.exe", so Substring leaves
                            // the arguments from " /c" onward for the task's Arguments element.
                            new ScheduledTaskWriter().Write(
                                "cmd.exe", commandLineOfInstaller.Substring("cmd.exe".Length)
                                );
                        }
                        else
                        {
                            new RunOnceWriter().Write(RunOnce_RegistryValueName, commandLineOfInstaller);
                        }
                    }
                }
            }

            Logger.Debug("<<");
        }

        private string GetCommandLineOfInstallerKit(string installerKitFilePath, string licenseKey, string proxyServer)
        {
            // "_" stands in when no proxy is given, so the PROXYSERVER argument is never empty.
            string proxyServerSpecification = string.IsNullOrWhiteSpace(proxyServer) ? "_" : proxyServer;
            // With key K and no proxy this yields: cmd.exe /c ""P" /q /ComponentArgs
            // "N":"PRODUCT_UPGRADE=""1"" LICENSEKEY=""K"" PROXYSERVER=""_"""". Here P is the kit
            // path and N is the product name; the doubled quotes sit inside the quoted
            // ComponentArgs value.
            string returnValue = "cmd.exe /c \""
                + "\"" + installerKitFilePath + "\"" + " /q" // "/q" and not "/qn". The UI shall appear, otherwise I can't tell if the upgrade was successful.
                + " /ComponentArgs " + "\"" + BrandingNS.Branding.ProductName_Normal + "\"" + ":"
                + "\"" + "PRODUCT_UPGRADE=" + "\"" + "\"" + "1" + "\"" + "\""
                + " " + "LICENSEKEY=" + "\"" + "\"" + licenseKey + "\"" + "\""
                + " " + "PROXYSERVER=" + "\"" + "\"" + proxyServerSpecification + "\"" + "\"" + "\""
                + "\"";
            // Every occurrence of the license key is masked before logging, but the unmasked
            // string is returned.
            string loggedValue = string.IsNullOrEmpty(licenseKey) ? returnValue : returnValue.Replace(licenseKey, "***");
            Logger.Debug("<< '" + loggedValue + "'");
            return returnValue;
        }

        public void Disable()
        {
            Logger.Debug(">>");

            // The same version test as Enable picks which registration to remove. Disable runs
            // whether or not Enable wrote anything, and removing an absent entry is tolerated on
            // both paths.
            bool use_ScheduledTask = new ScheduledTaskWriter().ShouldUseScheduledTask_NotRunOnce();
            if (use_ScheduledTask)
            {
                new ScheduledTaskWriter().Delete();
            }
            else
            {
                new RunOnceWriter().Delete(RunOnce_RegistryValueName);
            }

            new PersistentInstallerKit().Delete();

            Logger.Debug("<<");
        }

        public void DeleteScheduledTaskIfNeeded()
        {
            // Only the task is removed here; the RunOnce value and the persistent installer copy
            // are left alone.
            if (new ScheduledTaskWriter().ShouldUseScheduledTask_NotRunOnce())
            {
                new ScheduledTaskWriter().Delete();
            }
        }
    }

    internal class PersistentInstallerKit
    {
        static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string GetFilePath()
        {
            // The persistent copy lives under the data directory's parent, outside Windows Temp.
            return Path.Combine(new BrandingNS.ExoticDirectories().GetDataDir_Parent_Dir(), BrandingNS.Branding.InstallerExeShortFileName);
        }

        public void CopyToPersistentLocation(string installerKitInWindowsTempDir)
        {
            string installerKitFilePath = GetFilePath();
            new Shared.BestEffortFileManagement().TryCopyFile(installerKitInWindowsTempDir, installerKitFilePath);
            Logger.Debug("<< called copy file '" + installerKitInWindowsTempDir + "' '" + installerKitFilePath + "'.");
        }

        public void Delete()
        {
            string installerKitFilePath = GetFilePath();
            new Shared.BestEffortFileManagement().TryDeleteFile(installerKitFilePath);
            Logger.Debug("<< called delete file '" + installerKitFilePath + "'.");
        }
    }

    internal class ScheduledTaskWriter
    {
        static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool ShouldUseScheduledTask_NotRunOnce()
        {
            // The comparison is strictly greater than 10.0, so a version of exactly 10.0 uses
            // RunOnce.
            return new Shared.CorrectWindowsVersion().Get().CompareTo(new Shared.WindowsOSVersion { Version = new Version(10, 0) }) > 0;
        }

        public void Delete()
        {
            string commandLine = "cmd.exe /c schtasks.exe /Delete /TN \"\\" + GetScheduledTaskName() + "\"" + " /F";
            new Shared.CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine, new Shared.CommandLineProcessStarterOptions
            {
                AdditionalSuccessExitStatuses = new List<int> { 1 },
            });
            Logger.Debug("<<");
        }

        public string GetScheduledTaskName()
        {
            return (BrandingNS.Branding.ProductName_Normal + "Installer").Replace(" ", string.Empty);
        }

        public void Write(string commandLine_ExecutablePath, string commandLine_Arguments)
        {
            Logger.Debug(">>");

            // Any existing task is removed first; /F below also forces overwrite on create.
            Delete();

            string taskDefinition = Properties.Resources.ScheduledTask;
            // Replace matches these exact elements of the embedded template; if the template text
            // differs in any character, the element is left unchanged.
            taskDefinition = taskDefinition.Replace("<Command>C:\\Windows\\System32\\notepad.exe</Command>", "<Command>" + commandLine_ExecutablePath + "</Command>");
            taskDefinition = taskDefinition.Replace("<Arguments>C:\\temp\\a.txt</Arguments>", "<Arguments>" + commandLine_Arguments + "</Arguments>");
            string filePathOfTaskDefinitionOnSystem = GetFilePathOfTemporaryXmlFile();
            // Encoding.Unicode writes UTF-16 with a byte-order mark.
            File.WriteAllText(filePathOfTaskDefinitionOnSystem, taskDefinition, Encoding.Unicode);

            // The leading backslash places the task in the root task folder.
            string commandLine = "cmd.exe /c schtasks.exe /Create /TN \"\\" + GetScheduledTaskName() + "\"" + " /xml \"" + filePathOfTaskDefinitionOnSystem + "\"" + " /F";
            new Shared.CommandLineProcessStarter().RunCommandLineStartingWithCmdexe(commandLine);

            Logger.Debug("<<");
        }

        private string GetFilePathOfTemporaryXmlFile()
        {
            // The name is derived from the task name, so each Write overwrites the same XML file
            // in the user temp folder.
            return Path.Combine(Path.GetTempPath(), GetScheduledTaskName() + ".xml");
        }
    }

    internal class RunOnceWriter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public const string RunOnce_RegistryKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce";


        public void Delete(string runOnce_RegistryValueName)
        {
            // A writable open of the machine RunOnce key can return null, and then nothing is
            // deleted or logged.
            using (RegistryKey registryKey_ForWritingTemporary = Registry.LocalMachine.OpenSubKey(RunOnce_RegistryKeyPath, true))
            {
                if (registryKey_ForWritingTemporary != null)
                {
                    // Passing false means an absent value is not an error.
                    registryKey_ForWritingTemporary.DeleteValue(runOnce_RegistryValueName, false);
                    Logger.Information("Called DeleteValue 'SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce' '" + runOnce_RegistryValueName + "'.");
                }
            }
        }

        public void Write(string runOnce_RegistryValueName, string commandLine)
        {
            // The value is deleted first and then set again under the same name.
            Delete(runOnce_RegistryValueName);

            using (RegistryKey registryKey_ForWritingTemporary = Registry.LocalMachine.OpenSubKey(RunOnce_RegistryKeyPath, true))
            {
                if (registryKey_ForWritingTemporary != null)
                {
                    registryKey_ForWritingTemporary.SetValue(runOnce_RegistryValueName, commandLine);
                    Logger.Information("Called SetValue 'SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce' '" + runOnce_RegistryValueName + "'.");
                }
            }
        }
    }

    internal class ProcessFinderByPath
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Process[] GetProcessesByPath(string exeFilePath)
        {
            List<Process> matchingProcesses = new List<Process>();
            try
            {
                // The part of the path after the last backslash, up to ".exe", serves as the
                // process name, for example "Setup" for C:\Windows\Temp\Setup.exe, since
                // GetProcessesByName takes names without an extension.
                Process[] candidateProcesses = Process.GetProcessesByName(new Shared.ExtractorFromString().GetStringBetween(new Shared.ExtractorFromString().SplitRest_LastStartsAfterSeparator(exeFilePath, "\\").Item2, "", ".exe", true));
                foreach (Process candidateProcess in candidateProcesses)
                {
                    try
                    {
                        foreach (ProcessModule processModule in candidateProcess.Modules)
                        {
                            // The whole module list is scanned, not only the main module, and the
                            // first match is enough; reading modules of other users' or 64-bit
                            // processes can throw, which the catch below logs before the next
                            // candidate is checked.
                            if (processModule.FileName.Equals(exeFilePath, StringComparison.InvariantCultureIgnoreCase) == true)
                            {
                                matchingProcesses.Add(candidateProcess);
                                break;
                            }
                        }
                    }
                    catch (Exception ec)
                    {
                        Logger.Error("", ec);
                    }
                }
            }
            catch (Exception et)
            {
                Logger.Error("", et);
            }
            Logger.Debug(string.Format("<< '{0}' count {1}", exeFilePath, matchingProcesses.Count));
            // The result is an empty array when nothing matches or when the lookup itself throws.
            return matchingProcesses.ToArray();
        }
    }
}
