// Stands in for the mode enum of MagHubShared, the code shared with the cloud hub.
namespace MagHubShared
{
    public enum MagHubConfigMode
    {
        Magneto,
        Edge,
        Sentinel
    }
}
