/*
 * Builds directory strings that end with the platform's directory separator.
 */
using System.IO;

namespace Shared
{
    public class DirectoryNameWithEndingSeparator
    {
        public string Path_GetDirectoryNameWithEndingSeparator(string path)
        {
            // For example, "C:\a\b.txt" gives "C:\a\". For a root path GetDirectoryName returns
            // null, which joins as empty, giving just the separator.
            return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
        }

        // "\this\path\FileName.ext." => "\this\path\FileName.ext.\"
        public string DirectoryName_EnsureHasEndingSeparator(string directory)
        {
            if (directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return directory;
            }

            return directory + Path.DirectorySeparatorChar;
        }
    }
}
