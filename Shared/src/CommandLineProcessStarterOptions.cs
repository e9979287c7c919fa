using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// Defaults: redirect and capture both streams, echo them to this process's console, log the
    /// command line, and treat only exit status 0 as success.
    /// </summary>
    public class CommandLineProcessStarterOptions
    {
        /// <summary>
        /// Extra statuses only change the log level to success. The returned ExitStatus is
        /// unchanged.
        /// </summary>
        public List<int> AdditionalSuccessExitStatuses = new List<int>();
        public bool RedirectStandardStreams = true;
        public bool WhenRedirectingStandardStreams_AlsoWriteToPreviousStandardStreams = true;
        public bool CanLogCommandLine = true;
    }

    public class ResultOfWaitForProcess
    {
        /// <summary>
        /// Exit status of process.
        /// </summary>
        public int ExitStatus;

        /// <summary>
        /// Output written to Console.Out of process by process.
        /// </summary>
        public string StandardOutput;

        /// <summary>
        /// Output written to Console.Error of process by process.
        /// </summary>
        public string StandardError;
    }
}
