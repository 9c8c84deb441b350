// Stands in for the cloud hub behind Magneto and Sentinel modes (an outside server). It records the
// collectors handed to it and answers only from the configuration URL it is given: the hub id is
// the URL's host and the sentinel targets are its "target" query values.
using System.Collections.Concurrent;
using System.Web;

namespace MagHubShared
{
    public static class CloudHub
    {
        public static readonly ConcurrentDictionary<string, MagHubConfigMode> Collectors = new ConcurrentDictionary<string, MagHubConfigMode>();

        public static void SetupCollector(string collectorID, MagHubConfigMode mode)
        {
            CloudHub.Collectors[collectorID] = mode;
        }

        public static string GetHubID(MagHubConfigUrl url)
        {
            return url.Uri.Host;
        }

        public static string[] GetSentinelTargets(MagHubConfigUrl url)
        {
            return HttpUtility.ParseQueryString(url.Uri.Query).GetValues("target") ?? new string[0];
        }
    }
}
