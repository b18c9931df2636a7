using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using CineBot.Processors;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CineBot.Tests
{
    /// <summary>
    /// Starts the web stand-in (unless one answers already) and gives the tests a working folder
    /// holding the chromedriver link and the data folder the settings name.
    /// </summary>
    public class StandIns : IDisposable
    {
        /// <summary>
        /// The same port is used by the proxy variables, the server URL and the readiness probe.
        /// </summary>
        public const int Port = 8080;
        public static readonly string Root = FindRoot();
        /// <summary>
        /// The GUID in "N" form gives each run its own folder name.
        /// </summary>
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "cinebot-tests-" + Guid.NewGuid().ToString("N"));
        public static string Data => Path.Combine(Work, "data");

        private readonly Process _website;

        public StandIns()
        {
            Directory.CreateDirectory(Path.Combine(Work, "driver"));
            Directory.CreateDirectory(Data);
            File.CreateSymbolicLink(Path.Combine(Work, "driver", "chromedriver"), "/usr/bin/chromedriver");
            // Relative paths used by the processor now resolve inside Work.
            Environment.CurrentDirectory = Work;
            // HttpClient reads http_proxy by default, so requests for the site's URLs reach the
            // local server. no_proxy keeps loopback requests direct.
            Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{Port}");
            Environment.SetEnvironmentVariable("no_proxy", "localhost,127.0.0.1");
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("fr-FR");

            // When a server already answers, _website stays null, so Dispose kills nothing.
            if (Answers())
                return;

            var dll = Directory.GetFiles(Path.Combine(Root, "stubs", "WebSite", "bin"), "WebSite.dll", SearchOption.AllDirectories).First();
            // Standard output is read asynchronously with an empty handler, so the server cannot
            // stall on a full pipe.
            _website = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{Port}") { RedirectStandardOutput = true, RedirectStandardError = true });
            _website.OutputDataReceived += (s, e) => { };
            _website.BeginOutputReadLine();
            // Polls up to 100 times at 200 ms, about 20 seconds plus probe timeouts, and then
            // continues even if the server never answers.
            for (var i = 0; i < 100 && !Answers(); i++)
                Thread.Sleep(200);
        }

        /// <summary>
        /// Runs the mode with its arguments, as Main does.
        /// </summary>
        public static void Run(params string[] param)
        {
            // Prepends "-mode", so Run("series") passes {"-mode", "series"}.
            new AllocineProcessor("http://www.allocine.fr").Process(new[] { "-mode" }.Concat(param).ToArray());
        }

        /// <summary>
        /// Empties the data folder, then writes the given collections: name, JSON array.
        /// </summary>
        public static void SetData(params (string name, string json)[] collections)
        {
            // Each test sees only the collections it writes, for example data/series.json.
            foreach (var file in Directory.GetFiles(Data))
                File.Delete(file);
            foreach (var (name, json) in collections)
                File.WriteAllText(Path.Combine(Data, name + ".json"), json);
        }

        private static bool Answers()
        {
            try
            {
                // UseProxy is false so the probe is not routed through the proxy set above. Any
                // response, whatever its status, counts as answering, because only an exception
                // returns false.
                using (var client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(2) })
                    client.GetAsync($"http://127.0.0.1:{Port}/").Wait();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string FindRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries to the first ancestor folder that holds "stubs".
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
                folder = folder.Parent;
            return folder.FullName;
        }

        public void Dispose()
        {
            if (_website != null && !_website.HasExited)
                _website.Kill(true);
            Directory.Delete(Work, true);
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }
}
