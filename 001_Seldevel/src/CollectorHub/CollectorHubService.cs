/*
 * Hosts collectors behind a remotable service. It creates each HardCollector, files it in
 * concurrent dictionaries under two keys, and routes that collector's callbacks back into the
 * event delegates exposed here. Subscribers attach and detach through paired methods that update
 * those delegate fields with lock-free compare-and-swap loops. Completed traces are forwarded at
 * once and are also gathered into a locked list, which one background dispatcher at a time drains
 * into batch notifications. The constructor installs the static shared settings storage that later
 * lookups read, builds the per-instance storage and the runner, and registers master-data
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Remoting;
using MagHubShared;
using Seldevel.Controller;
using Seldevel.Settings;
using Seldevel.Model;
using Seldevel.Persistence;

namespace CollectorHub
{
    public partial class CollectorHubService : RemotableService, IPingServer, IPingServerSettings, IDisposable
    {
        /// <summary>
        /// Both this source and runnerSignal below are handed to the CollectorRunner built in the
        /// constructor, so the runner and this service share them.
        /// </summary>
        private CancellationTokenSource cancellation = new CancellationTokenSource();
        private AutoResetEvent runnerSignal = new AutoResetEvent(false);
        private Func<Seldevel.Licensing.LicenseStatusMode> licenseModeProvider = () => global::c.AppDataPaths.A().GetLastEffectiveMode();
        /// <summary>
        /// Starts as true, but the constructor overwrites it with its argument. In
        /// DispatchBatchesAsync it picks a zero or three-second delay per pass and decides whether
        /// the dispatcher stops after one pass. The constructor also calls O only when it is true.
        /// </summary>
        private readonly bool autoStart = true;
        /// <summary>
        /// Trace summaries waiting for the batch dispatcher. Adding, snapshotting, clearing, and
        /// starting or clearing the dispatcher task aGw all happen under a lock on this list
        /// object.
        /// </summary>
        private readonly List<IBatchTraceCompleteArgs> pendingBatch = new List<IBatchTraceCompleteArgs>();
        /// <summary>
        /// QueueTraceForBatch sets this after each append, and the dispatcher awaits it. It is
        /// reset only under the list lock, and only once the list has been emptied or found empty.
        /// </summary>
        private readonly Nito.AsyncEx.AsyncManualResetEvent batchSignal = new Nito.AsyncEx.AsyncManualResetEvent(false);
        /// <summary>
        /// Non-sentinel collectors keyed by their C() value. HasAnyCollectors, CollectorCount and
        /// RunningCollectorCount look only at this dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<string, HardCollector> collectors = new ConcurrentDictionary<string, HardCollector>();
        /// <summary>
        /// Sentinel collectors, keyed the same way. GetCollectors returns only these.
        /// </summary>
        private readonly ConcurrentDictionary<string, HardCollector> sentinelCollectors = new ConcurrentDictionary<string, HardCollector>();
        /// <summary>
        /// Every collector made by CreateCollector, sentinel or not, keyed by its B() value, which
        /// PersistSession also writes as the session ID. With TryAdd, the first collector per key
        /// keeps the slot.
        /// </summary>
        private readonly ConcurrentDictionary<string, HardCollector> collectorsBySession = new ConcurrentDictionary<string, HardCollector>();
        /// <summary>
        /// Built with true and handed out unchanged by GetCollectorStateRegistry.
        /// </summary>
        private readonly PingHistory.CollectorStateRegistry collectorStates = new PingHistory.CollectorStateRegistry(true);
        /// <summary>
        /// Guards the lazy creation of agb in GetOrCreateSessionProvider and the removals from
        /// progressByCollector.
        /// </summary>
        private object syncRoot = new object();
        private ConcurrentDictionary<string, Nito.AsyncEx.AsyncLock> sessionLocks = new ConcurrentDictionary<string, Nito.AsyncEx.AsyncLock>();
        /// <summary>
        /// An entry is removed under syncRoot when a collector fires the id callback wired in
        /// CreateCollector.
        /// </summary>
        private Dictionary<string, ProgressInfo> progressByCollector = new Dictionary<string, ProgressInfo>();
        private Dictionary<string, b.SessionState> sessionStates = new Dictionary<string, b.SessionState>();
        private App.Routing.ProgressTracker progressTracker = new App.Routing.ProgressTracker();
        private List<(HardCollector, DateTime?, DateTime?)> scheduledCollectors = new List<(HardCollector, DateTime?, DateTime?)>();
        private AutoResetEvent stateSignal = new AutoResetEvent(true);

        /// <summary>
        /// Removes handler from aGn without a lock. A new invocation list is built from a snapshot
        /// and swapped in, and if another thread changed the field meanwhile, the loop retries with
        /// that newer value. Removing a handler that is not attached leaves the field as it was.
        /// Removing the last one sets it to null, which the invoke sites tolerate through their
        /// null checks.
        /// </summary>
        public void UnsubscribeSessionStatusChanged(App.Alerts.SessionStatusHandler handler)
        {
            App.Alerts.SessionStatusHandler current = this.aGn;

            App.Alerts.SessionStatusHandler original;

            do
            {
                original = current;
                App.Alerts.SessionStatusHandler updated = (App.Alerts.SessionStatusHandler)Delegate.Remove(original, handler);
                // CompareExchange writes updated only if the field still holds original, and it
                // returns what it found. Reference equality with original therefore means the swap
                // took effect.
                current = Interlocked.CompareExchange(ref this.aGn, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Adds to aGO with the same retry loop. Delegate.Combine on a null field yields just
        /// handler. Adding the same handler twice makes it run twice per raise.
        /// </summary>
        public void SubscribeTraceReceived(App.Routing.TraceReceivedHandler handler)
        {
            App.Routing.TraceReceivedHandler current = this.aGO;

            App.Routing.TraceReceivedHandler original;

            do
            {
                original = current;
                App.Routing.TraceReceivedHandler updated = (App.Routing.TraceReceivedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGO, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Counterpart on aGO. If handler was added more than once, one call removes only its last
        /// occurrence.
        /// </summary>
        public void UnsubscribeTraceReceived(App.Routing.TraceReceivedHandler handler)
        {
            App.Routing.TraceReceivedHandler current = this.aGO;

            App.Routing.TraceReceivedHandler original;

            do
            {
                original = current;
                App.Routing.TraceReceivedHandler updated = (App.Routing.TraceReceivedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGO, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Same compare-and-swap add, here on aGo, a field that differs from aGO only in letter
        /// case.
        /// </summary>
        public void SubscribeCollectorStarted(App.Alerts.CollectorStartedHandler handler)
        {
            App.Alerts.CollectorStartedHandler current = this.aGo;

            App.Alerts.CollectorStartedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorStartedHandler updated = (App.Alerts.CollectorStartedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGo, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Removes from aGo, using the retry loop described for aGn.
        /// </summary>
        public void UnsubscribeCollectorStarted(App.Alerts.CollectorStartedHandler handler)
        {
            App.Alerts.CollectorStartedHandler current = this.aGo;

            App.Alerts.CollectorStartedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorStartedHandler updated = (App.Alerts.CollectorStartedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGo, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGP.
        /// </summary>
        public void SubscribeCollectorStopped(App.Alerts.CollectorStoppedHandler handler)
        {
            App.Alerts.CollectorStoppedHandler current = this.aGP;

            App.Alerts.CollectorStoppedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorStoppedHandler updated = (App.Alerts.CollectorStoppedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGP, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGP. A handler that is not present leaves the list unchanged.
        /// </summary>
        public void UnsubscribeCollectorStopped(App.Alerts.CollectorStoppedHandler handler)
        {
            App.Alerts.CollectorStoppedHandler current = this.aGP;

            App.Alerts.CollectorStoppedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorStoppedHandler updated = (App.Alerts.CollectorStoppedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGP, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGp, which is distinct from aGP above.
        /// </summary>
        public void SubscribeCollectorFailed(App.Alerts.CollectorFailedHandler handler)
        {
            App.Alerts.CollectorFailedHandler current = this.aGp;

            App.Alerts.CollectorFailedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorFailedHandler updated = (App.Alerts.CollectorFailedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGp, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGp.
        /// </summary>
        public void UnsubscribeCollectorFailed(App.Alerts.CollectorFailedHandler handler)
        {
            App.Alerts.CollectorFailedHandler current = this.aGp;

            App.Alerts.CollectorFailedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorFailedHandler updated = (App.Alerts.CollectorFailedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGp, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGQ.
        /// </summary>
        public void SubscribeCollectorRemoved(App.Alerts.CollectorRemovedHandler handler)
        {
            App.Alerts.CollectorRemovedHandler current = this.aGQ;

            App.Alerts.CollectorRemovedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorRemovedHandler updated = (App.Alerts.CollectorRemovedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGQ, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGQ.
        /// </summary>
        public void UnsubscribeCollectorRemoved(App.Alerts.CollectorRemovedHandler handler)
        {
            App.Alerts.CollectorRemovedHandler current = this.aGQ;

            App.Alerts.CollectorRemovedHandler original;

            do
            {
                original = current;
                App.Alerts.CollectorRemovedHandler updated = (App.Alerts.CollectorRemovedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGQ, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGq.
        /// </summary>
        public void SubscribeConfigurationChanged(App.Alerts.ConfigurationChangedHandler handler)
        {
            App.Alerts.ConfigurationChangedHandler current = this.aGq;

            App.Alerts.ConfigurationChangedHandler original;

            do
            {
                original = current;
                App.Alerts.ConfigurationChangedHandler updated = (App.Alerts.ConfigurationChangedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGq, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGq.
        /// </summary>
        public void UnsubscribeConfigurationChanged(App.Alerts.ConfigurationChangedHandler handler)
        {
            App.Alerts.ConfigurationChangedHandler current = this.aGq;

            App.Alerts.ConfigurationChangedHandler original;

            do
            {
                original = current;
                App.Alerts.ConfigurationChangedHandler updated = (App.Alerts.ConfigurationChangedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGq, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGR.
        /// </summary>
        public void SubscribeTraceIntervalChanged(App.Alerts.TraceIntervalChangedHandler handler)
        {
            App.Alerts.TraceIntervalChangedHandler current = this.aGR;

            App.Alerts.TraceIntervalChangedHandler original;

            do
            {
                original = current;
                App.Alerts.TraceIntervalChangedHandler updated = (App.Alerts.TraceIntervalChangedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGR, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGR.
        /// </summary>
        public void UnsubscribeTraceIntervalChanged(App.Alerts.TraceIntervalChangedHandler handler)
        {
            App.Alerts.TraceIntervalChangedHandler current = this.aGR;

            App.Alerts.TraceIntervalChangedHandler original;

            do
            {
                original = current;
                App.Alerts.TraceIntervalChangedHandler updated = (App.Alerts.TraceIntervalChangedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGR, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGr, the field UseMagHubConfigUrl raises with the Magneto and Sentinel
        /// flags.
        /// </summary>
        public void SubscribeCloudConnectConfigChanged(App.Alerts.CloudConnectConfigHandler handler)
        {
            App.Alerts.CloudConnectConfigHandler current = this.aGr;

            App.Alerts.CloudConnectConfigHandler original;

            do
            {
                original = current;
                App.Alerts.CloudConnectConfigHandler updated = (App.Alerts.CloudConnectConfigHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGr, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGr.
        /// </summary>
        public void UnsubscribeCloudConnectConfigChanged(App.Alerts.CloudConnectConfigHandler handler)
        {
            App.Alerts.CloudConnectConfigHandler current = this.aGr;

            App.Alerts.CloudConnectConfigHandler original;

            do
            {
                original = current;
                App.Alerts.CloudConnectConfigHandler updated = (App.Alerts.CloudConnectConfigHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGr, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGS.
        /// </summary>
        public void SubscribeSessionStateChanged(App.Alerts.SessionStateHandler handler)
        {
            App.Alerts.SessionStateHandler current = this.aGS;

            App.Alerts.SessionStateHandler original;

            do
            {
                original = current;
                App.Alerts.SessionStateHandler updated = (App.Alerts.SessionStateHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGS, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGS.
        /// </summary>
        public void UnsubscribeSessionStateChanged(App.Alerts.SessionStateHandler handler)
        {
            App.Alerts.SessionStateHandler current = this.aGS;

            App.Alerts.SessionStateHandler original;

            do
            {
                original = current;
                App.Alerts.SessionStateHandler updated = (App.Alerts.SessionStateHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGS, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGs.
        /// </summary>
        public void SubscribeFinalHopChanged(App.Alerts.FinalHopChangedHandler handler)
        {
            App.Alerts.FinalHopChangedHandler current = this.aGs;

            App.Alerts.FinalHopChangedHandler original;

            do
            {
                original = current;
                App.Alerts.FinalHopChangedHandler updated = (App.Alerts.FinalHopChangedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGs, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGs.
        /// </summary>
        public void UnsubscribeFinalHopChanged(App.Alerts.FinalHopChangedHandler handler)
        {
            App.Alerts.FinalHopChangedHandler current = this.aGs;

            App.Alerts.FinalHopChangedHandler original;

            do
            {
                original = current;
                App.Alerts.FinalHopChangedHandler updated = (App.Alerts.FinalHopChangedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGs, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGT.
        /// </summary>
        public void SubscribeProgressUpdated(App.Alerts.ProgressUpdatedHandler handler)
        {
            App.Alerts.ProgressUpdatedHandler current = this.aGT;

            App.Alerts.ProgressUpdatedHandler original;

            do
            {
                original = current;
                App.Alerts.ProgressUpdatedHandler updated = (App.Alerts.ProgressUpdatedHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGT, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGT.
        /// </summary>
        public void UnsubscribeProgressUpdated(App.Alerts.ProgressUpdatedHandler handler)
        {
            App.Alerts.ProgressUpdatedHandler current = this.aGT;

            App.Alerts.ProgressUpdatedHandler original;

            do
            {
                original = current;
                App.Alerts.ProgressUpdatedHandler updated = (App.Alerts.ProgressUpdatedHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGT, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Attaches to aGt with the same loop.
        /// </summary>
        public void SubscribeErrorRaised(App.Alerts.ClientAlertActionHandler handler)
        {
            App.Alerts.ClientAlertActionHandler current = this.aGt;

            App.Alerts.ClientAlertActionHandler original;

            do
            {
                original = current;
                App.Alerts.ClientAlertActionHandler updated = (App.Alerts.ClientAlertActionHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGt, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Detaches from aGt.
        /// </summary>
        public void UnsubscribeErrorRaised(App.Alerts.ClientAlertActionHandler handler)
        {
            App.Alerts.ClientAlertActionHandler current = this.aGt;

            App.Alerts.ClientAlertActionHandler original;

            do
            {
                original = current;
                App.Alerts.ClientAlertActionHandler updated = (App.Alerts.ClientAlertActionHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGt, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// The storage lives in a static field, so all instances in the process share it, and each
        /// constructor replaces it with its own argument.
        /// </summary>
        public static SettingStorage GetSharedSettingStorage()
        {
            return CollectorHubService.aGU;
        }

        /// <summary>
        /// Only the constructor calls this, before it reads server settings through the getter.
        /// </summary>
        private static void SetSharedSettingStorage(SettingStorage storage)
        {
            CollectorHubService.aGU = storage;
        }

        /// <summary>
        /// Plain accessor pair over aGu, with no locking or change notification.
        /// </summary>
        public c.HostCache GetHostConfiguration()
        {
            return this.aGu;
        }

        public void SetHostConfiguration(c.HostCache value)
        {
            this.aGu = value;
        }

        /// <summary>
        /// aGV is invoked as a delegate by CreateSupportTicketExceptionBundle when it is not null.
        /// </summary>
        public App.Alerts.ServiceOptions GetServiceOptions()
        {
            return this.aGV;
        }

        public void SetServiceOptions(App.Alerts.ServiceOptions value)
        {
            this.aGV = value;
        }

        /// <summary>
        /// Routes to aGH. With no subscriber, the exception goes nowhere. The host status tracker
        /// and each collector get this as their exception handler.
        /// </summary>
        private void RaiseException(Exception exception)
        {
            this.aGH?.Invoke(exception);
        }

        /// <summary>
        /// Uses aGh, a field separate from aGH. Each collector's Exception callback lands here.
        /// </summary>
        private void RaiseError(Exception exception)
        {
            this.aGh?.Invoke(exception);
        }

        /// <summary>
        /// Publishes a three-part tuple through aGI. The message is null when a collector reports
        /// success, as wired in CreateCollector.
        /// </summary>
        private void RaiseCollectorMessage(HardCollector collector, string message)
        {
            this.aGI?.Invoke((collector.h().a(), collector.b(), message));
        }

        /// <summary>
        /// Virtual so that a subclass can intercept. Each collector's trace event callback is wired
        /// to this method.
        /// </summary>
        protected virtual void RaiseTraceEvent(ITraceEventArgs args)
        {
            if (this.aGd != null)
            {
                this.aGd(args);
            }
        }

        /// <summary>
        /// Raised through aGf for each collector's next-trace-started callback.
        /// </summary>
        protected virtual void RaiseNextTraceStarted(INextTraceStartedEventArgs args)
        {
            if (this.aGf != null)
            {
                this.aGf(args);
            }
        }

        /// <summary>
        /// Runs once per completed trace. The trace goes straight to aGE. A batch summary is queued
        /// only when a dispatcher is already running or aGe has at least one subscriber, so nothing
        /// piles up when nobody listens for batches. With aGe null, the second operand is null &gt;
        /// 0, which is false.
        /// </summary>
        protected virtual void QueueTraceForBatch(ITraceEventArgs args)
        {
            if (this.aGE != null)
            {
                this.aGE(args);
            }

            if (this.aGw != null || this.aGe?.GetInvocationList().Length > 0)
            {
                lock (this.pendingBatch)
                {
                    // The summary keeps the collector ID, the trace date, whether any route hosts
                    // were found, and YH when the trace is an ExtendedTraceArgs. A null or empty
                    // RouteHosts gives false, since null > 0 and 0 > 0 are both false. Three hosts
                    // give true.
                    var batchArgs = new E.BatchTraceCompleteArgs();
                    batchArgs.A(args.CollectorID);
                    batchArgs.A(args.TraceDate);
                    batchArgs.A(args.RouteHosts?.Length > 0);
                    batchArgs.a((args as E.ExtendedTraceArgs)?.YH);
                    this.pendingBatch.Add(batchArgs);

                    // The dispatcher ends under this lock too, so a trace either finds it running
                    // or starts one here.
                    if (this.aGw == null)
                    {
                        this.aGw = Task.Run(new Func<Task>(this.DispatchBatchesAsync));
                    }
                }

                // Signalled outside the lock. The dispatcher waits on this after its delay and
                // then takes the whole list.
                this.batchSignal.Set();
            }
        }

        /// <summary>
        /// Drains pendingBatch in passes. Each pass waits, stops if nothing is queued, snapshots
        /// and clears the list under the lock, and hands the array to aGe outside it, so slow
        /// subscribers don't hold up producers. Example with autoStart false: traces at 0 s, 1 s
        /// and 2 s are delivered as one array of three at about 3 s. The next pass finds the list
        /// empty after another 3 s and exits.
        /// </summary>
        private async Task DispatchBatchesAsync()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        // With autoStart, the delay is zero and the loop breaks after one pass.
                        // Otherwise passes are spaced three seconds apart so that traces coalesce.
                        await Task.Delay(TimeSpan.FromSeconds(this.autoStart ? 0 : 3));
                        // An empty list ends the dispatcher. The outer finally then either clears
                        // aGw or starts a successor if traces arrived in between.
                        if (this.pendingBatch.Count == 0) break;
                        // Returns at once when a producer has set the signal since the last reset.
                        await this.batchSignal.WaitAsync();
                        IBatchTraceCompleteArgs[] batch;
                        lock (this.pendingBatch)
                        {
                            batch = this.pendingBatch.ToArray();
                            // Reset and clear happen together under the lock. A trace added
                            // afterward lands in the empty list and sets the signal again, so it
                            // is not lost.
                            this.batchSignal.Reset();
                            this.pendingBatch.Clear();
                        }

                        // The array is private to this pass and the list has been cleared, so each
                        // summary reaches subscribers in one batch only.
                        this.aGe?.Invoke(batch);
                    }
                    finally
                    {
                        // This also resets if the subscriber throws, but not while traces wait in
                        // the list: their producers set the signal for them.
                        lock (this.pendingBatch)
                        {
                            if (this.pendingBatch.Count == 0) this.batchSignal.Reset();
                        }
                    }

                    if (this.autoStart)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // This also runs when a subscriber throws. Traces queued after the last pass
                // found this dispatcher running, so they get a new one; else clearing this lets
                // QueueTraceForBatch start one for later traces.
                lock (this.pendingBatch)
                {
                    this.aGw = this.pendingBatch.Count > 0 ? Task.Run(new Func<Task>(this.DispatchBatchesAsync)) : null;
                }
            }
        }

        /// <summary>
        /// Forwards the array to aGF as it is. Quality events are not batched.
        /// </summary>
        public void NotifyQualityChanged(IQualityChangedEvent[] events)
        {
            this.aGF?.Invoke(events);
        }

        public PingHistory.CollectorStateRegistry GetCollectorStateRegistry()
        {
            return this.collectorStates;
        }

        /// <summary>
        /// Built anew on each call from AppDataPaths.A().b() and a localized folder name. The
        /// constructor creates this folder and roots the per-instance storage in it.
        /// </summary>
        public string GetStorageFolder()
        {
            return Path.Combine(global::c.AppDataPaths.A().b(), Localization.AlertText.oI());
        }

        /// <summary>
        /// Per-instance storage created in the constructor, separate from the static shared one.
        /// </summary>
        public SettingStorage GetSettingStorage()
        {
            return this.aGZ;
        }

        /// <summary>
        /// The runner built once in the constructor.
        /// </summary>
        public App.Routing.CollectorRunner GetCollectorRunner()
        {
            return this.aGz;
        }

        /// <summary>
        /// Order matters here. The shared storage is installed first because the following lines
        /// read server configuration through the static getter. The default configuration (null id)
        /// supplies the ID and trace interval passed to A.
        /// </summary>
        public CollectorHubService(c.ServerEnvironment environment, IServerTransport transport, SettingStorage sharedSettings, B.MasterDataStore masterData, Action primaryCallback, Action secondaryCallback = null, bool autoStart = true)
            : base(transport, Localization.AlertText.oi(), true)
        {
            this.Environment = environment;
            this.autoStart = autoStart;
            CollectorHubService.SetSharedSettingStorage(sharedSettings);
            ServerSettings serverSettings = CollectorHubService.GetSharedSettingStorage().GetServerSettings();
            ServerConfiguration serverConfiguration = CollectorHubService.GetSharedSettingStorage().GetServerConfiguration(null);
            this.A(serverConfiguration.ID);
            this.A(serverConfiguration.Engine.TraceInterval);
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(this.GetStorageFolder()))
            {
                Directory.CreateDirectory(this.GetStorageFolder());
            }

            // Its effective-mode hook reads AppDataPaths on each call instead of keeping a value.
            this.aGZ = new SettingStorage(this.GetStorageFolder(), null);
            this.aGZ.GetLastEffectiveMode = () => global::c.AppDataPaths.A().GetLastEffectiveMode();
            // Both callbacks go to the tracker. secondaryCallback is null unless the caller gives
            // one.
            this.afv = new b.HostStatusTracker(primaryCallback, secondaryCallback);
            this.afv.A(new App.Routing.ExceptionHandler(this.RaiseException));
            this.afW = new List<E.SquadRecord>();
            // The runner shares cancellation and runnerSignal with this service and calls back
            // into B, p and Q.
            this.aGz = new App.Routing.CollectorRunner(this.cancellation, this.runnerSignal, new Action<Exception>(this.B), new Func<Seldevel.Licensing.LicenseStatusMode>(this.p), new Func<HardCollector[]>(this.Q));
            this.afU = masterData;

            // masterData may be null. In that case no callbacks are registered, and session
            // persisted, deleted and refresh notifications never arrive here.
            if (this.afU != null)
            {
                this.afU.A(new B.StringCallback(this.OnSessionPersisted));
                this.afU.B(new B.StringCallback(this.OnSessionDeleted));
                this.afU.A(new B.MasterDataRefreshCallback(this.CloseCollectorsForSessions));
            }

            // O runs last, after every field above is assigned. With autoStart false, it is not
            // called here.
            if (this.autoStart)
            {
                this.O();
            }
        }

        /// <summary>
        /// Stored as it is. The factory is not invoked here.
        /// </summary>
        public void SetCollectorFactory(Func<b.CollectorFactory> factory)
        {
            this.agA = factory;
        }

        /// <summary>
        /// The wrapper defers the factory until aga is first invoked, then returns the single
        /// provider cached in agb. Once agb exists, a factory passed in a later call is never used.
        /// </summary>
        public void SetCollectorFactory(Func<B.SessionProvider> factory)
        {
            this.aga = () => this.GetOrCreateSessionProvider(factory);
        }

        private B.SessionProvider GetOrCreateSessionProvider(Func<B.SessionProvider> factory)
        {
            // The lock makes concurrent first calls build only one provider, and A(aGc) is applied
            // once, at creation.
            lock (this.syncRoot)
            {
                if (this.agb == null)
                {
                    this.agb = factory();
                    this.agb.A(this.aGc);
                }

                return this.agb;
            }
        }

        /// <summary>
        /// Returns only sentinel collectors, not those in collectors. ConcurrentDictionary.Values
        /// returns a copy, so collectors added later do not appear in it.
        /// </summary>
        public ICollection<HardCollector> GetCollectors()
        {
            return this.sentinelCollectors.Values;
        }

        /// <summary>
        /// An unparsable URL throws before any state changes. Otherwise the cloud config is
        /// cleared, the URL is stored, a notice carrying it goes out as an Exception through aGh, M
        /// and InitSentinelCollectors run, and aGr subscribers get the mode flags. Example: Edge
        /// mode yields MagnetoEnabled false and SentinelEnabled true, while Magneto yields the
        /// reverse.
        /// </summary>
        public void UseMagHubConfigUrl(string templateURL, bool applyNow)
        {
            MagHubConfigUrl configUrl;
            if (!MagHubConfigUrl.TryParse(templateURL, out configUrl))
            {
                throw new Exception(Localization.AlertText.oJ() + templateURL);
            }

            this.ClearCloudConnectConfig();
            CollectorHubService.GetSharedSettingStorage().UseMagHubConfigUrl(templateURL);
            this.aGh?.Invoke(new Exception(Localization.AlertText.gC() + templateURL));
            this.M();
            this.InitSentinelCollectors();
            this.aGr?.Invoke(new CloudConnectConfigChangedArgs
            {
                MagnetoEnabled = (configUrl.Mode == MagHubConfigMode.Magneto),
                SentinelEnabled = (configUrl.Mode == MagHubConfigMode.Edge) || (configUrl.Mode == MagHubConfigMode.Sentinel),
            });
        }

        /// <summary>
        /// Null becomes an EmptySupportException, so a bundle is produced for any input.
        /// ServiceOptions, when set, is invoked with the bundle before it is returned.
        /// </summary>
        public Seldevel.ExceptionManagement.ExceptionBundle CreateSupportTicketExceptionBundle(Exception exception)
        {
            exception = exception ?? new Seldevel.ExceptionManagement.EmptySupportException();
            try
            {
                // An exception created without ever being thrown has no stack trace, so it is
                // thrown and caught here for the runtime to fill one in before it is bundled. One
                // that was thrown already keeps its own.
                if (exception.StackTrace == null) throw exception;
            }
            catch
            {
                // ignored
            }

            Seldevel.ExceptionManagement.ExceptionBundle bundle = new Seldevel.ExceptionManagement.ExceptionBundle(exception);
            if (this.GetServiceOptions() != null)
            {
                this.GetServiceOptions().Invoke(bundle);
            }

            return bundle;
        }

        /// <summary>
        /// Returns whatever afU.c() yields.
        /// </summary>
        public byte[] GetMasterDataFileCopy()
        {
            return this.afU.c();
        }

        /// <summary>
        /// Registered on the master data store in the constructor, and maps that callback to
        /// NewSessionPersisted.
        /// </summary>
        private void OnSessionPersisted(string sessionId)
        {
            this.RaiseSessionUpdate(sessionId, SessionPersistenceUpdateType.NewSessionPersisted);
        }

        /// <summary>
        /// The deletion counterpart, mapped to SessionDeleted.
        /// </summary>
        private void OnSessionDeleted(string sessionId)
        {
            this.RaiseSessionUpdate(sessionId, SessionPersistenceUpdateType.SessionDeleted);
        }

        /// <summary>
        /// The master data store calls this with session IDs. IDs for which C returns null are
        /// skipped, and the rest get Close(false).
        /// </summary>
        private void CloseCollectorsForSessions(List<string> sessionIds)
        {
            foreach (var sessionId in sessionIds)
            {
                HardCollector collector = this.C(sessionId);
                collector?.Close(false);
            }
        }

        /// <summary>
        /// Builds a new args object per call and sends it through aGJ if anyone subscribed.
        /// </summary>
        private void RaiseSessionUpdate(string sessionId, SessionPersistenceUpdateType updateType)
        {
            this.aGJ?.Invoke(new SessionPersistenceUpdateArgs
            {
                UpdateType = updateType,
                SessionID = sessionId,
            });
        }

        /// <summary>
        /// Read from the shared server settings on each call, so it follows later changes to the
        /// shared storage.
        /// </summary>
        public string GetCustomDataFolder()
        {
            return CollectorHubService.GetSharedSettingStorage().GetServerSettings().DatabaseFolder;
        }

        /// <summary>
        /// An empty string is treated like null, which is the request the constructor makes for the
        /// default configuration. For example, "" and null return the same result. Whatever the
        /// storage returns, null included, is passed back.
        /// </summary>
        public IBaseConfiguration GetConfiguration(string configId)
        {
            if (configId == string.Empty) configId = null;
            var configuration = CollectorHubService.GetSharedSettingStorage().GetServerConfiguration(configId);
            if (configuration != null)
            {
                return configuration;
            }

            return null;
        }

        public string GetDefaultConfigID()
        {
            return this.A();
        }

        public TimeSpan GetDefaultTraceInterval()
        {
            return this.a();
        }

        /// <summary>
        /// The same lock-free add, on agC.
        /// </summary>
        public void SubscribeSettingsKeyChanged(Action<string> handler)
        {
            Action<string> current = this.agC;

            Action<string> original;

            do
            {
                original = current;
                Action<string> updated = (Action<string>)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.agC, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Removes from agC, with the retry loop described for aGn.
        /// </summary>
        public void UnsubscribeSettingsKeyChanged(Action<string> handler)
        {
            Action<string> current = this.agC;

            Action<string> original;

            do
            {
                original = current;
                Action<string> updated = (Action<string>)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.agC, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Builds a collector, wires its callbacks to this service, registers it and announces it.
        /// configure runs before registration, so anything it changes in C() or B() decides the
        /// dictionary keys. TryAdd keeps an existing entry, so a duplicate key leaves the earlier
        /// collector registered while the new one is still returned.
        /// </summary>
        private HardCollector CreateCollector(CollectorMode mode, string id, long sequence = 0L, string hubKey = null, string hubId = null, long hubRevision = 0L, Action<HardCollector> configure = null)
        {
            var collector = new HardCollector(this, this.afv, this.Transport, mode, id, sequence);
            // Seeded from this service's a() and A() at creation time.
            collector.A(this.a());
            collector.SetConfiguration(this.A());

            collector.A(new Action<ICollectorStatusEventArgs, HardCollector>(this.A));
            collector.A(new App.Routing.TraceEventHandler(this.RaiseTraceEvent));
            collector.A(new App.Routing.NextTraceStartedHandler(this.RaiseNextTraceStarted));
            collector.A(new App.Routing.TraceCompleteHandler(this.QueueTraceForBatch));
            collector.A(new App.Routing.ExceptionHandler(this.RaiseException));
            // When the collector reports an id, its progress entry is dropped under syncRoot.
            collector.A(new Action<string>(collectorId =>
            {
                lock (this.syncRoot)
                {
                    this.progressByCollector.Remove(collectorId);
                }
            }));
            collector.A(new Action<Exception>(this.RaiseError));
            collector.A(new App.Routing.ConfigChangeHandler(this.OnConfigurationChanged));
            collector.A(new App.Routing.TraceIntervalHandler(this.OnTraceIntervalChanged));
            collector.A(new App.Routing.FinalHopHandler(this.OnFinalHopOnlyChanged));

            // Success sends a null message, and failure sends the localized text.
            collector.A(new Action<HardCollector, bool>((source, succeeded) =>
            {
                this.RaiseCollectorMessage(source, succeeded ? null : Localization.AlertText.oY());
            }));

            // Magneto collectors get -1 here, and every other mode gets 0.
            if (mode == CollectorMode.Magneto)
            {
                collector.l().b().A(-1L);
            }
            else
            {
                collector.l().b().A(0L);
            }

            configure?.Invoke(collector);
            if (mode == CollectorMode.Sentinel)
            {
                this.sentinelCollectors.TryAdd(collector.C(), collector);
                this.collectorsBySession.TryAdd(collector.B(), collector);
            }
            else
            {
                this.collectors.TryAdd(collector.C(), collector);
                this.collectorsBySession.TryAdd(collector.B(), collector);
            }

            // aGi hears of the collector only after it is in the dictionaries.
            this.aGi?.Invoke(collector);
            collector.Q();
            // Hub setup for Magneto happens only when running as a Cerebro ping server, and it
            // needs both hubId and hubKey. Sentinel needs hubId only. These checks run after
            // registration and after Q.
            if (mode == CollectorMode.Magneto && this.afu.IsRunningAsCerebroPingServer)
            {
                if (string.IsNullOrEmpty(hubId))
                {
                    throw new Exception(Localization.AlertText.oj());
                }

                if (string.IsNullOrEmpty(hubKey))
                {
                    throw new Exception(Localization.AlertText.oK());
                }

                collector.b(hubId);
                collector.A(hubRevision);
                collector.c(hubKey);
                this.afu.SetupCollectorAsMagneto(collector);
            }
            else if (mode == CollectorMode.Sentinel)
            {
                if (string.IsNullOrEmpty(hubId))
                {
                    throw new Exception(Localization.AlertText.ok());
                }

                collector.b(hubId);
                collector.A(hubRevision);
                this.afu.SetupCollectorAsSentinel(collector);
            }

            // Every created collector ends with this Initialized notice, whose NewStatus is
            // Uninitialized and FirstTimeStarted is false.
            this.aGG?.Invoke(new CollectorStatusEventArgs
            {
                Action = CollectorAction.Initialized,
                NewStatus = CollectorStatus.Uninitialized,
                CollectorID = collector.C(),
                FirstTimeStarted = false,
            });

            return collector;
        }

        /// <summary>
        /// Invokes RemoteGeneratorStopper first, then C().c().
        /// </summary>
        public void StopRemoteGenerators()
        {
            this.RemoteGeneratorStopper.Invoke();
            this.C().c();
        }

        /// <summary>
        /// Persists only when d finds the collector. Unknown IDs are ignored.
        /// </summary>
        private void OnConfigurationChanged(IConfigurationChangedArgs args)
        {
            var collector = this.d(args.CollectorID);

            if (collector != null)
            {
                this.PersistSession(collector);
            }
        }

        /// <summary>
        /// Same as for configuration changes: a known collector is saved again with its new
        /// interval.
        /// </summary>
        private void OnTraceIntervalChanged(ITraceIntervalChangedArgs args)
        {
            var collector = this.d(args.CollectorID);

            if (collector != null)
            {
                this.PersistSession(collector);
            }
        }

        /// <summary>
        /// Not persisted, unlike the two handlers above. It passes the negation of collector.A() to
        /// h().A.
        /// </summary>
        private void OnFinalHopOnlyChanged(IFinalHopOnlyChangedArgs args)
        {
            var collector = this.d(args.CollectorID);

            if (collector != null)
            {
                collector.h().A(!collector.A());
            }
        }

        /// <summary>
        /// Counts only non-sentinel collectors.
        /// </summary>
        public bool HasAnyCollectors()
        {
            return this.collectors?.Count > 0;
        }

        /// <summary>
        /// Throws and catches so that the exception carries a stack trace when it reaches aGH
        /// subscribers.
        /// </summary>
        public void ThrowTextException()
        {
            try
            {
                throw new Exception(Localization.AlertText.oL());
            }
            catch (Exception ex)
            {
                this.aGH?.Invoke(ex);
            }
        }

        public int CollectorCount()
        {
            return this.collectors?.Count ?? 0;
        }

        /// <summary>
        /// Enumerating a ConcurrentDictionary does not throw while collectors are added or removed.
        /// </summary>
        public int RunningCollectorCount()
        {
            return this.collectors?.Count(entry => entry.Value.k() == CollectorStatus.Running) ?? 0;
        }

        /// <summary>
        /// Builds a SquadSession row and writes it through afU. Non-sentinel collectors are skipped
        /// silently when afX is null. A sentinel without afx throws, with the session ID in the
        /// message.
        /// </summary>
        private void PersistSession(HardCollector collector)
        {
            if (collector.zg != CollectorMode.Sentinel && this.afX == null)
            {
                return;
            }
            var squadDbId = 0;
            if (collector.zg == CollectorMode.Sentinel)
            {
                if (this.afx == null)
                {
                    throw new Exception(Localization.AlertText.ol() + collector.B() + Localization.AlertText.oM());
                }

                squadDbId = this.afx.DbID;
            }
            else
            {
                squadDbId = this.afX.DbID;
            }

            // The trace interval is truncated to whole milliseconds: 1.5 s gives 1500 and 0.0005 s
            // gives 0. A missing config id falls back to Guid.Empty as text.
            var session = new SquadSession
            {
                ConfigID = collector.j() ?? Guid.Empty.ToString(),
                TraceInterval = (int)collector.GetTraceInterval().TotalMilliseconds,
                SquadDbID = squadDbId,
                SessionID = collector.B(),
                RunningState = collector.k() == CollectorStatus.Running ? 1 : 0
            };

            // RunningState is 1 for Running, 2 for AdminPaused and 0 for any other status.
            if (collector.k() == CollectorStatus.AdminPaused)
                session.RunningState = 2;

            this.afU.C().A(session);
        }

        /// <summary>
        /// A null id returns null without calling d.
        /// </summary>
        public ICollector GetCollectorByID(string collectorId)
        {
            if (collectorId != null)
            {
                return this.d(collectorId);
            }

            return null;
        }

        /// <summary>
        /// Wraps the synchronous lookup in a completed task, with no work scheduled.
        /// </summary>
        public Task<ICollector> GetCollectorByIDAsync(string collectorId)
        {
            return Task.FromResult(this.GetCollectorByID(collectorId));
        }

        /// <summary>
        /// Contains no await, so it runs synchronously and returns a completed task.
        /// </summary>
        public async Task<ICollector> GetCollectorBySessionId(string sessionId)
        {
            var collector = this.D(sessionId);
            if (collector != null)
            {
                return collector;
            }

            return null;
        }

        /// <summary>
        /// Returns null when D finds no collector for the session.
        /// </summary>
        public string GetCollectorIDBySessionID(string sessionId)
        {
            return this.D(sessionId)?.C();
        }
    }
}
