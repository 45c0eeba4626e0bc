using System;
using System.IO;
using System.Net;
using Renlenia.Online.Installer.Common;
using Renlenia.Online.Installer.Finder;

namespace App
{
    class Program
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Downloads the client installer into the temp folder: --wpf takes the WPF client instead of
        /// the WinForms one, --demo the demo CDN, --campaign ID the web campaign. Returns 1 when the
        /// download fails.
        /// </summary>
        static int Main(string[] args)
        {
            LogSetup.ConfigureLogging(Config.InstallerLogFile, Environment.GetEnvironmentVariable("SENTRY_DSN") ?? Config.SentryDsn);
            try
            {
                var campaign = Array.IndexOf(args, "--campaign");
                if (campaign >= 0 && campaign + 1 < args.Length)
                {
                    Config.WebCampaign = new WebCampaign { ID = args[campaign + 1] };
                }
                Config.IsRunInDemo = Array.IndexOf(args, "--demo") >= 0;
                var link = Array.IndexOf(args, "--wpf") >= 0 ? Config.WpfClientDownloadLink : Config.WinFormsClientDownloadLink;
                var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(link).LocalPath));

                FinderSender.SendEventAsync(new FinderEvent("download_start"));
                try
                {
                    using (var client = new DownloadClient())
                    {
                        client.DownloadFile(link, path);
                    }
                }
                catch (WebException e)
                {
                    logger.Error("Download failed: " + link, e);
                    FinderSender.SendEventAsync(new FinderEvent("download_fail"));
                    Console.WriteLine(LocalizedStrings.NetworkingRequired);
                    return 1;
                }
                logger.Info("Downloaded " + link + " to " + path);
                FinderSender.SendEventAsync(new FinderEvent("download_finish"));
                Console.WriteLine(path + " " + Extensions.ToShortFormatSize(new FileInfo(path).Length));
                return 0;
            }
            finally
            {
                // Closes the appenders, so the Sentry appender sends what is queued.
                log4net.LogManager.Shutdown();
            }
        }
    }
}
