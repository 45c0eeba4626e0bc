// Stand-in for the installer's three outside servers, run on this machine: the download CDN (the
// files of a folder), the Finder event API and Sentry. It prints what it is sent and stores nothing.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    class Program
    {
        /// <summary>
        /// Usage: Server.exe PORT FOLDER. Listens on http://127.0.0.1:PORT/ until it is stopped.
        /// </summary>
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context, args[1]);
                }
                catch (Exception e)
                {
                    Print("error: " + e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string folder)
        {
            var path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "GET")
            {
                var file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
                if (File.Exists(file))
                {
                    Reply(context, 200, File.ReadAllBytes(file));
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
            }
            else if (context.Request.HttpMethod == "POST" && path == "/v2/event/json")
            {
                TakeFinderMessage(context);
            }
            else if (context.Request.HttpMethod == "POST" && path.StartsWith("/api/") && path.EndsWith("/envelope/"))
            {
                TakeSentryEnvelope(context);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        private static void TakeFinderMessage(HttpListenerContext context)
        {
            JObject message;
            try
            {
                message = JObject.Parse(ReadBody(context.Request));
            }
            catch (JsonException)
            {
                message = null;
            }
            var user = message?.SelectToken("user.user_unique_id");
            var events = message?["events"] as JArray;
            if (context.Request.Headers["X-MCS-AppKey"] == null || user == null || events == null || events.Count == 0)
            {
                Reply(context, 400, Encoding.UTF8.GetBytes("{\"message\":\"bad request\"}"));
                return;
            }
            foreach (var finderEvent in events)
            {
                Print($"finder: {finderEvent["event"]} user={user} app_version={message.SelectToken("header.app_version")} client_ip={message.SelectToken("header.client_ip")}");
            }
            Reply(context, 200, Encoding.UTF8.GetBytes("{\"message\":\"success\"}"));
        }

        /// <summary>
        /// An envelope is a header line, then for each item a header line and a payload line.
        /// </summary>
        private static void TakeSentryEnvelope(HttpListenerContext context)
        {
            var lines = ReadBody(context.Request).Split('\n');
            var eventId = (string)JObject.Parse(lines[0])["event_id"];
            for (var i = 1; i + 1 < lines.Length; i += 2)
            {
                if ((string)JObject.Parse(lines[i])["type"] != "event")
                {
                    continue;
                }
                var sentryEvent = JObject.Parse(lines[i + 1]);
                var exception = sentryEvent.SelectToken("exception.values[-1:]");
                Print($"sentry: {sentryEvent["level"]} {sentryEvent.SelectToken("logentry.message")} {exception?["type"]}: {exception?["value"]}");
            }
            Reply(context, 200, Encoding.UTF8.GetBytes(new JObject { ["id"] = eventId }.ToString(Formatting.None)));
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            var input = request.Headers["Content-Encoding"] == "gzip"
                ? new GZipStream(request.InputStream, CompressionMode.Decompress)
                : request.InputStream;
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static void Reply(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static void Print(string line)
        {
            Console.WriteLine(line);
            Console.Out.Flush();
        }
    }
}
