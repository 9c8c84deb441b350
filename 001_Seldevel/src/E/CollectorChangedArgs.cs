using Seldevel.Model;

namespace E
{
    /// <summary>
    /// A collector's configuration, trace interval or final-hop-only flag has changed.
    /// </summary>
    public class CollectorChangedArgs : IConfigurationChangedArgs, ITraceIntervalChangedArgs, IFinalHopOnlyChangedArgs
    {
        public CollectorChangedArgs(string collectorID)
        {
            this.CollectorID = collectorID;
        }

        public string CollectorID { get; }
    }
}
