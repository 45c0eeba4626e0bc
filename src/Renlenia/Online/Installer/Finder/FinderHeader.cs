using Newtonsoft.Json;

namespace Renlenia.Online.Installer.Finder
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FinderHeader
    {
        internal FinderHeader(string appVersion, string ipv4)
        {
            AppVersion = appVersion;
            ClientIp = ipv4;
        }

        [JsonProperty("app_version")]
        public string AppVersion { get; }

        [JsonProperty("client_ip")]
        public string ClientIp { get; }
    }
}
