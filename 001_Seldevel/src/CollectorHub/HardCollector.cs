/*
 * One collector runs traces to a single target and keeps its results in memory. Start loads the
 * alerts from the collector's configuration, registers the tracer's reply handler with the shared
 * HostStatusTracker under the collector id, and schedules the trace task. Stop, AdminPause and
 * Close pause the tracer and drop the alerts. The tracer's callbacks are forwarded to the handlers
 * subscribed through the A overloads. Each completed trace becomes extended args for
 * TraceCompleteEvent and for every alert. Every status change reaches statusHandler together with
 * this collector, and the service uses that to update its maps and persist the session.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App.Routing;
using PingHistory;
using Seldevel.Alerts;
using Seldevel.Controller;
using Seldevel.Model;
using Seldevel.Settings;

namespace CollectorHub
{
    /// <summary>
    /// One trace session to one target: its measurement store, its hosts, a ProbeTracer over the
    /// service's shared tracker, its status and events, and its alerts.
    /// </summary>
    public class HardCollector : ICollector
    {
        private readonly CollectorHubService hub;

        /// <summary>
        /// Shared between collectors; the entries in it are keyed by this collector's id.
        /// </summary>
        private readonly global::b.HostStatusTracker tracker;

        private readonly Remoting.IServerTransport transport;

        /// <summary>
        /// Serves as both the collector id, through C, and the session id, through B.
        /// </summary>
        private readonly string id;

        private readonly long sequence;

        private readonly MeasurementStore store = new MeasurementStore();

        private readonly Hosts hosts = new Hosts();

        private readonly List<RouteSnapshot> routes = new List<RouteSnapshot>();

        private readonly CollectorSettings settings;

        public readonly CollectorMode zg;

        /// <summary>
        /// Built by Q or by a restart in Start, and paused by Pause.
        /// </summary>
        private ProbeTracer tracer;

        /// <summary>
        /// Starts as Uninitialized, the only status in which the runner calls Start.
        /// </summary>
        private CollectorStatus status = CollectorStatus.Uninitialized;

        /// <summary>
        /// Set by the first Start that gets past alert loading; it makes FirstTimeStarted true
        /// exactly once.
        /// </summary>
        private bool started;

        /// <summary>
        /// Reloaded from the configuration on each Start and replaced by an empty list in Pause.
        /// </summary>
        private List<Alert> alerts = new List<Alert>();

        /// <summary>
        /// Held while the alerts evaluate a trace, so a stop waits for an evaluation under way.
        /// </summary>
        private readonly object alertLock = new object();

        private TimeSpan traceInterval;

        private string configId;

        private string hubId;

        private long hubRevision;

        private string hubKey;

        /// <summary>
        /// Called with each status event and this collector, so one handler can serve many
        /// collectors.
        /// </summary>
        private Action<ICollectorStatusEventArgs, HardCollector> statusHandler;

        private TraceEventHandler traceEventHandler;

        private NextTraceStartedHandler nextTraceStartedHandler;

        private ExceptionHandler exceptionHandler;

        private Action<string> progressEndedHandler;

        private Action<Exception> errorHandler;

        private ConfigChangeHandler configChangeHandler;

        private TraceIntervalHandler traceIntervalHandler;

        private FinalHopHandler finalHopHandler;

        private Action<HardCollector, bool> messageHandler;

        public event TraceCompleteHandler TraceCompleteEvent;

        public HardCollector(CollectorHubService hub, global::b.HostStatusTracker tracker, Remoting.IServerTransport transport, CollectorMode mode, string id, long sequence)
        {
            this.hub = hub;
            this.tracker = tracker;
            this.transport = transport;
            this.zg = mode;
            this.id = id;
            this.sequence = sequence;
            this.settings = new CollectorSettings(id);
        }

        public PingHistory.TraceTable TraceDictionary
        {
            get
            {
                // A snapshot, because callers enumerate it outside the store's lock.
                using (this.store.A("HardCollector.TraceDictionary"))
                {
                    TraceTable snapshot = new TraceTable();
                    snapshot.A(this.store.C().c());
                    return snapshot;
                }
            }
        }

        public RouteRegistry RouteCache => this.store.b();

        /// <summary>
        /// Does nothing when the value is unchanged, so the interval event fires only on a real
        /// change. The tracer reads the value live through GetTraceInterval.
        /// </summary>
        public void A(TimeSpan interval)
        {
            if (interval == this.traceInterval)
            {
                return;
            }

            this.traceInterval = interval;
            this.traceIntervalHandler?.Invoke(new E.CollectorChangedArgs(this.C()));
        }

        public TimeSpan GetTraceInterval()
        {
            return this.traceInterval;
        }

        public void SetConfiguration(string configId)
        {
            // The event fires only on a change. The new id is read at the next Start, when the
            // alerts are loaded.
            if (configId == this.configId)
            {
                return;
            }

            this.configId = configId;
            this.configChangeHandler?.Invoke(new E.CollectorChangedArgs(this.C()));
        }

        public string j()
        {
            return this.configId;
        }

        /// <summary>
        /// Handlers are combined with +=, so a handler added twice is called twice.
        /// </summary>
        public void A(Action<ICollectorStatusEventArgs, HardCollector> handler)
        {
            this.statusHandler += handler;
        }

        public void A(TraceEventHandler handler)
        {
            this.traceEventHandler += handler;
        }

        public void A(NextTraceStartedHandler handler)
        {
            this.nextTraceStartedHandler += handler;
        }

        public void A(TraceCompleteHandler handler)
        {
            this.TraceCompleteEvent += handler;
        }

        public void A(ExceptionHandler handler)
        {
            this.exceptionHandler += handler;
        }

        /// <summary>
        /// Called with the collector id when its progress ends.
        /// </summary>
        public void A(Action<string> handler)
        {
            this.progressEndedHandler += handler;
        }

        public void A(Action<Exception> handler)
        {
            this.errorHandler += handler;
        }

        public void A(ConfigChangeHandler handler)
        {
            this.configChangeHandler += handler;
        }

        public void A(TraceIntervalHandler handler)
        {
            this.traceIntervalHandler += handler;
        }

        public void A(FinalHopHandler handler)
        {
            this.finalHopHandler += handler;
        }

        /// <summary>
        /// Called with (source, succeeded).
        /// </summary>
        public void A(Action<HardCollector, bool> handler)
        {
            this.messageHandler += handler;
        }

        public MeasurementStore l()
        {
            return this.store;
        }

        public string C()
        {
            return this.id;
        }

        /// <summary>
        /// The session id, which is the collector id.
        /// </summary>
        public string B()
        {
            return this.id;
        }

        /// <summary>
        /// Builds the tracer; the status stays Uninitialized.
        /// </summary>
        public void Q()
        {
            this.tracer = this.CreateTracer();
        }

        public void b(string hubId)
        {
            this.hubId = hubId;
        }

        public string b()
        {
            return this.hubId;
        }

        public void A(long hubRevision)
        {
            this.hubRevision = hubRevision;
        }

        public void c(string hubKey)
        {
            this.hubKey = hubKey;
        }

        public CollectorSettings h()
        {
            return this.settings;
        }

        /// <summary>
        /// Final hop only.
        /// </summary>
        public bool A()
        {
            return this.settings.A();
        }

        public CollectorStatus k()
        {
            return this.status;
        }

        public HostInfo m()
        {
            return this.hosts.TargetHost;
        }

        /// <summary>
        /// Busy: a running collector refuses an import.
        /// </summary>
        public bool L()
        {
            return this.status == CollectorStatus.Running;
        }

        public Hosts M()
        {
            return this.hosts;
        }

        public global::c.HostCache J()
        {
            return this.hub.GetHostConfiguration();
        }

        /// <summary>
        /// Starts tracing: the first trace at once, then one each trace interval. A paused tracer
        /// never resumes, so a start after a stop builds a new one.
        /// </summary>
        public void Start()
        {
            if (this.status == CollectorStatus.Running)
            {
                return;
            }

            // A configuration that cannot be read, or alerts that cannot be loaded, end the start
            // here before anything else changes.
            try
            {
                ServerConfiguration configuration = this.hub.GetConfiguration(this.j()) as ServerConfiguration;
                this.alerts = Alert.Load(configuration?.Alerts);
            }
            catch (Exception ex)
            {
                this.errorHandler?.Invoke(ex);
                // The status keeps its old value, so a collector that was Uninitialized is retried
                // at the runner's next signal. The service does not set that signal for Failed.
                this.RaiseStatus(CollectorAction.Failed, false);
                return;
            }

            foreach (Alert alert in this.alerts)
            {
                alert.Error += this.OnAlertError;
                // Each alert gets the current target host, so the target must be set before Start.
                alert.Start(this, this.m());
            }

            // The first start uses the tracer built by Q; a start after a pause builds a fresh
            // tracer.
            if (this.status != CollectorStatus.Uninitialized)
            {
                this.tracer = this.CreateTracer();
            }

            this.status = CollectorStatus.Running;
            // The reply handler is registered before the first trace is scheduled, so replies to
            // that trace reach the current tracer. A restart registers again under the same id.
            this.tracker.Register(this.C(), this.tracer.ProcessReply);
            this.tracker.A(this.tracer.BuildTraceTask(true));

            bool firstTimeStarted = !this.started;
            this.started = true;
            this.RaiseStatus(CollectorAction.Started, firstTimeStarted);
        }

        public void Stop()
        {
            this.Pause(CollectorStatus.Paused);
        }

        public void AdminPause()
        {
            this.Pause(CollectorStatus.AdminPaused);
        }

        public void Close(bool flag)
        {
            // Only a running collector is stopped here; a paused or admin-paused one keeps its
            // status, and that status goes out with Removed.
            if (this.status == CollectorStatus.Running)
            {
                this.Stop();
            }

            // Unregistering stops the shared tracker from routing replies to this collector's
            // tracer.
            this.tracker.Unregister(this.C());
            this.RaiseStatus(CollectorAction.Removed, false);
        }

        public IDisposable TracePacket(string label, DateTime time)
        {
            return this.store.A(label, time);
        }

        /// <summary>
        /// The newest stored trace's start, or DateTime.MinValue.
        /// </summary>
        public DateTime PreviousSampleStartDate()
        {
            using (this.store.A("HardCollector.PreviousSampleStartDate"))
            {
                IList<global::c.TimeSlot> traces = this.store.C().c();
                return traces.Count > 0 ? traces[traces.Count - 1].d() : DateTime.MinValue;
            }
        }

        /// <summary>
        /// The whole history is in memory, so there is nothing to load.
        /// </summary>
        public void EnsureSampleRangeLoaded(DateTime start, DateTime end, int extra)
        {
        }

        /// <summary>
        /// Built from a fresh snapshot of the traces, so the stats do not hold the store's lock.
        /// </summary>
        public TraceStatsResult GetTraceStatsByHostIDs(int[] ids, DateTime start, DateTime end) => new TraceStatsResult(TraceDictionary, ids, start, end);

        public void UpdateComment(Annotation a, CommentAction action)
        {
            // Only Create stores the annotation, at its time; any other action leaves the store
            // unchanged.
            if (action == CommentAction.Create)
            {
                this.store.c().A(a.Time, a.Text);
            }
        }

        private ProbeTracer CreateTracer()
        {
            // Passing method groups lets the tracer read the current interval, status, settings
            // and final-hop flag on each use. CancellationToken.None means the tracer is stopped
            // only through Pause.
            ProbeTracer created = new ProbeTracer(this.store, this.hosts, this.routes, this.tracker, this.C(), this.J(), this.GetTraceInterval, this.k, this.h, () => this.A(), CancellationToken.None);
            // The lambdas read the handler fields when they are called, so a handler added after
            // the tracer was built still receives events.
            created.PacketSent = args => this.nextTraceStartedHandler?.Invoke(args);
            created.ResultReady = args => this.traceEventHandler?.Invoke(args);
            created.ErrorRaised += ex => this.exceptionHandler?.Invoke(ex);
            created.TraceCompleted += this.OnTraceCompleted;
            return created;
        }

        private void Pause(CollectorStatus newStatus)
        {
            // The tracer is paused first, so no new trace starts while the alerts are being
            // stopped.
            this.tracer.Pause();
            this.status = newStatus;

            // Taking alertLock makes the stop wait for any OnTraceCompleted call that is
            // evaluating alerts.
            lock (this.alertLock)
            {
                foreach (Alert alert in this.alerts)
                {
                    alert.Stop();
                    alert.Error -= this.OnAlertError;
                }

                // Replacing the list means a trace that completes later reaches no alerts.
                this.alerts = new List<Alert>();
            }
            // Stop and AdminPause raise the same Stopped action; only NewStatus tells them apart.
            this.RaiseStatus(CollectorAction.Stopped, false);
        }

        /// <summary>
        /// Raises the completion for the target hop, then hands the trace to the alerts with the
        /// latency at its last hop as the sample.
        /// </summary>
        private void OnTraceCompleted(object sender, global::c.TimeSlot trace)
        {
            RouteHosts route = trace.B().C();
            ushort lastHop = route.LastHopNumber;
            // The sample is the latency stored for the last hop's number in the trace's per-hop
            // values.
            float sample = trace.e()[lastHop];

            E.ExtendedTraceArgs args = new E.ExtendedTraceArgs(this.C(), route.LastHost.HostID, trace.d());
            args.a((int)lastHop);
            args.A(trace.E());
            args.A(true);
            args.A(sample);
            args.A(trace.A());

            // Raised outside alertLock, so subscribers never run while the lock is held.
            this.TraceCompleteEvent?.Invoke(args);

            lock (this.alertLock)
            {
                foreach (Alert alert in this.alerts)
                {
                    alert.NewTrace(args, sample);
                }
            }
        }

        private void OnAlertError(Exception ex)
        {
            this.errorHandler?.Invoke(ex);
        }

        private void RaiseStatus(CollectorAction action, bool firstTimeStarted)
        {
            // NewStatus is the status at the time of the call. After a failed start it is still
            // the status held before that start.
            this.statusHandler?.Invoke(new CollectorStatusEventArgs
            {
                Action = action,
                NewStatus = this.status,
                CollectorID = this.C(),
                FirstTimeStarted = firstTimeStarted,
            }, this);
        }
    }
}
