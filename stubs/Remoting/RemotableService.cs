// Stands in for the remoting transport's service base (an outside server): it only keeps the
// transport it is given.
namespace Remoting
{
    public class RemotableService
    {
        public RemotableService(IServerTransport transport, string serviceName, bool flag)
        {
            this.Transport = transport;
        }

        public IServerTransport Transport { get; }
    }
}
