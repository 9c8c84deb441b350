using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Seldevel.Settings
{
    /// <summary>
    /// Plain JSON files in one folder: settings.json holds the ServerSettings and
    /// configurations.json the list of ServerConfiguration. A missing file reads as empty.
    /// </summary>
    public class SettingStorage
    {
        private const string SettingsFile = "settings.json";

        private const string ConfigurationsFile = "configurations.json";

        private readonly string folder;

        private readonly JsonSerializerSettings serializerSettings;

        public SettingStorage(string folder, JsonSerializerSettings serializerSettings)
        {
            this.folder = folder;
            this.serializerSettings = serializerSettings;
        }

        public Func<Seldevel.Licensing.LicenseStatusMode> GetLastEffectiveMode { get; set; }

        public ServerSettings GetServerSettings()
        {
            return this.Read<ServerSettings>(SettingsFile) ?? new ServerSettings();
        }

        /// <summary>
        /// An unknown or null id gives the settings' default configuration, else the first one,
        /// else a built-in default.
        /// </summary>
        public ServerConfiguration GetServerConfiguration(string id)
        {
            List<ServerConfiguration> configurations = this.Read<List<ServerConfiguration>>(ConfigurationsFile) ?? new List<ServerConfiguration>();
            string defaultId = this.GetServerSettings().DefaultConfigID;
            return configurations.FirstOrDefault(x => id != null && x.ID == id)
                ?? configurations.FirstOrDefault(x => x.ID == defaultId)
                ?? configurations.FirstOrDefault()
                ?? new ServerConfiguration();
        }

        public void UseMagHubConfigUrl(string url)
        {
            ServerSettings settings = this.GetServerSettings();
            settings.MagHubConfigUrl = url;
            File.WriteAllText(Path.Combine(this.folder, SettingsFile), JsonConvert.SerializeObject(settings, Formatting.Indented, this.serializerSettings));
        }

        private T Read<T>(string file)
        {
            string path = Path.Combine(this.folder, file);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), this.serializerSettings) : default(T);
        }
    }
}
