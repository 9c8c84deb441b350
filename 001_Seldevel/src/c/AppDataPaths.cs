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
        /// Nothing in this program stores a licence mode in the app-data folder, so the mode is the
        /// unlicensed value.
        /// </summary>
        public Seldevel.Licensing.LicenseStatusMode GetLastEffectiveMode()
        {
            return default(Seldevel.Licensing.LicenseStatusMode);
        }
    }
}
