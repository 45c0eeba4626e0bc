using System;
using Renlenia.Online.Installer.Common;
using Xunit;

namespace Renlenia.Online.Installer.Tests
{
    public class CommonTests
    {
        [Fact]
        public void DemoModeSwitchesBothLinksToTheDemoAddressesAndBack()
        {
            foreach (var name in new[] { "WINFORMS_CLIENT_DOWNLOAD_LINK", "WPF_CLIENT_DOWNLOAD_LINK", "WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO", "WPF_CLIENT_DOWNLOAD_LINK_DEMO" })
            {
                Environment.SetEnvironmentVariable(name, "http://127.0.0.1/" + name);
            }

            Config.IsRunInDemo = true;
            Assert.Equal("http://127.0.0.1/WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO", Config.WinFormsClientDownloadLink);
            Assert.Equal("http://127.0.0.1/WPF_CLIENT_DOWNLOAD_LINK_DEMO", Config.WpfClientDownloadLink);

            Config.IsRunInDemo = false;
            Assert.Equal("http://127.0.0.1/WINFORMS_CLIENT_DOWNLOAD_LINK", Config.WinFormsClientDownloadLink);
            Assert.Equal("http://127.0.0.1/WPF_CLIENT_DOWNLOAD_LINK", Config.WpfClientDownloadLink);
        }

        [Fact]
        public void ShortFormatSizeTakesTheLargestUnitUpToPetabytes()
        {
            Assert.Equal("1.5 KB", Extensions.ToShortFormatSize(1536));
            Assert.Equal("2048 PB", Extensions.ToShortFormatSize(2048 * Math.Pow(1024, 5)));
        }
    }
}
