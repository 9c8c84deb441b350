using System;
using System.Threading;

namespace PingHistory
{
    /// <summary>
    /// A collector's history: its traces, routes and comments, behind one re-entrant lock.
    /// </summary>
    public class MeasurementStore
    {
        private readonly object storeLock = new object();

        private readonly TraceTable traces = new TraceTable();

        private readonly RouteRegistry routes = new RouteRegistry();

        private readonly CommentList comments = new CommentList();

        /// <summary>
        /// Enters the store's lock until the result is disposed; the label names the caller.
        /// </summary>
        public IDisposable A(string label, params object[] args)
        {
            Monitor.Enter(storeLock);
            return new Held(storeLock);
        }

        public TraceTable C() => traces;

        public RouteRegistry b() => routes;

        public CommentList c() => comments;

        private class Held : IDisposable
        {
            private readonly object heldLock;

            public Held(object heldLock)
            {
                this.heldLock = heldLock;
            }

            public void Dispose()
            {
                Monitor.Exit(heldLock);
            }
        }
    }
}
