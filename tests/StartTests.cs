using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Renlenia.Online.Installer.Tests
{
    /// <summary>
    /// Runs the built installer under Mono with its home, temp and config folders in a temp folder
    /// and every setting pointing at a test server.
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private readonly byte[] wpfFile = Enumerable.Range(0, 1536).Select(i => (byte)i).ToArray();

        private readonly TestServer server;

        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public StartTests()
        {
            Directory.CreateDirectory(home);
            server = new TestServer(path =>
                path == "/RenleniaWindowsWPF_Full.exe" ? (200, wpfFile)
                : path == "/RenleniaWindowsWinform_Full.exe" ? (200, new byte[100])
                : path.EndsWith(".exe") ? (404, new byte[0])
                : (200, Encoding.UTF8.GetBytes("{\"message\":\"success\"}")));
            settings["FINDER_API_URL"] = server.Url + "v2/event/json";
            settings["SENTRY_DSN"] = server.Url.Replace("http://", "http://key@") + "5";
            settings["WINFORMS_CLIENT_DOWNLOAD_LINK"] = server.Url + "RenleniaWindowsWinform_Full.exe";
            settings["WPF_CLIENT_DOWNLOAD_LINK"] = server.Url + "RenleniaWindowsWPF_Full.exe";
            settings["WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO"] = server.Url + "demo/RenleniaWindowsWinform_Full.exe";
            settings["WPF_CLIENT_DOWNLOAD_LINK_DEMO"] = server.Url + "demo/RenleniaWindowsWPF_Full.exe";
        }

        [Fact]
        public void DownloadsTheClientAndSendsOneUserIdPerMachine()
        {
            var first = Run("--wpf", "--campaign", "C1");

            Assert.Equal(0, first.ExitCode);
            var saved = Path.Combine(home, "RenleniaWindowsWPF_Full.exe");
            Assert.Equal(wpfFile, File.ReadAllBytes(saved));
            Assert.Equal(saved + " 1.5 KB", first.Output.Trim());
            Assert.Equal(new[] { ("download_start", "C1"), ("download_finish", "C1") }, FinderEvents());

            Assert.Equal(0, Run().ExitCode);
            Assert.Equal(0, Run().ExitCode);
            var ids = FinderEvents().Skip(2).Select(e => e.User).Distinct().ToList();
            Assert.Single(ids);
            Assert.True(Guid.TryParse(ids[0], out _));

            var log = File.ReadAllLines(Path.Combine(home, "config", "FenvoVio", "debug.log"));
            Assert.Single(log, line => line.StartsWith("[INFO") && line.Contains("Downloaded"));
            Assert.DoesNotContain(log, line => line.Contains("WPF"));
        }

        [Fact]
        public void AFailedDownloadPrintsTheNetworkingMessageAndReachesSentry()
        {
            // Mono prints UTF-8 only when the user's locale is installed, so it is built here.
            var locales = Directory.CreateDirectory(Path.Combine(home, "locales")).FullName;
            Process.Start("localedef", $"-i zh_CN -f UTF-8 \"{locales}/zh_CN.UTF-8\"").WaitForExit();
            settings["LOCPATH"] = locales;
            settings["LANG"] = "zh_CN.UTF-8";
            settings["WINFORMS_CLIENT_DOWNLOAD_LINK"] = server.Url + "missing.exe";

            var run = Run();

            Assert.Equal(1, run.ExitCode);
            Assert.Equal("首次启动需要联网完成初始化操作", run.Output.Trim());
            Assert.Equal(new[] { "download_start", "download_fail" }, FinderEvents().Select(e => e.Event));
            Assert.Contains(server.Received(), r => r.Path == "/api/5/envelope/" && r.Body.Contains("\"type\":\"event\""));
        }

        private (int ExitCode, string Output) Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RenleniaOnlineInstaller.exe");
            var info = new ProcessStartInfo("mono", $"\"{exe}\" {string.Join(" ", args)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            info.EnvironmentVariables.Remove("LC_ALL");
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["TMPDIR"] = home;
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, "config");
            foreach (var setting in settings)
            {
                info.EnvironmentVariables[setting.Key] = setting.Value;
            }
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        private List<(string Event, string User)> FinderEvents()
        {
            return server.Received().Where(r => r.Path == "/v2/event/json").Select(r => JObject.Parse(r.Body))
                .Select(json => ((string)json["events"][0]["event"], (string)json["user"]["user_unique_id"])).ToList();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(home, true);
        }
    }
}
