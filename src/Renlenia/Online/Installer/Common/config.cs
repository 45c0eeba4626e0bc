/*
 * Holds installer-wide static settings: the Sentry DSN, client download URLs, log paths, an upload
 * size limit, the app version and a list of signer names. The download links are worked out again
 * on every read. IsRunInDemo picks the demo or production pair, and an environment variable
 * overrides the built-in URL. Set IsRunInDemo before reading the links.
 */
using Sentry;
using System;
using System.IO;
using System.Reflection;

namespace Renlenia.Online.Installer.Common
{
    public static class Config
    {
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/5";

        #region Downloaders

        private static WebCampaign _webCampaign;
        public const string WinFormsClientDownloadLink_Demo = "https://pkg-cdn-demo.example/static/exe/installer/RenleniaWindowsWinform_Full.exe";
        public const string WpfClientDownloadLink_Demo = "https://pkg-cdn-demo.example/static/exe/installer/RenleniaWindowsWPF_Full.exe";

        public static WebCampaign WebCampaign
        {
            get { return _webCampaign; }
            set
            {
                _webCampaign = value;
            }
        }

        /// <summary>
        /// This defaults to false, so links read before it is set return the production URLs.
        /// </summary>
        private static bool _isRunInDemo = false;
        public static bool IsRunInDemo { get { return _isRunInDemo; } set { _isRunInDemo = value; } }

        public static string WinFormsClientDownloadLink
        {
            get
            {
                if (IsRunInDemo)
                {
                    // The ?? operator falls back only on null, so a variable that is set but empty
                    // is returned as an empty URL.
                    return Environment.GetEnvironmentVariable("WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO") ?? WinFormsClientDownloadLink_Demo;
                }
                return Environment.GetEnvironmentVariable("WINFORMS_CLIENT_DOWNLOAD_LINK") ?? "https://www.example/static/exe/installer/RenleniaWindowsWinform_Full.exe";
            }
        }

        public static string WpfClientDownloadLink
        {
            get
            {
                if (IsRunInDemo)
                {
                    return Environment.GetEnvironmentVariable("WPF_CLIENT_DOWNLOAD_LINK_DEMO") ?? WpfClientDownloadLink_Demo;
                }
                return Environment.GetEnvironmentVariable("WPF_CLIENT_DOWNLOAD_LINK") ?? "https://www.example/static/exe/installer/RenleniaWindowsWPF_Full.exe";
            }
        }


        #endregion

        #region Log

        /// <summary>
        /// These paths sit in the current user's ApplicationData folder and are computed once, when
        /// the type is first initialized.
        /// </summary>
        public static readonly string LogsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenvoVio");
        public static readonly string InstallerLogFile = Path.Combine(LogsDir, "debug.log");
        public static readonly string InstallErrorLogFile = Path.Combine(LogsDir, "error.log");

        #endregion

        #region Upload

        /// <summary>
        /// This is 512 × 1024 = 524288 bytes.
        /// </summary>
        public static readonly long LogFileUploadSizeLimit = 512 * 1024;

        #endregion

        #region Version

        public static readonly string AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        #endregion

        #region Signature

        public static string[] DigitalSignatureSigners = {
            "Renlenia Inc.",
            "Renlenia inc.",
            "示例股份有限公司",
            "Partner_Electron_Inc",
            "Partner_inc"
        };

        #endregion
    }
}
