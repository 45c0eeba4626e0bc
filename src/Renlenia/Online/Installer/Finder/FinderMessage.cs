using Newtonsoft.Json;
using System.Collections.Generic;

namespace Renlenia.Online.Installer.Finder
{
    /// <summary>
    /// The body of one Finder request: the user, the header and the events.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FinderMessage
    {
        [JsonProperty("user")]
        public FinderUser User { get; set; }

        [JsonProperty("header")]
        public FinderHeader Header { get; set; }

        [JsonProperty("events")]
        public List<FinderEvent> Events { get; set; }
    }
}
