using Newtonsoft.Json;

namespace Renlenia.Online.Installer.Finder
{
    /// <summary>
    /// The answer of the Finder API; a message of "success" means the events were taken.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FinderResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
