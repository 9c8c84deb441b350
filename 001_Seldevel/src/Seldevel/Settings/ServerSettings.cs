namespace Seldevel.Settings
{
    /// <summary>
    /// The data folder's settings.json.
    /// </summary>
    public class ServerSettings
    {
        public string DatabaseFolder { get; set; }

        public string DefaultConfigID { get; set; }

        public string MagHubConfigUrl { get; set; }
    }
}
