using MagHubShared;

namespace c
{
    /// <summary>
    /// The machine the service runs on. Hub collectors are handed to the cloud hub.
    /// </summary>
    public class ServerEnvironment
    {
        public bool IsRunningAsCerebroPingServer
        {
            get { return false; }
        }

        public void SetupCollectorAsMagneto(CollectorHub.HardCollector collector)
        {
            CloudHub.SetupCollector(collector.C(), MagHubConfigMode.Magneto);
        }

        public void SetupCollectorAsSentinel(CollectorHub.HardCollector collector)
        {
            CloudHub.SetupCollector(collector.C(), MagHubConfigMode.Sentinel);
        }
    }
}
