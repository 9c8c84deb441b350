// Stands in for the desktop's browser: it records each URL it is asked to open.
using System.Collections.Generic;

namespace f
{
    public static class BrowserLauncher
    {
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static void A(string url)
        {
            OpenedUrls.Add(url);
        }
    }
}
