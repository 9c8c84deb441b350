/*
 * Wires the collector service to its collectors. Subscription methods add and remove event
 * handlers without a lock. O restores the squads and the stored sessions as collectors, builds the
 * sentinels and starts the runner thread. A, the status handler, fans each collector status out to
 * the service's events, keeps the collector maps in step, persists the session and wakes the
 * runner and the state waiters. Dispose cancels first, and that cancellation is what the runner
 * loop and the status handler both check, so shutdown closes every collector without persisting or
 * signalling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MagHubShared;
using Seldevel.Controller;
using Seldevel.Settings;
using Seldevel.Model;
using Seldevel.Persistence;

namespace CollectorHub
{
    public partial class CollectorHubService
    {
        private App.Alerts.SessionStatusHandler aGn;
        private App.Routing.TraceReceivedHandler aGO;
        private App.Alerts.CollectorStartedHandler aGo;
        private App.Alerts.CollectorStoppedHandler aGP;
        private App.Alerts.CollectorFailedHandler aGp;
        private App.Alerts.CollectorRemovedHandler aGQ;
        private App.Alerts.ConfigurationChangedHandler aGq;
        private App.Alerts.TraceIntervalChangedHandler aGR;
        private App.Alerts.CloudConnectConfigHandler aGr;
        private App.Alerts.SessionStateHandler aGS;
        private App.Alerts.FinalHopChangedHandler aGs;
        private App.Alerts.ProgressUpdatedHandler aGT;
        private App.Alerts.ClientAlertActionHandler aGt;
        private Action<string> agC;
        private App.Routing.TraceEventHandler aGd;
        private App.Routing.NextTraceStartedHandler aGf;
        private App.Routing.TraceCompleteHandler aGE;
        private Action<IBatchTraceCompleteArgs[]> aGe;
        private Action<IQualityChangedEvent[]> aGF;
        private Action<ICollectorStatusEventArgs> aGG;
        private Action<Exception> aGH;
        private Action<Exception> aGh;
        private Action<(string, string, string)> aGI;
        private Action<SessionPersistenceUpdateArgs> aGJ;
        private Action<HardCollector> aGi;
        private B.StringCallback aGc;
        private static SettingStorage aGU;
        private c.HostCache aGu;
        private App.Alerts.ServiceOptions aGV;
        private Task aGw;
        private SettingStorage aGZ;
        /// <summary>
        /// Started at the end of O and joined in Dispose after the cancel.
        /// </summary>
        private App.Routing.CollectorRunner aGz;
        private c.ServerEnvironment afu;
        private b.HostStatusTracker afv;
        /// <summary>
        /// When this is null, O skips squads and stored sessions and only builds sentinels.
        /// </summary>
        private B.MasterDataStore afU;
        /// <summary>
        /// Must already be a list when O runs, since O adds to it.
        /// </summary>
        private List<E.SquadRecord> afW;
        /// <summary>
        /// The first regular squad; O creates one named Default when none is stored.
        /// </summary>
        private E.SquadRecord afX;
        /// <summary>
        /// The first sentinel squad; O does not restore rows carrying its DbID.
        /// </summary>
        private E.SquadRecord afx;
        private Func<b.CollectorFactory> agA;
        private Func<B.SessionProvider> aga;
        private B.SessionProvider agb;
        private string defaultConfigID;
        private TimeSpan defaultTraceInterval;
        private readonly Remoting.RemoteGeneratorPool remoteGenerators = new Remoting.RemoteGeneratorPool();

        public c.ServerEnvironment Environment { get => afu; set => afu = value; }

        /// <summary>
        /// Starts as a no-op, so it can be invoked without a null check.
        /// </summary>
        public Action RemoteGeneratorStopper { get; set; } = () => { };

        public void SubscribeTraceEvent(App.Routing.TraceEventHandler handler)
        {
            App.Routing.TraceEventHandler current = this.aGd;

            App.Routing.TraceEventHandler original;

            do
            {
                original = current;
                // Delegates are immutable, so Combine builds a new invocation list and leaves the
                // field alone until the exchange below.
                App.Routing.TraceEventHandler updated = (App.Routing.TraceEventHandler)Delegate.Combine(original, handler);
                // CompareExchange stores the new list only if the field still holds original, and
                // it returns what the field held. If another thread subscribed in between, the
                // loop retries from that value, so no subscription is lost. The casts to object
                // make the loop test reference identity, not delegate equality.
                current = Interlocked.CompareExchange(ref this.aGd, updated, original);
            }
            while ((object)current != (object)original);
        }

        public void UnsubscribeTraceEvent(App.Routing.TraceEventHandler handler)
        {
            App.Routing.TraceEventHandler current = this.aGd;

            App.Routing.TraceEventHandler original;

            do
            {
                original = current;
                // Delegate.Remove takes out the last occurrence of the handler. Removing a handler
                // that was never added leaves the list as it is, and the exchange still succeeds.
                App.Routing.TraceEventHandler updated = (App.Routing.TraceEventHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGd, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Uses the same compare-and-swap loop as SubscribeTraceEvent, on the trace-completed
        /// handlers.
        /// </summary>
        public void SubscribeTraceCompleted(App.Routing.TraceCompleteHandler handler)
        {
            App.Routing.TraceCompleteHandler current = this.aGE;

            App.Routing.TraceCompleteHandler original;

            do
            {
                original = current;
                App.Routing.TraceCompleteHandler updated = (App.Routing.TraceCompleteHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGE, updated, original);
            }
            while ((object)current != (object)original);
        }

        public void UnsubscribeTraceCompleted(App.Routing.TraceCompleteHandler handler)
        {
            App.Routing.TraceCompleteHandler current = this.aGE;

            App.Routing.TraceCompleteHandler original;

            do
            {
                original = current;
                App.Routing.TraceCompleteHandler updated = (App.Routing.TraceCompleteHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGE, updated, original);
            }
            while ((object)current != (object)original);
        }

        /// <summary>
        /// Uses the same compare-and-swap loop, on the handlers that receive arrays of batch
        /// completions.
        /// </summary>
        public void SubscribeBatchTraceCompleted(Action<IBatchTraceCompleteArgs[]> handler)
        {
            Action<IBatchTraceCompleteArgs[]> current = this.aGe;

            Action<IBatchTraceCompleteArgs[]> original;

            do
            {
                original = current;
                Action<IBatchTraceCompleteArgs[]> updated = (Action<IBatchTraceCompleteArgs[]>)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref this.aGe, updated, original);
            }
            while ((object)current != (object)original);
        }

        public void UnsubscribeBatchTraceCompleted(Action<IBatchTraceCompleteArgs[]> handler)
        {
            Action<IBatchTraceCompleteArgs[]> current = this.aGe;

            Action<IBatchTraceCompleteArgs[]> original;

            do
            {
                original = current;
                Action<IBatchTraceCompleteArgs[]> updated = (Action<IBatchTraceCompleteArgs[]>)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref this.aGe, updated, original);
            }
            while ((object)current != (object)original);
        }

        private void A(string configId)
        {
            this.defaultConfigID = configId;
        }

        private string A()
        {
            return this.defaultConfigID;
        }

        private void A(TimeSpan traceInterval)
        {
            this.defaultTraceInterval = traceInterval;
        }

        private TimeSpan a()
        {
            return this.defaultTraceInterval;
        }

        private Seldevel.Licensing.LicenseStatusMode p()
        {
            return this.licenseModeProvider();
        }

        /// <summary>
        /// Builds a new array on each call, regular collectors first and then sentinels, so a
        /// caller's loop is not disturbed when the maps change.
        /// </summary>
        private HardCollector[] Q()
        {
            return this.collectors.Values.Concat(this.sentinelCollectors.Values).ToArray();
        }

        private Remoting.RemoteGeneratorPool C()
        {
            return this.remoteGenerators;
        }

        /// <summary>
        /// Returns null when no collector is mapped to the session id.
        /// </summary>
        private HardCollector C(string sessionId)
        {
            HardCollector collector;
            return this.collectorsBySession.TryGetValue(sessionId, out collector) ? collector : null;
        }

        private HardCollector D(string sessionId)
        {
            return this.C(sessionId);
        }

        /// <summary>
        /// Searches regular collectors before sentinels, and returns null when neither map has the
        /// id.
        /// </summary>
        private HardCollector d(string collectorId)
        {
            HardCollector collector;
            if (this.collectors.TryGetValue(collectorId, out collector) || this.sentinelCollectors.TryGetValue(collectorId, out collector))
            {
                return collector;
            }

            return null;
        }

        private void B(Exception exception)
        {
            this.RaiseException(exception);
        }

        /// <summary>
        /// Loads the squads, adding a regular and a sentinel squad when missing, restores each
        /// regular session row as a collector in its stored running state, builds the sentinels of
        /// a stored cloud configuration and starts the runner.
        /// </summary>
        private void O()
        {
            if (this.afU != null)
            {
                this.afW.AddRange(this.afU.GetSquads());
                // Stored squads come first; a missing regular or sentinel squad is created just
                // below, so both fields are non-null after this block.
                this.afX = this.afW.FirstOrDefault(x => !x.IsSentinel);
                this.afx = this.afW.FirstOrDefault(x => x.IsSentinel);
                if (this.afX == null)
                {
                    this.afX = this.afU.AddSquad("Default", false);
                    this.afW.Add(this.afX);
                }

                if (this.afx == null)
                {
                    this.afx = this.afU.AddSquad("Sentinel", true);
                    this.afW.Add(this.afx);
                }

                // Rows of the sentinel squad are skipped here; InitSentinelCollectors builds the
                // sentinels from the cloud configuration instead.
                foreach (SquadSession row in this.afU.C().GetRows().Where(x => x.SquadDbID != this.afx.DbID))
                {
                    HardCollector collector = this.CreateCollector(CollectorMode.Standard, row.SessionID);
                    // The target and the configuration are set before Start, because Start loads
                    // the alerts from that configuration and hands them the target host. SetTarget
                    // throws for a name with no DNS address, which ends O at that row.
                    this.SetTarget(collector, row.Target);
                    collector.SetConfiguration(row.ConfigID);
                    collector.A(TimeSpan.FromMilliseconds(row.TraceInterval));
                    // A RunningState of 1 starts the collector and 2 admin-pauses it; any other
                    // value, 0 included, stops it.
                    if (row.RunningState == 1)
                    {
                        collector.Start();
                    }
                    else if (row.RunningState == 2)
                    {
                        collector.AdminPause();
                    }
                    else
                    {
                        collector.Stop();
                    }
                }
            }

            // Runs after the stored sessions are restored, and in every case, also when there is
            // no master data store.
            this.InitSentinelCollectors();
            // The runner starts last. The signal set by InitSentinelCollectors stays set until the
            // runner's first wait takes it, so sentinels built before this line are still started.
            this.aGz.Start();
        }

        private void SetTarget(HardCollector collector, string target)
        {
            // Takes the first address that DNS returns; a name with no address throws
            // InvalidOperationException from First, and a failed lookup throws from Dns. The
            // resulting host becomes the collector's target, which Start passes to the alerts.
            collector.M().SetTargetHost(collector.M().GetOrAddHost(collector.J(), target, Dns.GetHostAddresses(target).First(), "", null));
        }

        public void ClearCloudConnectConfig()
        {
            // Takes effect at the next InitSentinelCollectors call, which reads this setting.
            CollectorHubService.GetSharedSettingStorage().UseMagHubConfigUrl(null);
        }

        private void M()
        {
            // ToList copies the values first, because a Removed status can take a collector out of
            // this map during the loop.
            foreach (HardCollector collector in this.sentinelCollectors.Values.ToList())
            {
                collector.Close(false);
            }
        }

        /// <summary>
        /// With a stored Edge or Sentinel configuration, builds one sentinel collector for each
        /// target the cloud hub names; the runner starts them.
        /// </summary>
        public void InitSentinelCollectors()
        {
            MagHubConfigUrl configUrl;
            // Nothing is built, and the runner is not signalled, when the stored url does not
            // parse or names the Magneto mode.
            if (!MagHubConfigUrl.TryParse(CollectorHubService.GetSharedSettingStorage().GetServerSettings().MagHubConfigUrl, out configUrl) || configUrl.Mode == MagHubConfigMode.Magneto)
            {
                return;
            }

            string hubId = CloudHub.GetHubID(configUrl);
            foreach (string target in CloudHub.GetSentinelTargets(configUrl))
            {
                // The collector id joins the hub id and the target: hub H and target T give the id
                // H/T, so targets under different hubs get different ids.
                HardCollector collector = this.CreateCollector(CollectorMode.Sentinel, hubId + "/" + target, hubId: hubId);
                this.SetTarget(collector, target);
            }

            // New sentinels are Uninitialized, which is the status the runner starts, so this
            // signal gets them running.
            this.runnerSignal.Set();
        }

        /// <summary>
        /// The status handler of every collector. A removed collector leaves the maps. While the
        /// service is being disposed nothing is persisted, so the stored running states survive a
        /// restart.
        /// </summary>
        private void A(ICollectorStatusEventArgs args, HardCollector collector)
        {
            // The general handler sees every action before the action-specific one runs.
            this.aGG?.Invoke(args);
            switch (args.Action)
            {
                case CollectorAction.Started:
                    this.aGo?.Invoke(args.CollectorID);
                    break;
                case CollectorAction.Stopped:
                    this.aGP?.Invoke(args.CollectorID);
                    break;
                case CollectorAction.Failed:
                    this.aGp?.Invoke(args.CollectorID);
                    break;
                case CollectorAction.Removed:
                    // Both maps are tried because the collector's mode is not checked. Removing by
                    // key and value leaves the entry alone if the id now maps to a different
                    // collector.
                    this.collectors.TryRemove(new KeyValuePair<string, HardCollector>(collector.C(), collector));
                    this.sentinelCollectors.TryRemove(new KeyValuePair<string, HardCollector>(collector.C(), collector));
                    this.collectorsBySession.TryRemove(new KeyValuePair<string, HardCollector>(collector.B(), collector));
                    this.aGQ?.Invoke(args.CollectorID);
                    break;
            }

            // During Dispose the closes raise Stopped and Removed. Returning here also skips
            // setting the two signals, which Dispose disposes after the closes.
            if (this.cancellation.IsCancellationRequested)
            {
                return;
            }

            if (args.Action != CollectorAction.Removed)
            {
                // Saves the collector's session with its new running state. A removed collector is
                // not saved again.
                this.PersistSession(collector);
            }

            // A failed start does not wake the runner, which would only retry it at once.
            if (args.Action != CollectorAction.Failed)
            {
                this.runnerSignal.Set();
            }

            // This is set for every action, Failed included.
            this.stateSignal.Set();
        }

        public void Dispose()
        {
            // Cancelling first ends the runner loop, because WaitAny returns the token's handle,
            // and stops the status handler from persisting.
            this.cancellation.Cancel();
            // Joining before the closes keeps the runner from starting a collector while they are
            // being closed.
            this.aGz.Join();
            foreach (HardCollector collector in this.Q())
            {
                collector.Close(false);
            }

            // The signals are disposed last, after nothing can set them any more.
            this.runnerSignal.Dispose();
            this.stateSignal.Dispose();
        }
    }
}
