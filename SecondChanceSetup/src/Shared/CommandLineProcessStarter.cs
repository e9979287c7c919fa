/*
 * Runs command lines through cmd.exe, collects their output and logs success by exit status, with
 * helpers that decode output lines and manage a temporary batch file. A run is Start then Wait on
 * the same instance. Start resets the stdout and stderr buffers and stores the options for the
 * output handlers. The handlers fill the buffers as lines arrive, and Wait copies the buffers into
 * the result after the process exits. Buffers and options live in instance fields, so overlapping
 * runs on one instance share and overwrite them.
 */
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Shared
{
    public class CommandLineProcessStarter
    {
        private readonly StandardStreamStyleStringToStringConversion standardStreamStyleStringToStringConversion = new StandardStreamStyleStringToStringConversion();

        private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by each Start call and read later by the output handlers, so the options of the
        /// latest Start apply to lines still arriving.
        /// </summary>
        private CommandLineProcessStarterOptions commandLineProcessStarterOptions;

        public Process StartCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe, CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            this.commandLineProcessStarterOptions = commandLineProcessStarterOptions;

            // The prefix test is case-sensitive, so "CMD.EXE /c" or "cmd /c" is rejected with
            // ArgumentException.
            if (!commandLineStartingWithCmdexe.StartsWith("cmd.exe /c")) { throw new ArgumentException("Command line parameter must start with 'cmd.exe /c'. Given command line is '" + commandLineStartingWithCmdexe + "'."); }

            // "cmd.exe /c net.exe stop ...."
            var commandLineWithoutCmdexe = commandLineStartingWithCmdexe.Substring("cmd.exe".Length).TrimStart();
            // "/c net.exe stop ...."

            var information = ">> Starting process" + (commandLineProcessStarterOptions.CanLogCommandLine ? " with command line 'cmd.exe " + commandLineWithoutCmdexe + "'." : ".");
            // With CanLogCommandLine set to false, only the generic message is logged, which keeps
            // sensitive arguments out of the log.
            Logger.Information(information);

            var process = new System.Diagnostics.Process();

            process.StartInfo.CreateNoWindow = true;
            // UseShellExecute must be false for stream redirection to be allowed, and
            // CreateNoWindow keeps cmd.exe from opening its own console window.
            process.StartInfo.UseShellExecute = false;

            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments = commandLineWithoutCmdexe;

            // Each Start gets fresh buffers, so output from an earlier run on this instance is
            // discarded.
            stdoutContent = new StringBuilder();
            stderrContent = new StringBuilder();

            if (commandLineProcessStarterOptions.RedirectStandardStreams)
            {
                process.StartInfo.RedirectStandardOutput = true;
                process.OutputDataReceived += OutputDataReceivedHandler;

                process.StartInfo.RedirectStandardError = true;
                process.ErrorDataReceived += ErrorDataReceivedHandler;
            }

            process.Start();

            if (commandLineProcessStarterOptions.RedirectStandardStreams)
            {
                // Asynchronous reading can only begin after Start; it runs the handlers on other
                // threads until each stream ends.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            // The caller gets the running process and passes it to WaitForProcess on this same
            // instance to collect the buffered output.
            return process;
        }

        public Process StartCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe)
        {
            return StartCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe, new CommandLineProcessStarterOptions());
        }

        public ResultOfWaitForProcess WaitForProcess(Process process, CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            // The parameterless WaitForExit also waits for redirected streams to reach end of
            // file, so the buffers are complete before they are read below.
            process.WaitForExit();

            // ExitCode is read before Close, because after Close the process object can no longer
            // report it.
            var resultOfWaitForProcess = new ResultOfWaitForProcess()
            {
                ExitStatus = process.ExitCode,
                StandardOutput = stdoutContent.ToString(),
                StandardError = stderrContent.ToString()
            };

            process.Close();

            // The log text holds stderr in full but only the first 300 characters of stdout; the
            // returned result keeps both in full.
            var standardStreams_AsText = string.Empty;

            if (!String.IsNullOrEmpty(resultOfWaitForProcess.StandardError))
            {
                standardStreams_AsText = "STDERR '" + resultOfWaitForProcess.StandardError + "'.";
            }

            if (!String.IsNullOrEmpty(resultOfWaitForProcess.StandardOutput))
            {
                if (!String.IsNullOrEmpty(standardStreams_AsText))
                {
                    standardStreams_AsText += " ";
                }
                var extractedStdout = this.ExtractorFromString_Start(resultOfWaitForProcess.StandardOutput, 300);
                standardStreams_AsText += "STDOUT '" + extractedStdout + "'.";
            }

            // Exit status 0 always counts as success. Null options here just mean no extra
            // statuses, while Start requires options to be non-null.
            var additionalSuccessExitStatuses = new List<int>() { 0 };
            if (commandLineProcessStarterOptions != null)
            {
                additionalSuccessExitStatuses.AddRange(commandLineProcessStarterOptions.AdditionalSuccessExitStatuses);
            }

            // The success check only picks the log level. The result is returned the same way
            // either way, so callers check ExitStatus themselves.
            if (additionalSuccessExitStatuses.Contains(resultOfWaitForProcess.ExitStatus))
            {
                Logger.Information($"Process finished and succeeded. Exit status {resultOfWaitForProcess.ExitStatus}. {standardStreams_AsText}");
            }
            else
            {
                Logger.Error($"Process finished and failed. Exit status {resultOfWaitForProcess.ExitStatus}. {standardStreams_AsText}");
            }

            return resultOfWaitForProcess;
        }

        public ResultOfWaitForProcess WaitForProcess(Process process)
        {
            return WaitForProcess(process, new CommandLineProcessStarterOptions());
        }

        /// <summary>
        /// Starts and waits in one call; the same options govern logging, stream redirection and
        /// which exit statuses are logged as success.
        /// </summary>
        public ResultOfWaitForProcess RunCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe, CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            var process = StartCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe, commandLineProcessStarterOptions);

            return WaitForProcess(process, commandLineProcessStarterOptions);
        }

        public ResultOfWaitForProcess RunCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe)
        {
            return RunCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe, new CommandLineProcessStarterOptions());
        }

        public ResultOfWaitForProcess RunBatchFileContentWithCmdexe(string batchFileContent, CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            ResultOfWaitForProcess resultOfWaitForProcess = null;

            // The using block deletes the batch file once the process has finished, and also when
            // Start or Wait throws.
            using (var tempFile = new TemporaryFileWithAutoDelete(".bat"))
            {
                // The batch text is fully written before cmd.exe starts, so call sees a complete
                // file.
                File.WriteAllText(tempFile.FilePath, batchFileContent);

                // Use:
                // "cmd.exe /c ""FULL PATH OF TEMPORARY_BATCH_FILE"""
                // or one pair of quotes has one space on its left-hand side ! ! !
                // Example:
                //   Returns 2.
                //     var resultOfWaitForProcess = new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe("cmd.exe");
                //   Does not return. It hangs.
                //     var resultOfWaitForProcess = new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe("cmd.exe \"dir\"");
                //   Returns 5.
                //     var resultOfWaitForProcess = new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe("cmd.exe \"\"dir\"\"");
                //   Returns 0 (we list the current directory).
                //     var resultOfWaitForProcess = new CommandLineProcessStarter().RunCommandLineStartingWithCmdexe("cmd.exe \" \"dir\" \"");
                var commandLine = "cmd.exe /c call \"" + tempFile.FilePath + "\"";
                var process = StartCommandLineStartingWithCmdexe(commandLine, commandLineProcessStarterOptions);
                resultOfWaitForProcess = WaitForProcess(process, commandLineProcessStarterOptions);
            }

            return resultOfWaitForProcess;
        }

        public ResultOfWaitForProcess RunBatchFileContentWithCmdexe(string batchFileContent)
        {
            return RunBatchFileContentWithCmdexe(batchFileContent, new CommandLineProcessStarterOptions());
        }

        /// <summary>
        /// Returns the first count characters, or the whole text when it is not longer than count.
        /// For example, 1000 characters with count 300 gives characters 0 to 299.
        /// </summary>
        public string ExtractorFromString_Start(string text, int count)
        {
            if (count >= text.Length)
            {
                return text;
            }

            return text.Substring(0, count);
        }

        #region Member 'stdout'

        /// <summary>
        /// Filled only by OutputDataReceivedHandler and read by WaitForProcess; each line gets
        /// Environment.NewLine appended.
        /// </summary>
        StringBuilder stdoutContent = new StringBuilder();

        private void OutputDataReceivedHandler(object sender, DataReceivedEventArgs e)
        {
            try
            {
                // A null Data marks the end of the stream, so it is skipped and adds no empty
                // line.
                if (e.Data != null)
                {
                    stdoutContent.Append(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data) + System.Environment.NewLine);

                    // The echo goes to this process's own stdout after the same conversion, so the
                    // child's output stays visible live.
                    if (commandLineProcessStarterOptions.WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams)
                    {
                        Console.Out.WriteLine(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data));
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged, not rethrown, because this runs on a reader thread where an
                // exception would not reach the caller.
                Logger.Error(string.Empty, exception);
            }
        }

        #endregion

        #region Member 'stderr'

        StringBuilder stderrContent = new StringBuilder();

        private void ErrorDataReceivedHandler(Object Sender, DataReceivedEventArgs e)
        {
            try
            {
                if (e.Data != null)
                {
                    // Handled the same way as stdout, but for stderr and Console.Error.
                    stderrContent.Append(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data) + System.Environment.NewLine);

                    if (commandLineProcessStarterOptions.WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams)
                    {
                        Console.Error.WriteLine(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(string.Empty, exception);
            }
        }

        #endregion
    }

    class StandardStreamStyleStringToStringConversion
    {
        /// <summary>
        /// Turns a line that holds UTF-16 text read one byte per character back into normal text;
        /// any other line is returned as it is.
        /// </summary>
        public string StandardStreamStyleStringToString(string textAsStandardStreamStyleString)
        {
            // Null, empty and a lone NUL give an empty string. Any other single character cannot
            // form a UTF-16 byte pair and is kept.
            if (string.IsNullOrEmpty(textAsStandardStreamStyleString)) { return string.Empty; }
            if (textAsStandardStreamStyleString == "\0") { return string.Empty; }
            if (textAsStandardStreamStyleString.Length == 1) { return textAsStandardStreamStyleString; }

            var areOnlyEvenCharsBackslashZero = this.AreOnlyEvenCharsBackslashZero(textAsStandardStreamStyleString);
            var resultAsString = textAsStandardStreamStyleString;

            // Decoding runs only for an even length, since UTF-16 code units need byte pairs. For
            // example, the four chars 'A', NUL, 'B', NUL become "AB".
            if (areOnlyEvenCharsBackslashZero && textAsStandardStreamStyleString.Length % 2 == 0)
            {
                var allBytes = new List<Byte>(textAsStandardStreamStyleString.Length - 2);
                foreach (var c in textAsStandardStreamStyleString)
                {
                    // Each char is cast to one byte, keeping its low 8 bits, and Encoding.Unicode
                    // then decodes the bytes as little-endian UTF-16.
                    allBytes.Add((byte)c);
                }
                resultAsString = Encoding.Unicode.GetString(allBytes.ToArray());
            }

            return resultAsString;
        }

        /// <summary>
        /// Returns true when each even index among the checked chars is not NUL and each odd index
        /// is NUL, which is how ASCII text stored as UTF-16LE looks when read byte by byte.
        /// </summary>
        private bool AreOnlyEvenCharsBackslashZero(string textAsStandardStreamStyleString)
        {
            if (textAsStandardStreamStyleString.Length < 2) { return false; }
            // textAsStandardStreamStyleString.Length is 2 or more.

            bool areOnlyEvenCharsBackslashZero = true;

            // Only the first 10 characters are checked, so a longer line is judged by its start
            // alone.
            var length = textAsStandardStreamStyleString.Length > 10 ? 10 : textAsStandardStreamStyleString.Length;
            for (int index = 0; index < length; index++)
            {
                if (index % 2 == 0 && textAsStandardStreamStyleString[index] == '\0')
                {
                    // We found a 0 at an even char. This means textAsStandardStreamStyleString is not 0 at every even char.
                    areOnlyEvenCharsBackslashZero = false;
                    break;
                }

                if (index % 2 == 1 && textAsStandardStreamStyleString[index] != '\0')
                {
                    // textAsStandardStreamStyleString has a non-0 at an odd char. This means textAsStandardStreamStyleString is not 0 at every odd char.
                    areOnlyEvenCharsBackslashZero = false;
                    break;
                }
            }

            return areOnlyEvenCharsBackslashZero;
        }
    }

    class TemporaryFileWithAutoDelete : IDisposable
    {
        public string FilePath { get; }

        private readonly string extension;

        public TemporaryFileWithAutoDelete(string extension)
        {
            // The extension must start with a dot and have at least one more character, as in
            // ".bat"; null, "." and "bat" throw.
            if (extension == null || extension.Length < 2 || !extension.StartsWith(".")) { throw new ArgumentException("Extension must start with '.'. Given extension '" + extension + "'.", "extension"); }

            this.extension = extension;
            // Only the path is chosen here; the file itself exists only once something writes to
            // it.
            this.FilePath = CreateTempFilePath();
        }

        private string CreateTempFilePath()
        {
            // A new GUID in the temp folder makes the name unique, for example <temp
            // folder>\<guid>.bat.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + this.extension);
        }

        private void DeleteFile()
        {
            // Deletion is skipped when the file was never written.
            if (FilePath != null && File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        #region IDispose

        // Source: https://docs.microsoft.com/en-us/dotnet/api/system.idisposable?view=netframework-4.7.1

        private bool disposedValue = false;

        /// <summary>
        /// The finalizer also deletes the file, so it is removed later even when Dispose is never
        /// called.
        /// </summary>
        ~TemporaryFileWithAutoDelete()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                // Deletion errors are swallowed so that Dispose never throws; the file may then
                // remain in the temp folder.
                try
                {
                    DeleteFile();
                }
                catch
                {
                    // Ignore exception
                    // We want to feel sorry for our user.
                    // He might have a virus that disallow deletion of files in the %TEMP% folder.
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose avoids a second delete attempt on
            // the finalizer thread.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
