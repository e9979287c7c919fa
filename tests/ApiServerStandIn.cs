/*
 * Gives each test its own running copy of the Python server under stubs/api-server and points the
 * product's config at it. The constructor copies the stub's settings and domains files into a
 * fresh temp folder, picks a free loopback port and starts the server with that port, a random
 * token and the file paths. It then redirects the product's data folder into the temp folder and
 * saves a config naming the server. Dispose kills the server and clears the redirect. Parallel
 * test runs are off because the redirect and the config cache are shared static state.
 */
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaVia.SecondChance.Tests
{
    /// <summary>
    /// Starts stubs/api-server on a free port with this test's own token and files, and points the
    /// product's config (kept under a test folder of its own) at it.
    /// </summary>
    public sealed class ApiServerStandIn : IDisposable
    {
        public static readonly string RepositoryRoot = FindRepositoryRoot();

        private readonly Process process;

        /// <summary>
        /// Both values are new for each instance, so no two tests share a folder or a token.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "sc-test-" + Guid.NewGuid().ToString("N"));

        public string Token { get; } = Guid.NewGuid().ToString("N");

        public int Port { get; }

        public string ActionsFile => Path.Combine(Folder, "actions.jsonl");

        public string SettingsFile => Path.Combine(Folder, "settings.json");

        public string DomainsFile => Path.Combine(Folder, "domains.json");

        public string KitsFolder => Path.Combine(Folder, "kits");

        public ApiServerStandIn()
        {
            Directory.CreateDirectory(KitsFolder);
            File.Copy(Path.Combine(RepositoryRoot, "stubs", "api-server", "settings.json"), SettingsFile);
            File.Copy(Path.Combine(RepositoryRoot, "stubs", "api-server", "domains.json"), DomainsFile);
            // Port 0 lets the OS choose a free loopback port. The listener stops right away so the
            // Python server can bind that same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("python3",
                $"\"{Path.Combine(RepositoryRoot, "stubs", "api-server", "server.py")}\" --port {Port} --token {Token} " +
                $"--actions \"{ActionsFile}\" --kits \"{KitsFolder}\" --settings \"{SettingsFile}\" --domains \"{DomainsFile}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the server prints its first line, so no test request reaches the port
            // before the server listens.
            process.StandardOutput.ReadLine(); // "listening on ..."

            // The redirect must come before Initialize so that the cache loads and saves the
            // config under this test's folder.
            DataDirAndEveryoneFullAccess.InstallDir_ForTests = Path.Combine(Folder, "data");
            KB4UCConfigCache.Instance.Initialize();
            var config = KB4UCConfigCache.Instance.Config;
            config.ApiBaseURL = config.UpdateBaseURL = "127.0.0.1";
            config.ApiPort = config.UpdatePort = Port.ToString();
            config.AuthToken = Token;
            KB4UCConfigCache.Instance.Save();
        }

        public string[] Actions() => File.Exists(ActionsFile) ? File.ReadAllLines(ActionsFile) : new string[0];

        /// <summary>
        /// Gives an empty string when no action has been logged yet, so callers get text rather
        /// than null.
        /// </summary>
        public string LastAction() => Actions().LastOrDefault() ?? string.Empty;

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            DataDirAndEveryoneFullAccess.InstallDir_ForTests = null;
        }

        /// <summary>
        /// Climbs from the test binaries' folder until a folder holds QuadaViaSecondChance.sln. If
        /// none does, Parent becomes null and the loop throws.
        /// </summary>
        private static string FindRepositoryRoot()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(directory.FullName, "QuadaViaSecondChance.sln")))
            {
                directory = directory.Parent;
            }
            return directory.FullName;
        }
    }
}
