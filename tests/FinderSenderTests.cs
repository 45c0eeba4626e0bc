using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Renlenia.Online.Installer.Common;
using Renlenia.Online.Installer.Finder;
using Xunit;

namespace Renlenia.Online.Installer.Tests
{
    public class FinderSenderTests
    {
        public FinderSenderTests()
        {
            // A campaign id keeps the user id out of this machine's registry.
            Config.WebCampaign = new WebCampaign { ID = "T1" };
        }

        [Theory]
        [InlineData("200", "success", 1)]
        [InlineData("429 200", "success", 2)]
        [InlineData("200", "failure", 1)]
        [InlineData("400", "success", 1)]
        [InlineData("413", "success", 1)]
        [InlineData("503", "success", 1)]
        [InlineData("418", "success", 1)]
        public void SendsAgainOnlyWhenThrottled(string statuses, string message, int sends)
        {
            var answers = new Queue<int>(statuses.Split(' ').Select(int.Parse));
            var body = Encoding.UTF8.GetBytes("{\"message\":\"" + message + "\"}");
            using (var server = new TestServer(path => (answers.Count > 1 ? answers.Dequeue() : answers.Peek(), body)))
            {
                Environment.SetEnvironmentVariable("FINDER_API_URL", server.Url + "v2/event/json");

                FinderSender.SendEventAsync(new FinderEvent("test"));

                Assert.Equal(sends, server.Received().Count);
            }
        }

        [Fact]
        public void NoListenerThrowsNothing()
        {
            var closed = new TestServer(path => (200, new byte[0]));
            closed.Dispose();
            Environment.SetEnvironmentVariable("FINDER_API_URL", closed.Url + "v2/event/json");

            FinderSender.SendEventAsync(new FinderEvent("test"));
        }
    }
}
