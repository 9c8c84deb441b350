// Stands in for the remote packet generators (outside servers reached through the remoting
// transport): none is connected here, so stopping them has nothing to stop.
namespace Remoting
{
    public class RemoteGeneratorPool
    {
        public void c()
        {
        }
    }
}
