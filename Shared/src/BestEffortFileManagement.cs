/*
 * Deletes, copies and moves files and directories without throwing. Each failure is caught, logged
 * at information level with an [AcknowledgedException] tag, and the caller carries on.
 * TryCopyFilesInDirectory hands each file to TryCopyFile, and TryMoveDirectory first clears the
 * destination through TryDeleteDirectoryRecursive. Only TryDeleteFile reports an outcome. The
 * other methods return nothing, so callers that need to know the result must check the file system
 * themselves.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Shared
{
    public class BestEffortFileManagement
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void TryDeleteFilesInDirectory(string directoryPath, string glob)
        {
            if (!Directory.Exists(directoryPath))
            {
                return;
            }

            // The outer catch covers failures of the enumeration itself, such as access being
            // denied on the directory. The inner catch keeps one locked file from stopping the
            // rest of the loop.
            try
            {
                foreach (string file in Directory.EnumerateFiles(directoryPath, glob))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        Logger.Information("[AcknowledgedException]. File.Delete '" + file + "' failed. " + e.Message + ".");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Information("[AcknowledgedException]. " + e.Message + ".");
            }
        }

        public void TryCopyFilesInDirectory(string sourceDirectoryPath, string glob, string destinationDirectoryPath)
        {
            if (!Directory.Exists(sourceDirectoryPath))
            {
                return;
            }

            try
            {
                foreach (string file in Directory.EnumerateFiles(sourceDirectoryPath, glob))
                {
                    // The copy keeps the source file's name, and TryCopyFile overwrites any file
                    // already there. For example, C:\a\x.txt with destination C:\b becomes
                    // C:\b\x.txt.
                    var destinationFilePath = Path.Combine(destinationDirectoryPath, Path.GetFileName(file));
                    TryCopyFile(file, destinationFilePath);
                }
            }
            catch (Exception e)
            {
                Logger.Information("[AcknowledgedException]. " + e.Message + ".");
            }
        }

        /// <summary>
        /// Tries once. If that fails and the time span is above zero, it retries once a second
        /// until it succeeds or the span has passed, which with the default of 10 is about ten more
        /// attempts. A span of zero or less means a single attempt.
        /// </summary>
        public void TryDeleteDirectoryRecursive(string directoryPath, int timeSpanToRetryDeletingInSeconds = 10)
        {
            Logger.Debug(">> '" + directoryPath + "'");
            // Strips trailing separators, so C:\tmp\x\ is both deleted and passed to handle.exe as
            // C:\tmp\x.
            directoryPath = directoryPath.TrimEnd(Path.DirectorySeparatorChar);

            if (!Directory.Exists(directoryPath))
            {
                return;
            }

            bool directoryDeletionSucceeded = false;

            try
            {
                Directory.Delete(directoryPath, true);
                directoryDeletionSucceeded = true;
            }
            catch (Exception ex)
            {
                // On the first failure, the output of handle.exe for this directory is logged if
                // the tool lies beside the binaries, where only administrators may put it. This
                // shows which processes hold handles inside the directory.
                string handleExePath = Path.Combine(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR), "handle.exe");

                if (File.Exists(handleExePath))
                {
                    string commandLineStartingWithCmdexe = "cmd.exe /c \"" + handleExePath + " -nobanner -a \"" + directoryPath + "\"\"";
                    CommandLineProcessStarter commandLineProcessStarter = new CommandLineProcessStarter();
                    ResultOfWaitForProcess result = commandLineProcessStarter.RunCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe);
                    Logger.Warning("Could not delete recursively directory '" + directoryPath + "'. Exception '" + ex.Message + "'. handle.exe returned '" + result.ToStringForLogging() + "'.");
                }

                Logger.Information("[AcknowledgedException]. " + ex.Message + ".");
            }

            if (!directoryDeletionSucceeded && timeSpanToRetryDeletingInSeconds > 0)
            {
                var startTime = DateTime.Now;
                while (!directoryDeletionSucceeded && (DateTime.Now - startTime).TotalMilliseconds < timeSpanToRetryDeletingInSeconds * 1000)
                {
                    // Waiting first gives the holders of open handles time to release them.
                    // Failures during these retries are not logged.
                    Thread.Sleep(1000);
                    try
                    {
                        Directory.Delete(directoryPath, true);
                        directoryDeletionSucceeded = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            Logger.Debug("<< '" + directoryPath + "'");
        }

        public void TryMoveDirectory(string sourceDirName, string destDirName)
        {
            // Directory.Move fails when the destination already exists, so any old destination is
            // removed first. If that removal fails, the move fails too and is only logged.
            TryDeleteDirectoryRecursive(destDirName);

            try
            {
                Directory.Move(sourceDirName, destDirName);
            }
            catch (Exception e)
            {
                Logger.Information("[AcknowledgedException]. " + e.Message + ".");
            }
        }

        public void TryCopyFile(string sourceFilePath, string destFilePath)
        {
            try
            {
                // The third argument lets the copy overwrite an existing destination file.
                File.Copy(sourceFilePath, destFilePath, true);
            }
            catch (Exception e)
            {
                Logger.Information("[AcknowledgedException]. sourceFileName '" + sourceFilePath + "' destFilePath '" + destFilePath + "' " + e.Message + ".");
            }
        }

        /// <summary>
        /// Returns true when the path is free afterwards: the file was absent, was deleted, or was
        /// renamed away.
        /// </summary>
        public bool TryDeleteFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return true;
            }

            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                Logger.Information("[AcknowledgedException]. File.Delete '" + filePath + "' failed. " + e.Message + ".");

                try
                {
                    // A file that cannot be deleted can sometimes still be renamed, which frees
                    // the original path; app.log becomes app.log_. If app.log_ already exists, the
                    // move fails and is logged.
                    File.Move(filePath, filePath + "_");
                }
                catch (Exception ee)
                {
                    Logger.Information("[AcknowledgedException]. File.Move '" + filePath + "' '" + filePath + "_' failed. " + ee.Message + ".");
                }
            }

            return !File.Exists(filePath);
        }
    }
}
