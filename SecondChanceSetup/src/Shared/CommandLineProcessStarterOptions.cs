using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// By default the command line is logged, only exit status 0 is a success, and streams are
    /// redirected and echoed.
    /// </summary>
    public class CommandLineProcessStarterOptions
    {
        /// <summary>
        /// Set to false to keep the command line out of the log.
        /// </summary>
        public bool CanLogCommandLine = true;

        /// <summary>
        /// These are added to 0, which always succeeds. They affect only the log level in
        /// WaitForProcess.
        /// </summary>
        public List<int> AdditionalSuccessExitStatuses = new List<int>();

        /// <summary>
        /// Set to true for programs that buffer their startup text (e.g. "Press any key") if they discover that their
        /// standard input or standard output has been redirected.
        /// Example: requires_input.exe.
        /// </summary>
        public bool RedirectStandardStreams = true;

        /// <summary>
        /// This option works only if RedirectStandardStreams is set to true.
        /// Set to true (default) to write to the original standard streams (i.e. STDOUT and STDERR) the STDOUT and STDERR from the process we started.
        /// Set to false to swallow STDOUT and STDERR from the process we started. This is needed for external programs that do not understand 2>nul.exe. Example: taskkill.exe.
        /// </summary>
        public bool WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams = true;
    }

    /// <summary>
    /// ExitStatus is the exit code of cmd.exe, which for /c is the status of the command it ran.
    /// </summary>
    public class ResultOfWaitForProcess
    {
        public int ExitStatus;
        /// <summary>
        /// Collected line by line with NewLine appended. The field is empty when streams were not
        /// redirected.
        /// </summary>
        public string StandardOutput;
        public string StandardError;
    }
}
