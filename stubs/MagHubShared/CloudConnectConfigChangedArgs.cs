// Stands in for the cloud-configuration change args of MagHubShared, the code shared with the
// cloud hub.
namespace MagHubShared
{
    public class CloudConnectConfigChangedArgs
    {
        public bool MagnetoEnabled { get; set; }

        public bool SentinelEnabled { get; set; }
    }
}
