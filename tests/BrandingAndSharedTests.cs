/*
 * Checks small shared helpers directly, without the API server. These cover product path lookups,
 * text extraction and replacement between markers, RFC 3339 UTC conversion, reading name=value
 * lines from a file, and logging into a chosen directory. Each test builds its own objects and
 * files.
 */
using QuadaVia.SecondChance.BrandingNS;
using QuadaVia.SecondChance.Common.TextFile;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Shared;
using System;
using System.IO;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    public class BrandingAndSharedTests
    {
        /// <summary>
        /// DATADIR ends in a separator, and each underscore in a symbol adds a nested folder:
        /// DATADIR_Config_Files_Default gives DATADIR + Config/Files/Default/. The license file
        /// sits directly in DATADIR, the debug xml sits in INSTALLDIR, and an unknown file name
        /// maps to an empty string.
        /// </summary>
        [Fact]
        public void UnderscoredPathsAreFoldersBelowTheirPrefixAndFilesGoToTheirDirectory()
        {
            var paths = new ProductPaths();
            string dataDir = paths.GetDirectoryPath(ProductPathSymbolicName.DATADIR);
            char sep = Path.DirectorySeparatorChar;

            Assert.EndsWith(sep + "QuadaVia" + sep + "Second Chance" + sep, dataDir);
            Assert.Equal(dataDir + "Logs" + sep, paths.GetDirectoryPath(ProductPathSymbolicName.DATADIR_Logs));
            Assert.Equal(dataDir + "Config" + sep + "Files" + sep + "Default" + sep,
                         paths.GetDirectoryPath(ProductPathSymbolicName.DATADIR_Config_Files_Default));
            Assert.Equal(dataDir + "license.txt", paths.GetFilePath(ProductFileName.LicenseTxt));
            Assert.Equal(Path.Combine(paths.GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR), "productdebug.xml"),
                         paths.GetFilePath(ProductFileName.ProductdebugXml));
            Assert.Equal(string.Empty, paths.GetFilePath("unknown.txt"));
        }

        [Fact]
        public void ExtractorAndReplacerHandleAMissingEndMarker()
        {
            // When the end marker is missing, GetStringBetween takes the rest of the text by
            // default ("a=b" gives "b"). With allowEndToNotExistInText: false it returns empty.
            // The split happens at the last backslash.
            var extractor = new ExtractorFromString();
            Assert.Equal("b", extractor.GetStringBetween("a=b;c", "=", ";"));
            Assert.Equal("b", extractor.GetStringBetween("a=b", "=", ";"));
            Assert.Equal(string.Empty, extractor.GetStringBetween("a=b", "=", ";", allowEndToNotExistInText: false));
            Assert.Equal(Tuple.Create(@"C:\dir", "file.exe"), extractor.SplitRest_LastStartsAfterSeparator(@"C:\dir\file.exe", @"\"));

            // The replacer keeps the same rule. A missing end marker lets it replace up to the end
            // of the text, and with that disallowed the input comes back unchanged.
            var replacer = new StringReplacer();
            Assert.Equal("<a>X</a>", replacer.ReplaceStringBetween("<a>old</a>", "<a>", "</a>", "X"));
            Assert.Equal("key=X", replacer.ReplaceStringBetween("key=old", "key=", ";", "X"));
            Assert.Equal("key=old", replacer.ReplaceStringBetween("key=old", "key=", ";", "X", allowEndToNotExistInText: false));
        }

        [Fact]
        public void Rfc3339ConversionRoundTripsUtcAndRefusesLocalTime()
        {
            // Only UTC values convert. The Z-suffixed string parses back to an equal value of kind
            // Utc, a dotted date fails TryParse, and a Local value throws ArgumentException.
            var conversion = new Rfc3339Iso8601DateTimeConversion();
            var utc = new DateTime(2026, 12, 14, 6, 30, 15, DateTimeKind.Utc);

            Assert.Equal("2026-12-14T06:30:15Z", conversion.ToString(utc));
            Assert.True(conversion.TryParse("2026-12-14T06:30:15Z", out DateTime parsed));
            Assert.Equal(utc, parsed);
            Assert.Equal(DateTimeKind.Utc, parsed.Kind);
            Assert.False(conversion.TryParse("14.12.2026", out _));
            Assert.Throws<ArgumentException>(() => conversion.ToString(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Local)));
        }

        [Fact]
        public void IniFileReadsTheValueOfANameUpToTheLineEnd()
        {
            string filePath = Path.GetTempFileName();
            // OldLicenseKey comes first, so returning "abc" shows the whole name is matched, not a
            // suffix. The proxy value keeps its colons, and an absent name reads as empty.
            File.WriteAllText(filePath, "OldLicenseKey=old" + Environment.NewLine + "LicenseKey=abc" + Environment.NewLine + "ProxyServer=http://proxy:8080" + Environment.NewLine);
            var iniFile = new IniFile(filePath);

            Assert.Equal("abc", iniFile.Read("LicenseKey"));
            Assert.Equal("http://proxy:8080", iniFile.Read("ProxyServer"));
            Assert.Equal(string.Empty, iniFile.Read("Missing"));
        }

        [Fact]
        public void LogLinesReachAFileInTheDirectorySet()
        {
            // A fresh GUID-named folder keeps older log files out of the check. The first .log
            // file found must hold the level, the full type name and the message on one line, plus
            // the exception's type and message.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            new LogBackendStore().SetDirectory(directory);

            LoggerFactory.GetLogger(typeof(BrandingAndSharedTests)).Error("line for the test", exc: new InvalidOperationException("inner"));

            string text = File.ReadAllText(Directory.GetFiles(directory, "*.log")[0]);
            Assert.Contains("ERROR QuadaVia.SecondChance.Tests.BrandingAndSharedTests - line for the test", text);
            Assert.Contains("InvalidOperationException: inner", text);
        }
    }
}
