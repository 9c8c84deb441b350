// Stands in for the cloud's web client: it records each lookup and finds a link when it is an
// absolute URL.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace H
{
    public static class SentinelClient
    {
        public static List<string> Lookups { get; } = new List<string>();

        public static Task<SentinelLookup> A(string a, string b, string c, object d, string link)
        {
            Lookups.Add(link);
            return Task.FromResult(new SentinelLookup(Uri.IsWellFormedUriString(link, UriKind.Absolute)));
        }
    }
}
