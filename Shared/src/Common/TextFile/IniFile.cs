using QuadaVia.SecondChance.BrandingNS;
using Shared;
using System;
using System.IO;

namespace QuadaVia.SecondChance.Common.TextFile
{
    public class IniFile
    {
        private readonly string filePath;
        private string fileContent;

        public IniFile(string filePath)
        {
            this.filePath = filePath;
        }

        public string Read(string name)
        {
            // The file is read once and cached, and later calls parse the cached text. An empty
            // file is read again on every call.
            if (string.IsNullOrEmpty(fileContent))
            {
                fileContent = File.ReadAllText(filePath);
            }

            // The value runs from "name=" at the start of a line to the end of that line, or to the
            // end of the file on the last line. A missing name gives an empty string.
            return new ExtractorFromString().GetStringBetween(Environment.NewLine + fileContent, Environment.NewLine + name + "=", Environment.NewLine);
        }

    }

    public class IniFilePath
    {
        // Beside the binaries, where only administrators may write, since the updater acts on it.
        public static readonly string AutoupdateParametersIni = Path.Combine(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR), "AutoupdateParameters.ini");
    }
}
