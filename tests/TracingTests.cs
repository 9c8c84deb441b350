/*
 * Two tests of traceroute collection. One runs a real collector against the loopback address and
 * waits for completed traces. The other drives a ProbeTracer by hand, passing synthetic replies to
 * ProcessReply, to check how the route and the per-hop latencies are assembled. FedTrace sends one
 * round of probes when it is built and records that trace's start time through PacketSent, so that
 * later fed replies can name the trace in flight or deliberately miss it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using App.Routing;
using b;
using c;
using CollectorHub;
using PingHistory;
using Seldevel.Controller;
using Seldevel.Model;
using Seldevel.PacketGenerator;
using Seldevel.Settings;
using Utils;
using Xunit;

namespace Tests
{
    public class TracingTests
    {
        [Fact]
        public void CollectorTracesLoopbackEachIntervalUntilStopped()
        {
            // The GUID in "N" form is 32 hex digits with no dashes, so each run gets its own
            // folder for settings and master data.
            string folder = Path.Combine(Path.GetTempPath(), "tracing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDataPaths.A().SetRoot(folder);

            // With autoStart set to false, the test decides when collection begins. The using
            // block disposes the service before the folder is deleted.
            using (var service = new CollectorHubService(new ServerEnvironment(), null, new SettingStorage(folder, null), new B.MasterDataStore(folder), null, null, autoStart: false))
            {
                var collector = new HardCollector(service, new HostStatusTracker(null, null), null, CollectorMode.Standard, "loop", 0);
                collector.A(TimeSpan.FromSeconds(1));
                collector.SetConfiguration("default");
                collector.M().SetTargetHost(collector.M().GetOrAddHost(collector.J(), "localhost", IPAddress.Loopback, "", null));
                collector.Q();

                var completed = new List<ITraceEventArgs>();
                var errors = new List<Exception>();
                int started = 0;
                // Handlers may run off the test thread, so additions to the lists are locked and
                // the start count uses Interlocked.
                collector.A(new TraceCompleteHandler(a => { lock (completed) completed.Add(a); }));
                collector.A(new NextTraceStartedHandler(a => Interlocked.Increment(ref started)));
                collector.A(new ExceptionHandler(ex => { lock (errors) errors.Add(ex); }));

                collector.Start();
                // Polls every 50 ms for at most five seconds until two traces have completed. If
                // the deadline passes first, the assert message below reports how many did
                // complete.
                DateTime deadline = DateTime.UtcNow.AddSeconds(5);
                while (DateTime.UtcNow < deadline && completed.Count < 2)
                {
                    Thread.Sleep(50);
                }

                collector.Stop();
                // The start count is captured right after Stop. After a 2.5-second wait, the final
                // assert checks that no further trace started.
                int startedAtStop = Volatile.Read(ref started);
                Thread.Sleep(2500);

                Assert.Empty(errors);
                Assert.True(completed.Count >= 2, "completed traces: " + completed.Count);
                // Once per trace: each completion is of another trace.
                Assert.Equal(completed.Count, completed.Select(a => a.TraceDate).Distinct().Count());
                foreach (ITraceEventArgs args in completed)
                {
                    Assert.True(args.TraceComplete);
                    // Each completion's TraceDate must key a stored TimeSlot that is itself marked
                    // complete.
                    Assert.True(collector.l().C().TryGetValue(args.TraceDate, out TimeSlot trace));
                    Assert.True(trace.Complete);
                    // Loopback is reached in one hop, so each route holds exactly one entry, keyed
                    // 1, with a non-negative latency.
                    KeyValuePair<ushort, HostInfo> hop = Assert.Single(trace.Route.HopList);
                    Assert.Equal((ushort)1, hop.Key);
                    Assert.Same(collector.m(), hop.Value);
                    Assert.True(trace.e()[hop.Key] >= 0);
                }

                Assert.Equal(startedAtStop, Volatile.Read(ref started));
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void ProcessReplyBuildsTheRouteFromTheRepliesOfATraceInFlight()
        {
            // Three hops, replies out of order: hosts in hop order; the target's latency is the
            // target probe's round trip.
            var run = new FedTrace();
            run.Reply(1, "127.0.0.2", 1);
            run.Reply(2, "127.0.0.3", 2);
            run.Reply(3, "127.0.0.1", 3, true);
            Assert.Empty(run.Completed);
            // Hop 3 already came from the target, but the trace stays in flight until this hop-0
            // target probe answers. Its latency of 4, not hop 3's 3, becomes the target's latency.
            run.Reply(0, "127.0.0.1", 4, true);

            TimeSlot trace = Assert.Single(run.Completed);
            // The completed trace is stored under the start time captured from PacketSent, as the
            // same instance the event delivered.
            Assert.True(run.Store.C().TryGetValue(run.Start, out TimeSlot stored));
            Assert.Same(trace, stored);
            Assert.True(trace.Complete);
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.1" }, trace.Route.HopList.Select(h => h.Value.IPAddress.ToString()));
            Assert.Same(run.Hosts.TargetHost, trace.Route.C()[3]);
            Assert.Equal(new[] { (1, 1f), (2, 2f), (3, 4f) }, trace.e().Select(h => ((int)h.Key, h.Value)));

            // Replies for a trace that is not in flight, completed or unknown, are ignored.
            run.Reply(1, "127.0.0.3", 9);
            // The first reply reuses Start after that trace has completed. The second names a time
            // five seconds earlier, when no trace was sent. Neither changes hop 1's host or
            // latency, and neither adds a stored trace.
            run.Reply(1, "127.0.0.3", 9, false, run.Start.AddSeconds(-5));
            Assert.Single(run.Completed);
            Assert.Equal(1, run.Store.C().Count);
            Assert.Equal("127.0.0.2", trace.Route.C()[1].IPAddress.ToString());
            Assert.Equal(1f, trace.e()[1]);
            Assert.Empty(run.Errors);

            // A hop that times out keeps the loss sentinel and the empty host.
            run = new FedTrace();
            run.Reply(1, "127.0.0.2", 1);
            run.Timeout(2);
            run.Reply(3, "127.0.0.1", 3, true);
            run.Reply(0, "127.0.0.1", 4, true);

            trace = Assert.Single(run.Completed);
            Assert.Equal(new ushort[] { 1, 2, 3 }, trace.Route.HopList.Select(h => h.Key));
            // The hop keys stay 1, 2 and 3, so a lost hop leaves no gap in the route.
            Assert.Same(run.Hosts.EmptyHost, trace.Route.C()[2]);
            Assert.Equal(LatencySentinels.Km, trace.e()[2]);
            Assert.Empty(run.Errors);

            // A target reply at a lower hop shortens the route to that hop.
            run = new FedTrace();
            // Hop 3 answers from the target first, then hop 2 also answers from the target. The
            // route is cut back to two hops, and hop 2's latency becomes the target probe's 4
            // rather than its own 2.
            run.Reply(3, "127.0.0.1", 3, true);
            run.Reply(2, "127.0.0.1", 2, true);
            run.Reply(1, "127.0.0.2", 1);
            run.Reply(0, "127.0.0.1", 4, true);

            trace = Assert.Single(run.Completed);
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.1" }, trace.Route.HopList.Select(h => h.Value.IPAddress.ToString()));
            Assert.Same(run.Hosts.TargetHost, trace.Route.C()[2]);
            Assert.Equal(new[] { (1, 1f), (2, 4f) }, trace.e().Select(h => ((int)h.Key, h.Value)));
            Assert.Empty(run.Errors);
        }

        /// <summary>
        /// A tracer to 127.0.0.1 with one trace in flight. No reply handler is registered with its
        /// tracker, so the echoes that SendProbes really sends are dropped and only the replies fed
        /// here reach ProcessReply. A paused status schedules no next trace.
        /// </summary>
        private class FedTrace
        {
            public readonly MeasurementStore Store = new MeasurementStore();
            public readonly Hosts Hosts = new Hosts();
            public readonly List<TimeSlot> Completed = new List<TimeSlot>();
            public readonly List<Exception> Errors = new List<Exception>();
            /// <summary>
            /// Set during the constructor's SendProbes call and used by Reply and Timeout as the
            /// default trace time.
            /// </summary>
            public DateTime Start;
            private readonly ProbeTracer tracer;

            public FedTrace()
            {
                Hosts.SetTargetHost(Hosts.GetOrAddHost(null, "localhost", IPAddress.Loopback, "", null));
                tracer = new ProbeTracer(Store, Hosts, new List<RouteSnapshot>(), new HostStatusTracker(null, null), "fed", null,
                    () => TimeSpan.FromSeconds(1), () => CollectorStatus.Paused, () => new CollectorSettings("fed"), () => false, CancellationToken.None);
                // PacketSent is wired before SendProbes, so Start holds the real trace date.
                // Otherwise fed replies would name a trace that was never sent.
                tracer.PacketSent = a => Start = a.TraceDate;
                tracer.TraceCompleted += (sender, t) => Completed.Add(t);
                tracer.ErrorRaised += Errors.Add;
                tracer.SendProbes(TimeSpan.Zero, false, Clock.UtcNow);
            }

            /// <summary>
            /// traceTime overrides Start so that a test can aim a reply at a trace that is not in
            /// flight.
            /// </summary>
            public void Reply(ushort hop, string address, float latency, bool fromTarget = false, DateTime? traceTime = null)
            {
                PacketInformation p = Packet(hop, traceTime ?? Start);
                p.ReplyAddress = IPAddress.Parse(address);
                p.Latency = latency;
                p.IsTargetIP = fromTarget;
                tracer.ProcessReply(p);
            }

            public void Timeout(ushort hop)
            {
                PacketInformation p = Packet(hop, Start);
                p.ReplyAddress = IPAddress.None;
                // A timed-out hop carries IPAddress.None, the loss sentinel as its latency, and
                // the timeout flag.
                p.Latency = LatencySentinels.Km;
                p.IsTimeoutOrNotParticipating = true;
                tracer.ProcessReply(p);
            }

            private static PacketInformation Packet(ushort hop, DateTime traceTime)
            {
                // Every fed packet is addressed to loopback with a 56-byte buffer. Only the hop
                // and the trace time vary.
                var p = new PacketInformation("fed", traceTime, IPAddress.Loopback, 0, hop, 56, 3000, TimeSpan.Zero, 0, new byte[56], true, null);
                // The tests treat hop 0 as the target probe. Its reply is the one that completes
                // the trace and sets the target's latency.
                if (hop == 0)
                {
                    p.MakeTargetProbe();
                }
                return p;
            }
        }
    }
}
