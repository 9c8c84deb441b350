namespace c
{
    /// <summary>
    /// The service-wide host configuration that Hosts.GetOrAddHost is given when it creates a host.
    /// </summary>
    public class HostCache
    {
    }
}
