/*
 * Returns the full path, or the separator-terminated directory, of the running process's
 * executable as read from its main module.
 */
using System.Diagnostics;

namespace Shared
{
    public class ExecutableOfThisProcess
    {
        public string GetFullPathOfExecutableOfThisProcess()
        {
            return Process.GetCurrentProcess().MainModule.FileName;
        }

        public string GetDirectoryOfExecutableOfThisProcess()
        {
            return new DirectoryNameWithEndingSeparator().Path_GetDirectoryNameWithEndingSeparator(GetFullPathOfExecutableOfThisProcess());
        }
    }
}
