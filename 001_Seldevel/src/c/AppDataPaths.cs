namespace c
{
    /// <summary>
    /// The app-data folder: the data folder that Program.Main sets before the service starts.
    /// </summary>
    public class AppDataPaths
    {
        private static readonly AppDataPaths instance = new AppDataPaths();

        private string root;

        public static AppDataPaths A()
        {
            return instance;
        }

        public void SetRoot(string folder)
        {
            this.root = folder;
        }

        public string b()
        {
            return this.root;
        }

        /// <summary>
        /// The licensing part stores nothing in this folder (its service is a stand-in that always
        /// refuses), so the mode is the unlicensed value.
        /// </summary>
        public Seldevel.Licensing.LicenseStatusMode GetLastEffectiveMode()
        {
            return default(Seldevel.Licensing.LicenseStatusMode);
        }
    }
}
