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
            var result = string.Empty;

            // The file is read once and cached, and later calls parse the cached text. An empty
            // file is read again on every call.
            if (string.IsNullOrEmpty(fileContent))
            {
                fileContent = File.ReadAllText(filePath);
            }

            // The value runs from "name=" to the end of its line, or to the end of the file on the
            // last line. A missing name gives an empty string.
            result = new ExtractorFromString().GetStringBetween(fileContent, name + "=", Environment.NewLine);

            return result;
        }

    }

    public class IniFilePath
    {
        public const string AutoupdateParametersIni = @"C:\temp\sc\AutoupdateParameters.ini";
    }
}
