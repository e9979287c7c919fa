/*
 * Runs commands through cmd.exe, collects their standard output and error, and logs how they
 * ended. A Start method launches the process and, when redirection is on, attaches handlers that
 * append each line to per-instance buffers. WaitForProcess then blocks until exit, packs the exit
 * code and buffers into a ResultOfWaitForProcess, and logs success or failure. The Run methods
 * chain these two steps, and the batch variant first writes the script to a temporary .bat file.
 * Buffers and options live in fields that are replaced on each start, so an instance should wait
 * for one process before starting the next.
 */
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace Shared
{
    public class CommandLineProcessStarter
    {
        private readonly StandardStreamStyleStringToStringConversion standardStreamStyleStringToStringConversion = new StandardStreamStyleStringToStringConversion();

        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by the output handlers on threads other than the caller's while the process runs,
        /// and reset at every start.
        /// </summary>
        private StringBuilder stdoutContent = new StringBuilder();
        private StringBuilder stderrContent = new StringBuilder();

        public Process StartCommandLineStartingWithCmdexe(
            string commandLineStartingWithCmdexe,
            CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            this.commandLineProcessStarterOptions = commandLineProcessStarterOptions;

            // The prefix test is exact and case-sensitive, so CMD.EXE /c, or extra spaces after
            // cmd.exe, are rejected.
            if (!commandLineStartingWithCmdexe.StartsWith("cmd.exe /c"))
            {
                throw new ArgumentException("Command line parameter must start with 'cmd.exe /c'. Given command line is '" + commandLineStartingWithCmdexe + "'.");
            }

            // Only the word cmd.exe is cut off. For example, cmd.exe /c dir becomes the argument
            // string /c dir, with cmd.exe as the program.
            var commandLineNotStartingWithCmdexe = commandLineStartingWithCmdexe.Substring("cmd.exe".Length).TrimStart();

            // With CanLogCommandLine set to false, the log shows only that a process started,
            // keeping the command text out of the log.
            var logMessage = ">> Starting process" +
                (commandLineProcessStarterOptions.CanLogCommandLine ? " with command line 'cmd.exe " + commandLineNotStartingWithCmdexe + "'." : ".");
            Logger.Information(logMessage);

            var process = new Process();
            process.StartInfo.CreateNoWindow = true;
            // UseShellExecute must be false for the standard streams to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments = commandLineNotStartingWithCmdexe;

            stdoutContent = new StringBuilder();
            stderrContent = new StringBuilder();

            if (commandLineProcessStarterOptions.RedirectStandardStreams)
            {
                process.StartInfo.RedirectStandardOutput = true;
                // Handlers are attached before Start, but reading only begins with
                // BeginOutputReadLine and BeginErrorReadLine, which are valid only after Start.
                process.OutputDataReceived += OutputDataReceivedHandler;
                process.StartInfo.RedirectStandardError = true;
                process.ErrorDataReceived += ErrorDataReceivedHandler;
            }

            process.Start();

            if (commandLineProcessStarterOptions.RedirectStandardStreams)
            {
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            return process;
        }

        public Process StartCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe)
        {
            return StartCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe, new CommandLineProcessStarterOptions());
        }

        /// <summary>
        /// Holds the options of the latest start. The output handlers read the echo setting from
        /// here, not from the options passed to WaitForProcess.
        /// </summary>
        private CommandLineProcessStarterOptions commandLineProcessStarterOptions;

        public ResultOfWaitForProcess WaitForProcess(
            Process process,
            CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            // With redirected streams, the parameterless WaitForExit also waits for the
            // asynchronous readers to reach end of stream, so the buffers are complete when they
            // are read below.
            process.WaitForExit();

            var result = new ResultOfWaitForProcess()
            {
                ExitStatus = process.ExitCode,
                StandardOutput = stdoutContent.ToString(),
                StandardError = stderrContent.ToString(),
            };

            // Frees the process resources; the exit code has already been copied into the result.
            process.Close();

            string standardOutputStandardErrorText = string.Empty;
            // Builds the log text from all of stderr, then at most the first 300 characters of
            // stdout, giving for example STDERR 'x'. STDOUT 'y'.
            if (!string.IsNullOrEmpty(result.StandardError))
            {
                standardOutputStandardErrorText = "STDERR '" + result.StandardError + "'.";
            }
            if (!string.IsNullOrEmpty(result.StandardOutput))
            {
                if (!string.IsNullOrEmpty(standardOutputStandardErrorText))
                {
                    standardOutputStandardErrorText = standardOutputStandardErrorText + " ";
                }
                var stdoutOnlyStart = ExtractorFromString_Start(result.StandardOutput, 300);
                standardOutputStandardErrorText = standardOutputStandardErrorText + "STDOUT '" + stdoutOnlyStart + "'.";
            }

            // Exit status 0 always counts as success, and the options can add more. For example,
            // adding 3 makes exit status 3 log as success. Null options leave only 0. The result
            // is returned either way; only the log level differs.
            var validExitStatuses = new List<int>() { 0 };
            if (commandLineProcessStarterOptions != null)
            {
                validExitStatuses.AddRange(commandLineProcessStarterOptions.AdditionalSuccessExitStatuses);
            }
            if (validExitStatuses.Contains(result.ExitStatus))
            {
                Logger.Information(
    string.Format("Process finished and succeeded. Exit status {0}. {1}", result.ExitStatus, standardOutputStandardErrorText));
            }
            else
            {
                Logger.Error(
    string.Format("Process finished and failed. Exit status {0}. {1}", result.ExitStatus, standardOutputStandardErrorText));
            }

            return result;
        }

        public ResultOfWaitForProcess WaitForProcess(Process process)
        {
            return WaitForProcess(process, new CommandLineProcessStarterOptions());
        }

        public ResultOfWaitForProcess RunCommandLineStartingWithCmdexe(
            string commandLineStartingWithCmdexe,
            CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            var process = StartCommandLineStartingWithCmdexe(
                commandLineStartingWithCmdexe,
                commandLineProcessStarterOptions);

            return WaitForProcess(
                process,
                commandLineProcessStarterOptions);
        }

        public ResultOfWaitForProcess RunCommandLineStartingWithCmdexe(string commandLineStartingWithCmdexe)
        {
            return RunCommandLineStartingWithCmdexe(commandLineStartingWithCmdexe, new CommandLineProcessStarterOptions());
        }

        public ResultOfWaitForProcess RunBatchFileContentWithCmdexe(
            string batchFileContent,
            CommandLineProcessStarterOptions commandLineProcessStarterOptions)
        {
            var result = default(ResultOfWaitForProcess);

            // The batch file exists only inside this block. The result is captured here so it
            // outlives the deletion.
            using (var tempFile = new TemporaryFileWithAutoDelete(".bat"))
            {
                File.WriteAllText(tempFile.FilePath, batchFileContent);
                // The path is quoted so that temp paths containing spaces stay one argument to
                // call.
                var commandLineToStart = "cmd.exe /c call \"" + tempFile.FilePath + "\"";

                var process = StartCommandLineStartingWithCmdexe(commandLineToStart, commandLineProcessStarterOptions);

                result = WaitForProcess(process, commandLineProcessStarterOptions);
            }

            return result;
        }

        public ResultOfWaitForProcess RunBatchFileContentWithCmdexe(string batchFileContent)
        {
            return RunBatchFileContentWithCmdexe(batchFileContent, new CommandLineProcessStarterOptions());
        }

        /// <summary>
        /// Returns the first count characters, or the whole text when it is not longer: ('abcdef',
        /// 3) gives 'abc'.
        /// </summary>
        public string ExtractorFromString_Start(string text, int count)
        {
            if (count >= text.Length) return text;

            return text.Substring(0, count);
        }

        private void OutputDataReceivedHandler(object sender, DataReceivedEventArgs e)
        {
            try
            {
                // Null Data marks the end of the stream and adds nothing.
                if (e.Data != null)
                {
                    // Each line is stored with a newline added, since line-based reading strips
                    // line endings.
                    stdoutContent.Append(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data) + Environment.NewLine);

                    // When asked, echoes the line to this process's own console, so the output is
                    // both captured and shown.
                    if (commandLineProcessStarterOptions.WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams) {
                        Console.Out.WriteLine(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data));
                    }
                }
            }
            catch (Exception ee)
            {
                // Errors are logged and swallowed, so that one bad line does not escape the stream
                // reader's callback.
                Logger.Error(string.Empty, ee);
            }
        }

        private void ErrorDataReceivedHandler(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (e.Data != null)
                {
                    stderrContent.Append(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data) + Environment.NewLine);

                    if (commandLineProcessStarterOptions.WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams) {
                        Console.Error.WriteLine(standardStreamStyleStringToStringConversion.StandardStreamStyleStringToString(e.Data));
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.Error(string.Empty, ee);
            }
        }
    }

    /// <summary>
    /// Turns a line that holds UTF-16 little-endian text, read one byte per char, back into a
    /// normal string. Other lines pass through unchanged.
    /// </summary>
    internal class StandardStreamStyleStringToStringConversion
    {
        public string StandardStreamStyleStringToString(string textAsStandardStreamStyleString)
        {
            if (string.IsNullOrEmpty(textAsStandardStreamStyleString))
            {
                return string.Empty;
            }

            // A lone NUL character counts as empty.
            if (textAsStandardStreamStyleString == char.MinValue.ToString())
            {
                return string.Empty;
            }

            if (textAsStandardStreamStyleString.Length == 1)
            {
                return textAsStandardStreamStyleString;
            }

            // Only the first 10 characters at most are sampled. The length must also be even,
            // because UTF-16 units come in byte pairs.
            bool areOnlyEvenCharsBackslashZero = AreOnlyEvenCharsBackslashZero(textAsStandardStreamStyleString);

            var result = textAsStandardStreamStyleString;
            if (areOnlyEvenCharsBackslashZero && textAsStandardStreamStyleString.Length % 2 == 0)
            {
                var buffer = new List<byte>(textAsStandardStreamStyleString.Length - 2);
                foreach (var c in textAsStandardStreamStyleString)
                {
                    // Each char is narrowed to its low byte, and the pairs are decoded as UTF-16.
                    // For example, 'A', '\0', 'B', '\0' become bytes 41 00 42 00 and then "AB".
                    buffer.Add((byte)c);
                }
                result = Encoding.Unicode.GetString(buffer.ToArray());
            }

            return result;
        }

        /// <summary>
        /// True when, within the first 10 characters, every even position holds a non-zero char and
        /// every odd position holds a zero char. Strings shorter than 2 give false.
        /// </summary>
        private bool AreOnlyEvenCharsBackslashZero(string textAsStandardStreamStyleString)
        {
            if (textAsStandardStreamStyleString.Length < 2)
            {
                return false;
            }

            var limit = textAsStandardStreamStyleString.Length > 10 ? 10 : textAsStandardStreamStyleString.Length;

            var areOnlyEvenCharsBackslashZero = true;
            for (var x = 0; x < limit; ++x)
            {
                if (x % 2 == 0 && textAsStandardStreamStyleString[x] == 0)
                {
                    areOnlyEvenCharsBackslashZero = false;
                    break;
                }
                if (x % 2 == 1 && textAsStandardStreamStyleString[x] != 0)
                {
                    areOnlyEvenCharsBackslashZero = false;
                    break;
                }
            }

            return areOnlyEvenCharsBackslashZero;
        }
    }

    /// <summary>
    /// Gives a unique path in the temp directory with the given extension and deletes any file
    /// there on disposal or finalization. The constructor does not create the file.
    /// </summary>
    internal class TemporaryFileWithAutoDelete : IDisposable
    {
        private readonly string extension;

        public TemporaryFileWithAutoDelete(string extension) {
            // The extension needs a leading dot and at least one more character, such as .bat.
            if (extension == null || extension.Length < 2 || !extension.StartsWith(".")) {
                throw new ArgumentException("Extension must start with '.'. Given extension '" + extension + "'.", "extension");
            }
            this.extension = extension;
            this.FilePath = this.CreateTempFilePath();
        }

        /// <summary>
        /// Deletes the file even if Dispose was never called.
        /// </summary>
        ~TemporaryFileWithAutoDelete()
        {
            this.Dispose(false);
        }

        public string FilePath { get; }

        private string CreateTempFilePath()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        private void DeleteFile()
        {
            if (FilePath != null && File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // The disposedValue flag makes deletion run only once, and errors while deleting are
            // ignored, so disposal does not throw.
            if (!this.disposedValue)
            {
                try
                {
                    DeleteFile();
                }
                catch
                {
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
