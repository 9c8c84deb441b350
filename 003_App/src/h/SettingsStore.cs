namespace h
{
    internal static class SettingsStore
    {
        // Nothing in this program locks the settings, so they may always be edited.
        public static bool a() => true;
    }
}
