namespace Renlenia.Online.Installer.Common
{
    /// <summary>
    /// The web campaign that the installer was started from; its ID is the user id sent to Finder.
    /// </summary>
    public class WebCampaign
    {
        public string ID { get; set; }
    }
}
