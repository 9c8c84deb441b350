// Stands in for the answer of the cloud's web client to a lookup.
namespace H
{
    public class SentinelLookup
    {
        private readonly bool found;

        public SentinelLookup(bool found)
        {
            this.found = found;
        }

        public bool A() => found;
    }
}
