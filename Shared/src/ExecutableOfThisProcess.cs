/*
 * Finds the full path of this process's main executable and its directory, and keeps directory
 * strings ending in a separator.
 */
using System.IO;

namespace Shared
{
    public class ExecutableOfThisProcess
    {
        public string GetFullPathOfExecutableOfThisProcess()
        {
            return System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
        }

        public string GetDirectoryOfExecutableOfThisProcess()
        {
            // For example, C:\app\tool.exe gives C:\app\.
            return new DirectoryNameWithEndingSeparator().Path_GetDirectoryNameWithEndingSeparator(GetFullPathOfExecutableOfThisProcess());
        }
    }

    public class DirectoryNameWithEndingSeparator
    {
        public string Path_GetDirectoryNameWithEndingSeparator(string path)
        {
            return System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar;
        }

        public string DirectoryName_EnsureHasEndingSeparator(string directory)
        {
            // Adds the separator only if it is missing, so applying this twice changes nothing.
            if (directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                return directory;
            }

            return directory + System.IO.Path.DirectorySeparatorChar;
        }
    }

}
