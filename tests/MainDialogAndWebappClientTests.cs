/*
 * Runs the client against a fresh ApiServerStandIn for each test, created as a field and disposed
 * through IDisposable, so every test has its own settings, domains and actions files. Prompt
 * drives the dialog wrapper for one URL under a 60-second cancellation and returns whether the
 * link may proceed. SetSetting edits the server's settings file so the next request sees the new
 * value. The tests cover storing settings and their etag, links that pass without a prompt,
 * fallback on a server error, license validation, and the config cache's encrypted file, its
 * backup and reloads.
 */
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    public class MainDialogAndWebappClientTests : IDisposable
    {
        private readonly ApiServerStandIn server = new ApiServerStandIn();

        public void Dispose() => server.Dispose();

        private bool Prompt(string url)
        {
            MainDialogWrapper.Initialize();
            var data = new GenericPromptData { SuspensionInfo = new SuspensionInfo { Url = url, ProcessName = "test" } };
            using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
            {
                return MainDialogWrapper.Show(data, cancellation.Token);
            }
        }

        private void SetSetting(string name, string jsonValue)
        {
            var text = File.ReadAllText(server.SettingsFile);
            // The JSON is cut at its last closing brace and the new member is appended with a new
            // brace: {"a": 1} with ("b", "2") becomes {"a": 1, "b": 2}. The file must hold an
            // object with at least one member, because the added text starts with a comma.
            text = text.Substring(0, text.LastIndexOf('}'));
            File.WriteAllText(server.SettingsFile, text + $", \"{name}\": {jsonValue}}}");
        }

        [Fact]
        public void CheckCallStoresTheSettingsAndEtagTheServiceSends()
        {
            SetSetting("unkMessagePromptText", "{\"text\": \"Unknown link, check it\", \"visible\": true}");
            SetSetting("badAllowButton", "{\"text\": \"Continue\", \"visible\": false}");
            SetSetting("clientProxy", "{\"url\": \"http://proxy.example:3128\"}");

            new ApiCallOfTypeCheckOperational().DoApiCallOfTypeCheck();

            // The stored etag must equal the lowercase hex SHA-1 of the settings file's bytes.
            // Initialize reads the stored config back from disk before the check.
            string etag = BitConverter.ToString(SHA1.Create().ComputeHash(File.ReadAllBytes(server.SettingsFile))).Replace("-", "").ToLower();
            KB4UCConfigCache.Instance.Initialize();
            Assert.Equal(etag, KB4UCConfigCache.Instance.Config.SettingsEtag);
            Assert.Equal("Unknown link, check it", KB4UCConfigCache.Instance.Config.UnkMessagePromptText);
            Assert.Equal(server.Token, KB4UCConfigCache.Instance.Config.AuthToken);
            // visible: false in a setting object becomes a false flag, and the url of the proxy
            // object becomes ClientProxyUrl.
            Assert.False(KB4UCConfigCache.Instance.Config.BadAllowButtonVisible);
            Assert.Equal("http://proxy.example:3128", KB4UCConfigCache.Instance.Config.ClientProxyUrl);
        }

        [Fact]
        public void LinksThatNeedNoPromptPassAndArePostedAsContinuedWithoutPrompt()
        {
            // Each passing link adds one line to the actions file, so these four prompts give the
            // four lines counted at the end.
            Assert.True(Prompt("https://www.good.example/page"));
            Assert.Contains("\"kb4Disposition\": \"KNOWN_GOOD\"", server.LastAction());
            Assert.Contains("\"actionTaken\": \"CONTINUED_NO_PROMPT\"", server.LastAction());

            // A loopback host counts as internal and passes.
            Assert.True(Prompt("http://127.0.0.1/intranet"));
            Assert.Contains("\"internalHost\": true", server.LastAction());

            // With prompts for phishing tests off, a test link passes with no observer mode. After
            // OBSERVE_ONLY, a known bad link also passes, but it is marked as observer mode.
            SetSetting("promptForPhishingTests", "false");
            Assert.True(Prompt("https://phish-test.example/campaign"));
            Assert.Contains("\"kb4Disposition\": \"PHISHING_TEST\"", server.LastAction());
            Assert.DoesNotContain("observerMode", server.LastAction());

            SetSetting("showPromptOptions", "\"OBSERVE_ONLY\"");
            Assert.True(Prompt("https://www.bad.example/login"));
            Assert.Contains("\"kb4Disposition\": \"KNOWN_BAD\"", server.LastAction());
            Assert.Contains("\"observerMode\": true", server.LastAction());
            Assert.Equal(4, server.Actions().Length);
        }

        [Fact]
        public void AnErrorFromTheServiceLetsTheLinkPass()
        {
            // A domains file that is not JSON makes the service fail. The link still passes, and
            // its action is still posted with the URL.
            File.WriteAllText(server.DomainsFile, "broken");

            Assert.True(Prompt("https://www.bad.example/login"));
            Assert.Contains("\"url\": \"https://www.bad.example/login\"", server.LastAction());
            Assert.Contains("\"actionTaken\": \"CONTINUED_NO_PROMPT\"", server.LastAction());
        }

        [Fact]
        public void RefusedLicenseKeyIsNotValidAndRegistersNothing()
        {
            // A refused key leaves isValid false, the endpoint id at 0 and the stored key empty.
            new OperationalInitializer().InitializeOperational_ValidateLicenseKey("REFUSED-KEY", out bool isValid);

            Assert.False(isValid);
            Assert.Equal(0u, KB4UCConfigCache.Instance.Config.EndPointId);
            Assert.Equal(string.Empty, KB4UCConfigCache.Instance.Config.LicenseKey);
        }

        [Fact]
        public void ConfigCacheFallsBackToItsBackupWhenTheMainFileIsCorrupt()
        {
            // After two saves the backup also holds the beta config, as the later fallback shows.
            // The main file is encrypted, so its text lacks the plain value.
            KB4UCConfigCache.Instance.Config.Channel = "beta";
            KB4UCConfigCache.Instance.Save();
            KB4UCConfigCache.Instance.Save();
            string configFile = Path.Combine(DataDirAndEveryoneFullAccess.GetAppDataPath(), "kb4ucconfig.xml");
            Assert.DoesNotContain("beta", File.ReadAllText(configFile));

            // Plain text cannot be decrypted, so Initialize falls back to the backup, which still
            // has the channel and this test's token.
            File.WriteAllText(configFile, "not encrypted");
            KB4UCConfigCache.Instance.Initialize();

            Assert.Equal("beta", KB4UCConfigCache.Instance.Config.Channel);
            Assert.Equal(server.Token, KB4UCConfigCache.Instance.Config.AuthToken);

            // A prompt option this client does not know cannot be written; the files keep the last good config.
            SetSetting("showPromptOptions", "9");
            new ApiCallOfTypeCheckOperational().DoApiCallOfTypeCheck();
            new ApiCallOfTypeCheckOperational().DoApiCallOfTypeCheck();
            KB4UCConfigCache.Instance.Initialize();
            Assert.Equal("beta", KB4UCConfigCache.Instance.Config.Channel);
        }

        [Fact]
        public void ConfigWrittenByAnotherProcessIsReloadedAfterTheFirstSave()
        {
            // A new data folder starts with no config. The file is then written directly,
            // encrypted, as another process would write it.
            DataDirAndEveryoneFullAccess.InstallDir_ForTests = Path.Combine(server.Folder, "fresh");
            KB4UCConfigCache.Instance.Initialize();

            string configFile = Path.Combine(DataDirAndEveryoneFullAccess.GetAppDataPath(), "kb4ucconfig.xml");
            File.WriteAllText(configFile, new EncryptionForConfigurationFile().EncryptString(new KB4UCConfig { Channel = "outside" }.ToXmlString()));

            // Polls up to 100 times at 50 ms, about five seconds, for the cache to pick up the
            // outside write, and stops early once it has.
            for (int i = 0; i < 100 && KB4UCConfigCache.Instance.Config.Channel != "outside"; i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal("outside", KB4UCConfigCache.Instance.Config.Channel);
        }
    }
}
