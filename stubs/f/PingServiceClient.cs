// Stands in for the ping service's calls that test a cloud configuration and fetch the
// auto-sentinel link. It records each request and answers from its input: a Magneto test gives
// back the configuration it was given, and fails when given none; the Sentinel test and the link
// give what the service was set to hold, and fail when it holds nothing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace f
{
    public class PingServiceClient
    {
        public List<string> Requests { get; } = new List<string>();
        public string SentinelConfiguration { get; set; }
        public string AutoSentinelConfigLink { get; set; }

        public Task<string> TestMagnetoConfiguration(string configuration)
        {
            Requests.Add(nameof(TestMagnetoConfiguration) + " " + configuration);
            return Answer(configuration, "no Magneto configuration");
        }

        public Task<string> TestSentinelConfiguration()
        {
            Requests.Add(nameof(TestSentinelConfiguration));
            return Answer(SentinelConfiguration, "no Sentinel configuration");
        }

        public Task<string> GetAutoSentinelConfigLink()
        {
            Requests.Add(nameof(GetAutoSentinelConfigLink));
            return Answer(AutoSentinelConfigLink, "no auto-sentinel link");
        }

        private static Task<string> Answer(string value, string missing)
        {
            return value == null ? Task.FromException<string>(new InvalidOperationException(missing)) : Task.FromResult(value);
        }
    }
}
