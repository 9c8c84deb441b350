using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using App.Alerts;
using App.Routing;
using b;
using c;
using CollectorHub;
using Newtonsoft.Json.Linq;
using PingHistory;
using PacketInformation = Seldevel.PacketGenerator.PacketInformation;
using Seldevel.Alerts;
using Seldevel.Alerts.Actions;
using Seldevel.Alerts.Conditions;
using Seldevel.Controller;
using Seldevel.Settings;
using Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test writes an alert into the collector's configuration, starts the collector on a
    /// loopback target and lets it complete traces at chosen Clock times; the collector evaluates
    /// the alert after each. Unless a test says otherwise, the alert's LogToFile action logs the
    /// start of each trace that leaves it High.
    /// </summary>
    public class AlertTests : IDisposable
    {
        private static readonly DateTime T0 = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        private readonly string folder = Path.Combine(Path.GetTempPath(), "alerts-" + Guid.NewGuid().ToString("N"));

        private readonly List<Exception> errors = new List<Exception>();

        private CollectorHubService service;

        private HardCollector collector;

        private ProbeTracer feeder;

        private DateTime now = T0;

        public AlertTests()
        {
            Directory.CreateDirectory(folder);
            Clock.Source = () => now;
        }

        public void Dispose()
        {
            Clock.Source = () => DateTime.UtcNow;
            service?.Dispose();
        }

        private string LogPath => Path.Combine(folder, "logs", "high.txt");

        private string AlertJson(string condition, JObject action = null)
        {
            action = action ?? new JObject { ["TypeID"] = "LogToFile", ["LogFile"] = LogPath, ["EntryTemplate"] = "{{TraceStarted}}" };
            return new JObject { ["Name"] = "a", ["Conditions"] = JArray.Parse("[" + condition + "]"), ["Actions"] = new JArray(action) }.ToString();
        }

        private List<DateTime> HighTraces()
        {
            return File.Exists(LogPath)
                ? File.ReadAllLines(LogPath).Select(l => DateTime.Parse(l, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal)).ToList()
                : new List<DateTime>();
        }

        private List<DateTime> At(params double[] seconds) => seconds.Select(s => T0.AddSeconds(s)).ToList();

        private void Create(string alert, string target = "127.0.0.1")
        {
            service?.Dispose();
            File.WriteAllText(Path.Combine(folder, "configurations.json"), "[{\"ID\":\"default\",\"Alerts\":[" + alert + "]}]");
            AppDataPaths.A().SetRoot(folder);
            service = new CollectorHubService(new ServerEnvironment(), null, new SettingStorage(folder, null), new B.MasterDataStore(folder), null, null, autoStart: false);
            collector = new HardCollector(service, new HostStatusTracker(null, null), null, CollectorMode.Standard, "c1", 0);
            collector.A(TimeSpan.FromMilliseconds(300));
            collector.SetConfiguration("default");
            SetTarget(target);
            collector.A(new Action<Exception>(e => { lock (errors) errors.Add(e); }));
            collector.Q();
        }

        private void SetTarget(string address)
        {
            collector.M().SetTargetHost(collector.M().GetOrAddHost(collector.J(), "target", IPAddress.Parse(address), "", null));
        }

        /// <summary>
        /// Runs the collector for one trace at T0 + each of seconds; beforeAlerts(k) runs when
        /// trace k completes, before its alerts. One trace more stops the collector before its
        /// alerts run, so every earlier trace has been evaluated.
        /// </summary>
        private void Trace(Action<int> beforeAlerts, params double[] seconds)
        {
            List<DateTime> times = At(seconds.Append(seconds.Last() + 1).ToArray());
            int k = 0;
            var done = new ManualResetEventSlim();
            now = times[0];
            collector.TraceCompleteEvent += args =>
            {
                if (k == times.Count || args.TraceDate != times[k])
                {
                    return;
                }
                if (k == times.Count - 1)
                {
                    collector.Stop();
                    now = times[k].AddSeconds(1);
                    done.Set();
                }
                else
                {
                    beforeAlerts?.Invoke(k);
                    now = times[k + 1];
                }
                k++;
            };
            collector.Start();
            Assert.True(done.Wait(20000), "traces completed: " + k);
        }

        private void Run(string alert, params double[] seconds)
        {
            Create(alert);
            Trace(null, seconds);
        }

        /// <summary>
        /// Completes a trace at time t in the collector's store from fed replies: the target
        /// answers hop 1 with this latency, or its probe is lost when latency is null.
        /// </summary>
        private void Feed(DateTime t, float? latency)
        {
            if (feeder == null)
            {
                feeder = new ProbeTracer(collector.l(), collector.M(), new List<RouteSnapshot>(), new HostStatusTracker(null, null), "fed", null,
                    () => TimeSpan.FromSeconds(1), () => CollectorStatus.Paused, () => new CollectorSettings("fed"), () => false, CancellationToken.None);
                feeder.ErrorRaised += e => { lock (errors) errors.Add(e); };
            }
            DateTime saved = now;
            now = t;
            feeder.SendProbes(TimeSpan.Zero, false, t);
            now = saved;
            feeder.ProcessReply(Reply(t, 1, latency ?? 1));
            feeder.ProcessReply(Reply(t, 0, latency));
        }

        private PacketInformation Reply(DateTime t, ushort hop, float? latency)
        {
            var p = new PacketInformation("fed", t, IPAddress.Loopback, 0, hop, 56, 3000, TimeSpan.Zero, 0, new byte[56], true, null);
            if (hop == 0)
            {
                p.MakeTargetProbe();
            }
            p.ReplyAddress = latency == null ? IPAddress.None : IPAddress.Loopback;
            p.Latency = latency ?? LatencySentinels.Km;
            p.IsTargetIP = latency != null;
            p.IsTimeoutOrNotParticipating = latency == null;
            return p;
        }

        [Theory]
        [InlineData("127.0.0.1", null, true)]
        [InlineData("127.0.0.9", null, false)]
        [InlineData("127.0.0.9", "127.0.0.0/24", true)]
        public void RouteHasIPGoesHighWhenAHopIsTheAddressOrInTheMask(string ip, string mask, bool high)
        {
            Run(AlertJson(new JObject { ["TypeID"] = "RouteHasIP", ["UserEnteredIP"] = ip, ["AlertIPMask"] = mask }.ToString()), 0);

            Assert.Empty(errors);
            Assert.Equal(high ? At(0) : At(), HighTraces());
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("127.0.0.2", false)]
        public void RouteChangedGoesHighOnANewHopUnlessTheMaskHoldsIt(string mask, bool high)
        {
            // The first route is only the baseline; the target then moves to 127.0.0.2.
            Create(AlertJson(new JObject { ["TypeID"] = "RouteChanged", ["RouteMask"] = mask }.ToString()));
            Trace(k => { if (k == 0) SetTarget("127.0.0.2"); }, 0, 1);

            Assert.Empty(errors);
            Assert.Equal(high ? At(1) : At(), HighTraces());
        }

        [Fact]
        public void TimerGoesHighOnceEachSecondsBetween()
        {
            Run(AlertJson("{\"TypeID\":\"Timer\",\"SecondsBetween\":5}"), 0, 2, 5);

            Assert.Equal(At(0, 5), HighTraces());
        }

        [Theory]
        [InlineData("FAIR", 5f, false)]
        [InlineData("FAIR", null, true)]
        [InlineData("FAIR", 200f, true)]
        [InlineData("POOR", 200f, false)]
        public void QualityThresholdScoresTheWindowOfTraces(string thresholdType, float? latency, bool high)
        {
            // Nine traces before the collector's own: low latency (Good), lost (Poor) or 200 ms (Fair).
            Create(AlertJson("{\"TypeID\":\"QualityThreshold\",\"ThresholdType\":\"" + thresholdType + "\"}"));
            Trace(k => { for (int i = 9; i > 0; i--) Feed(T0.AddSeconds(-i), latency); }, 0);

            Assert.Empty(errors);
            Assert.Equal(high ? At(0) : At(), HighTraces());
        }

        [Theory]
        [InlineData(9, true)]
        [InlineData(7, false)]
        public void MOSGoesHighOnALowScoreFromEnoughPackets(int lost, bool high)
        {
            // The lost traces and the collector's own make 10 or 8 packets.
            Create(AlertJson("{\"TypeID\":\"MOS\"}"));
            Trace(k => { for (int i = lost; i > 0; i--) Feed(T0.AddSeconds(-i), null); }, 0);

            Assert.Empty(errors);
            Assert.Equal(high ? At(0) : At(), HighTraces());
        }

        [Fact]
        public void MOSConditionsScoringTogetherOnTheSharedEngineGetTheSameScore()
        {
            double alone = new MOSCondition().CalculateValue(null);

            var scores = Enumerable.Range(0, 4).AsParallel().WithDegreeOfParallelism(4)
                .SelectMany(_ => Enumerable.Range(0, 500).Select(i => new MOSCondition().CalculateValue(null)).ToList()).ToList();

            Assert.All(scores, score => Assert.Equal(alone, score));
        }

        [Fact]
        public void AddCommentAnnotatesTheTraceWithTheRenderedComment()
        {
            string alert = AlertJson("{\"TypeID\":\"RouteHasIP\",\"UserEnteredIP\":\"127.0.0.1\"}", new JObject { ["TypeID"] = "AddComment", ["Comment"] = "seen {{Host.PreferredName}}" });
            Run(alert, 0);

            Assert.Equal(new[] { new KeyValuePair<DateTime, string>(T0, "seen target") }, collector.l().c());

            // The test alert comments 5 s before now and quotes the text.
            Alert test = Alert.Load(JArray.Parse("[" + alert + "]")).Single();
            test.Start(collector, collector.m());
            string notes = JObject.Parse(test.Actions.Single().PerformTestAlert()).Value<string>("Notes");

            Assert.Contains("'seen target'", notes);
            Assert.Equal(new KeyValuePair<DateTime, string>(now.AddSeconds(-5), "seen target"), collector.l().c().Last());
        }

        [Fact]
        public void LogToFileAppendsTheRouteOnAChangeThenTheTimeAndLatencies()
        {
            string path = Path.Combine(folder, "new", "folder", "log.txt");
            Run(AlertJson("{\"TypeID\":\"RouteHasIP\",\"UserEnteredIP\":\"127.0.0.1\"}", new JObject { ["TypeID"] = "LogToFile", ["LogFile"] = path }), 0, 1);

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(4, lines.Length);
            Assert.Equal("\t1\t127.0.0.1\ttarget", lines[0]);
            Assert.Equal("", lines[1]);
            Assert.All(lines.Skip(2), l => Assert.Matches(@"^\S+,\t[0-9.]+,\t$", l));
        }

        [Fact]
        public void LogToFileWritesATraceNotYetCompleteOnceItCompletesAndTestAlertsWithASeparator()
        {
            Create(null);
            Alert alert = Alert.Load(JArray.Parse("[" + AlertJson("", new JObject { ["TypeID"] = "LogToFile", ["LogFile"] = LogPath }) + "]")).Single();
            alert.Start(collector, collector.m());
            var action = (LogToFile)alert.Actions.Single();

            action.PerformAction(AlertLevel.High, true, new E.ExtendedTraceArgs("c1", 1, T0));
            Assert.False(File.Exists(LogPath));
            Trace(null, 0);

            string[] entry = File.ReadAllLines(LogPath);
            Assert.Equal(3, entry.Length);
            Assert.Equal("\t1\t127.0.0.1\ttarget", entry[0]);

            JObject test = JObject.Parse(action.PerformTestAlert());
            Assert.Equal(LogPath, test.Value<string>("fullPath"));
            string added = test.Value<string>("traceLinesAdded");
            Assert.StartsWith("\t1\t127.0.0.1\ttarget", added);
            Assert.Equal(entry.Concat(new[] { "---" }).Concat(added.Split(Environment.NewLine)), File.ReadAllLines(LogPath));
        }

        [Fact]
        public void ErrorsReachTheCollector()
        {
            // An invalid UserEnteredIP throws; a log file that cannot be written, after 3 tries, is
            // reported through TriggerContextException.
            Run(AlertJson("{\"TypeID\":\"RouteHasIP\",\"UserEnteredIP\":\"not an ip\"}"), 0);
            Assert.IsType<FormatException>(Assert.Single(errors));
            errors.Clear();

            Run(AlertJson("{\"TypeID\":\"RouteHasIP\",\"UserEnteredIP\":\"127.0.0.1\"}", new JObject { ["TypeID"] = "LogToFile", ["LogFile"] = folder }), 0);
            Assert.IsType<UnauthorizedAccessException>(Assert.Single(errors));
        }
    }
}
