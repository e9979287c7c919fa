using System.IO;

namespace QuadaVia.SecondChance.Logging
{
    public class FileMoverWithOverwrite
    {
        public void MoveFile(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            // File.Move refuses an existing destination, so the destination is deleted first. If
            // the move then fails, the old destination file is already gone.
            if (overwrite && File.Exists(destinationFilePath))
            {
                File.Delete(destinationFilePath);
            }
            File.Move(sourceFilePath, destinationFilePath);
        }
    }
}
