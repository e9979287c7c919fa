using System;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class CommandLineOfProgram
    {
        private readonly string commandLine;

        public CommandLineOfProgram (string commandLine)
        {
            this.commandLine = commandLine;
        }

        /// <summary>
        /// When the installer is executed with this command line parameter (and nothing else)
        /// it should work like a product upgrade. It should not demand a license key.
        /// </summary>
        public bool Is_ProductUpgrade ()
        {
            // This is a plain substring match, so the value must be exactly "1" in double quotes
            // with a single blank after the option.
            return commandLine.Contains ("--ProductUpgrade \"1\"");
        }

        public string GetLicenseKey ()
        {
            // Returns the text between --LicenseKey " and the next double quote. A value of "_"
            // alone counts as empty.
            return ReplaceUnderscoreWithBlank (new Shared.ExtractorFromString ().GetStringBetween (commandLine, @"--LicenseKey """, "\"", true));
        }

        /// <summary>
        /// Silent mode is implied by a given license key or a product upgrade, not only by
        /// --IsSilent. In silent mode no input boxes or message boxes are shown.
        /// </summary>
        public bool IsSilent ()
        {
            if (! string.IsNullOrEmpty (GetLicenseKey()))
            {
                return true;
            }

            if (Is_ProductUpgrade ())
            {
                return true;
            }

            if (commandLine.Contains ("--IsSilent"))
            {
                return true;
            }

            return false;
        }

        public bool Is_Install ()
        {
            // Substring match, so any option that begins with "--Install" also counts as an
            // install.
            return (commandLine.Contains ("--Install"));
        }

        public bool Is_Uninstall ()
        {
            return commandLine.Contains ("--Uninstall");
        }

        public string GetProxyServer ()
        {
            return ReplaceUnderscoreWithBlank (new Shared.ExtractorFromString ().GetStringBetween (commandLine, @"--ProxyServer """, "\"", true));
        }

        public bool Is_StopOpmanagerexe ()
        {
            return commandLine.Contains ("--StopOpmanagerexe");
        }

        /// <summary>
        /// QuadaVia DataDir Setup actions/scripts turn " " to "_" to make them have a cleaner command line.
        /// Therefore we have to do the opposite here.
        /// </summary>
        private string ReplaceUnderscoreWithBlank (string text)
        {
            // Only a value that is exactly "_" is mapped to empty. Underscores inside longer
            // values are kept as they are.
            if (text == @"_")
            {
                return string.Empty;
            }

            return text;
        }
    }
}
