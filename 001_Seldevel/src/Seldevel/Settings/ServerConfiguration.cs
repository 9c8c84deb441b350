using Newtonsoft.Json.Linq;

namespace Seldevel.Settings
{
    /// <summary>
    /// A collector configuration, one entry of the data folder's configurations.json. Alerts holds
    /// the alerts as JSON.
    /// </summary>
    public class ServerConfiguration : IBaseConfiguration
    {
        public string ID { get; set; } = "default";

        public EngineSettings Engine { get; set; } = new EngineSettings();

        public JArray Alerts { get; set; }
    }
}
