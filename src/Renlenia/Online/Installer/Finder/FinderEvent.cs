using Newtonsoft.Json;

namespace Renlenia.Online.Installer.Finder
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FinderEvent
    {
        public FinderEvent(string eventName)
        {
            EventName = eventName;
        }

        [JsonProperty("event")]
        public string EventName { get; }
    }
}
