using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Renlenia.Online.Installer.Tests
{
    /// <summary>
    /// A loopback HTTP listener that records each request's path and (un-gzipped) body and answers
    /// what the test scripts for the path.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        private readonly Func<string, (int Status, byte[] Body)> answer;

        private readonly List<(string Path, string Body)> requests = new List<(string Path, string Body)>();

        public string Url { get; }

        public TestServer(Func<string, (int Status, byte[] Body)> answer)
        {
            this.answer = answer;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public List<(string Path, string Body)> Received()
        {
            lock (requests)
            {
                return new List<(string Path, string Body)>(requests);
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var request = context.Request;
                var input = request.Headers["Content-Encoding"] == "gzip"
                    ? new GZipStream(request.InputStream, CompressionMode.Decompress)
                    : request.InputStream;
                var received = new StreamReader(input, Encoding.UTF8).ReadToEnd();
                lock (requests)
                {
                    requests.Add((request.Url.AbsolutePath, received));
                }
                var (status, body) = answer(request.Url.AbsolutePath);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
