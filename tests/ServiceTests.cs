/*
 * Runs the collector service against a fresh temporary folder for each test and checks what it
 * restores, stores and reports. Each test writes the JSON files the service reads and starts it
 * with or without autostart. It then drives collectors or service calls and inspects events,
 * counts, log output or the rewritten master data file. The constructor makes the folder the data
 * root, and Dispose disposes any started service before deleting the folder, so each test starts
 * with an empty folder. Waits poll with a bound and fall through on timeout, leaving the
 * assertions after them to fail.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CollectorHub;
using MagHubShared;
using Newtonsoft.Json.Linq;
using Seldevel.ExceptionManagement;
using Seldevel.Model;
using Seldevel.Settings;
using Xunit;

namespace Tests
{
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "service-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Set by Start so that Dispose can shut the service down even when a test fails.
        /// </summary>
        private CollectorHubService service;

        public ServiceTests()
        {
            Directory.CreateDirectory(this.folder);
            global::c.AppDataPaths.A().SetRoot(this.folder);
        }

        public void Dispose()
        {
            // Tests that dispose the service themselves set this field to null, so it is not
            // disposed twice.
            this.service?.Dispose();
            Directory.Delete(this.folder, true);
        }

        private void WriteFile(string name, string text)
        {
            File.WriteAllText(Path.Combine(this.folder, name), text);
        }

        private void WriteSessions(params (string id, int state)[] sessions)
        {
            var rows = sessions.Select(s => new JObject { ["SessionID"] = s.id, ["Target"] = "127.0.0.1", ["TraceInterval"] = 1000, ["RunningState"] = s.state, ["ConfigID"] = "default", ["SquadDbID"] = 1 });
            // Writes a master data file with one non-sentinel squad and the given sessions.
            this.WriteFile("masterdata.json", new JObject { ["Squads"] = JArray.Parse("[{\"DbID\":1,\"Name\":\"Default\",\"IsSentinel\":false}]"), ["Sessions"] = new JArray(rows) }.ToString());
        }

        private CollectorHubService Start(bool autoStart = true)
        {
            return this.service = new CollectorHubService(new global::c.ServerEnvironment(), null, new SettingStorage(this.folder, null), new B.MasterDataStore(this.folder), null, null, autoStart);
        }

        private JObject Row(string sessionId)
        {
            // Reads the file again on each call, so assertions see what the service last wrote.
            return (JObject)JObject.Parse(File.ReadAllText(Path.Combine(this.folder, "masterdata.json")))["Sessions"].First(r => (string)r["SessionID"] == sessionId);
        }

        private HardCollector Collector(string sessionId)
        {
            // Blocks on the lookup's task; an unknown id yields null instead of a collector.
            return (HardCollector)this.service.GetCollectorBySessionId(sessionId).Result;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 100 ms for up to about ten seconds and returns without error on timeout.
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void StartRestoresARunningSessionWhoseAlertLogsEachTrace()
        {
            string log = Path.Combine(this.folder, "log.txt");
            // The single alert fires every second and appends a line with the time, the host name
            // and the hop latencies to the log file.
            this.WriteFile("configurations.json", "[{\"ID\":\"default\",\"Engine\":{\"TraceInterval\":\"00:00:01\"},\"Alerts\":[{\"Name\":\"log\",\"Conditions\":[{\"TypeID\":\"Timer\",\"SecondsBetween\":1}],"
                + "\"Actions\":[{\"TypeID\":\"LogToFile\",\"LogFile\":\"" + log + "\",\"EntryTemplate\":\"{{Now}} {{Host.PreferredName}} {{#each HopLatencies}}{{this}} {{/each}}\"}]}]}]");
            this.WriteSessions(("s1", 1));

            this.Start();
            // Five seconds at one trace per second leave room for at least three log lines naming
            // 127.0.0.1.
            Thread.Sleep(5000);
            // Clearing the field after disposing here keeps the class's Dispose from disposing the
            // service again.
            this.service.Dispose();
            this.service = null;

            Assert.True(File.ReadAllLines(log).Count(l => l.Contains("127.0.0.1")) >= 3);
            // Closing on dispose keeps the stored state, so a restart resumes the session.
            Assert.Equal(1, (int)this.Row("s1")["RunningState"]);
        }

        [Fact]
        public void AnEmptyFolderStartsWithNoCollectorsAndGetsItsMasterData()
        {
            this.Start();

            // With no files, the service creates no collectors, uses a ten-second default interval
            // and writes a master data file with two squads, the second marked sentinel.
            Assert.Equal(0, this.service.CollectorCount());
            Assert.False(this.service.HasAnyCollectors());
            Assert.Equal(TimeSpan.FromSeconds(10), this.service.GetDefaultTraceInterval());
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(this.folder, "masterdata.json")));
            Assert.Equal(new[] { false, true }, data["Squads"].Select(s => (bool)s["IsSentinel"]));
        }

        [Fact]
        public void LookupsAnswerForRestoredCollectorsAndAStoppedSessionDoesNotTrace()
        {
            this.WriteSessions(("s1", 1), ("s2", 0));
            this.Start();

            // s1 is stored as running and s2 as stopped, so two collectors exist but only one
            // runs.
            string id = this.service.GetCollectorIDBySessionID("s1");
            Assert.Same(this.Collector("s1"), this.service.GetCollectorByID(id));
            Assert.Equal(2, this.service.CollectorCount());
            Assert.Equal(1, this.service.RunningCollectorCount());
            Assert.True(this.service.HasAnyCollectors());
            // Only sentinel collectors are listed.
            Assert.Empty(this.service.GetCollectors());
            // An unknown id gives null from each lookup instead of throwing.
            Assert.Null(this.service.GetCollectorByID("unknown"));
            Assert.Null(this.service.GetCollectorBySessionId("unknown").Result);
            Assert.Null(this.service.GetCollectorIDBySessionID("unknown"));

            // Only the running session collects traces, and the stopped one is still empty after
            // s1 has at least two.
            WaitFor(() => this.Collector("s1").TraceDictionary.Count >= 2);
            Assert.True(this.Collector("s1").TraceDictionary.Count >= 2);
            Assert.Equal(0, this.Collector("s2").TraceDictionary.Count);
        }

        [Fact]
        public void ConfigurationAndIntervalChangesRewriteTheSessionRow()
        {
            this.WriteSessions(("s1", 0));
            this.Start();

            // Each change must be written back to the session row at once, with the interval
            // stored in milliseconds, while the target stays the same.
            this.Collector("s1").SetConfiguration("other");
            this.Collector("s1").A(TimeSpan.FromSeconds(7));

            JObject row = this.Row("s1");
            Assert.Equal("other", (string)row["ConfigID"]);
            Assert.Equal(7000, (int)row["TraceInterval"]);
            Assert.Equal("127.0.0.1", (string)row["Target"]);
            // The copy the service hands out must match the file on disk byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(this.folder, "masterdata.json")), this.service.GetMasterDataFileCopy());
        }

        [Fact]
        public void SubscribedHandlersGetACollectorsEventsAndUnsubscribedOnesDoNot()
        {
            // The "bad" configuration has an alert condition of unknown type, which is what makes
            // the later start fail.
            this.WriteFile("configurations.json", "[{\"ID\":\"default\"},{\"ID\":\"bad\",\"Alerts\":[{\"Name\":\"x\",\"Conditions\":[{\"TypeID\":\"Unknown\"}]}]}]");
            this.WriteSessions(("s1", 0), ("s2", 0));
            this.Start();
            var got = new ConcurrentQueue<string>();
            var dropped = new ConcurrentQueue<string>();
            // Both queues get the same seven handlers; those for "dropped" are then removed using
            // the same delegate instances, so any event reaching that queue means an unsubscribe
            // had no effect.
            foreach (var queue in new[] { got, dropped })
            {
                App.Alerts.CollectorStartedHandler started = id => queue.Enqueue("started " + id);
                App.Alerts.CollectorStoppedHandler stopped = id => queue.Enqueue("stopped " + id);
                App.Alerts.CollectorRemovedHandler removed = id => queue.Enqueue("removed " + id);
                App.Alerts.CollectorFailedHandler failed = id => queue.Enqueue("failed " + id);
                App.Routing.TraceEventHandler hop = args => queue.Enqueue("hop " + args.CollectorID);
                App.Routing.TraceCompleteHandler trace = args => queue.Enqueue("trace " + args.CollectorID);
                Action<IBatchTraceCompleteArgs[]> batch = items => queue.Enqueue("batch " + items[0].CollectorID);
                this.service.SubscribeCollectorStarted(started);
                this.service.SubscribeCollectorStopped(stopped);
                this.service.SubscribeCollectorRemoved(removed);
                this.service.SubscribeCollectorFailed(failed);
                this.service.SubscribeTraceEvent(hop);
                this.service.SubscribeTraceCompleted(trace);
                this.service.SubscribeBatchTraceCompleted(batch);
                if (queue == dropped)
                {
                    this.service.UnsubscribeCollectorStarted(started);
                    this.service.UnsubscribeCollectorStopped(stopped);
                    this.service.UnsubscribeCollectorRemoved(removed);
                    this.service.UnsubscribeCollectorFailed(failed);
                    this.service.UnsubscribeTraceEvent(hop);
                    this.service.UnsubscribeTraceCompleted(trace);
                    this.service.UnsubscribeBatchTraceCompleted(batch);
                }
            }

            HardCollector collector = this.Collector("s1");
            string cid = collector.C();
            // Starting and waiting for a batch makes the started, hop, trace and batch events
            // happen before stop and close add the stopped and removed ones.
            collector.Start();
            WaitFor(() => got.Contains("batch " + cid));
            collector.Stop();
            // Closing removes the collector and leaves only s2, which the final count of 1 checks.
            collector.Close(false);
            // Alerts that do not load make a start fail.
            this.Collector("s2").SetConfiguration("bad");
            this.Collector("s2").Start();

            // The failed event carries the session id s2.
            Assert.Contains("failed s2", got);
            foreach (string name in new[] { "started", "hop", "trace", "batch", "stopped", "removed" })
            {
                Assert.Contains(name + " " + cid, got);
            }

            Assert.Empty(dropped);
            Assert.Equal(1, this.service.CollectorCount());
        }

        [Fact]
        public void ATraceQueuedWhileABatchSubscriberFailsIsStillDelivered()
        {
            this.WriteSessions(("s1", 0));
            this.Start();
            // traces counts single trace events and delivered counts items received in batches,
            // and the two must be equal once the queue drains.
            int traces = 0, delivered = 0;
            var release = new ManualResetEventSlim();
            this.service.SubscribeTraceCompleted(args => Interlocked.Increment(ref traces));
            // The first batch is held until a later trace is queued, then its subscriber throws.
            this.service.SubscribeBatchTraceCompleted(items =>
            {
                // Interlocked.Add returns the new total, which equals the batch length only for
                // the first batch. A first batch of 1 gives 1 == 1, while a later batch of 2 gives
                // 3 != 2, so only the first call blocks. It throws once released, or returns after
                // ten seconds.
                if (Interlocked.Add(ref delivered, items.Length) == items.Length && release.Wait(10000))
                {
                    throw new InvalidOperationException();
                }
            });

            HardCollector collector = this.Collector("s1");
            collector.Start();
            // The first batch is now held, and the next wait makes sure another trace is queued
            // behind it before the collector stops.
            WaitFor(() => delivered > 0);
            WaitFor(() => traces > delivered);
            Thread.Sleep(200);
            collector.Stop();
            // Releasing makes the held subscriber throw, and the queued traces must still be
            // delivered afterwards.
            release.Set();
            WaitFor(() => delivered == traces);

            Assert.True(traces > 1);
            Assert.Equal(traces, delivered);
        }

        [Fact]
        public void UseMagHubConfigUrlStoresAValidUrlAndRebuildsTheSentinels()
        {
            this.Start(false);
            var changes = new List<CloudConnectConfigChangedArgs>();
            App.Alerts.CloudConnectConfigHandler handler = changes.Add;
            this.service.SubscribeCloudConnectConfigChanged(handler);

            // A URL without a scheme and one whose mode is not "sentinel" both throw, store
            // nothing and raise no change event.
            Assert.ThrowsAny<Exception>(() => this.service.UseMagHubConfigUrl("hub.example/config?mode=sentinel", true));
            Assert.ThrowsAny<Exception>(() => this.service.UseMagHubConfigUrl("https://hub.example/config?mode=cerebro", true));
            Assert.Null(CollectorHubService.GetSharedSettingStorage().GetServerSettings().MagHubConfigUrl);
            Assert.Empty(changes);

            string url = "https://hub.example/config?mode=sentinel&target=127.0.0.2&target=127.0.0.3";
            // The first valid call produces changes[0]; the second replaces the stored URL, and
            // its event, changes[1], reports SentinelEnabled true and MagnetoEnabled false.
            this.service.UseMagHubConfigUrl("https://hub.example/config?mode=sentinel&target=127.0.0.1", true);
            this.service.UseMagHubConfigUrl(url, true);

            Assert.Equal(url, CollectorHubService.GetSharedSettingStorage().GetServerSettings().MagHubConfigUrl);
            Assert.True(changes[1].SentinelEnabled);
            Assert.False(changes[1].MagnetoEnabled);
            // Each target parameter becomes one listed collector named by the URL's host and the
            // target address, and the earlier single target is no longer listed.
            Assert.Equal(new[] { "hub.example/127.0.0.2", "hub.example/127.0.0.3" }, this.service.GetCollectors().Select(x => x.C()).OrderBy(x => x));

            // After unsubscribing, a repeated call adds no event.
            this.service.UnsubscribeCloudConnectConfigChanged(handler);
            this.service.UseMagHubConfigUrl(url, true);
            Assert.Equal(2, changes.Count);
        }

        [Fact]
        public void ASupportBundleCarriesAThrownExceptionAndGoesToTheServiceOptions()
        {
            this.Start(false);
            ExceptionBundle seen = null;
            // The callback records the bundle the service passes to its service options.
            this.service.SetServiceOptions(b => seen = b);

            // With no exception given, the bundle holds an EmptySupportException that still has a
            // stack trace, which in .NET means it was thrown and not only constructed.
            ExceptionBundle bundle = this.service.CreateSupportTicketExceptionBundle(null);

            Assert.IsType<EmptySupportException>(bundle.Exception);
            Assert.NotNull(bundle.Exception.StackTrace);
            Assert.Same(bundle, seen);
            // An exception thrown elsewhere keeps the stack trace of where it was thrown.
            Exception thrown = Assert.ThrowsAny<Exception>(Thrower);
            Assert.Contains(nameof(Thrower), this.service.CreateSupportTicketExceptionBundle(thrown).Exception.StackTrace);
        }

        /// <summary>
        /// A separate method, so that its name appears in the stack trace the bundle must keep.
        /// </summary>
        private static void Thrower()
        {
            throw new InvalidOperationException();
        }

        [Fact]
        public void TheDefaultConfigurationComesFromTheSettings()
        {
            // The settings name "b" as the default, so its three-second interval is used instead
            // of "a"'s and an empty id resolves to "b".
            this.WriteFile("settings.json", "{\"DefaultConfigID\":\"b\"}");
            this.WriteFile("configurations.json", "[{\"ID\":\"a\",\"Engine\":{\"TraceInterval\":\"00:00:02\"}},{\"ID\":\"b\",\"Engine\":{\"TraceInterval\":\"00:00:03\"}}]");
            this.Start(false);

            Assert.Equal("b", ((ServerConfiguration)this.service.GetConfiguration("")).ID);
            Assert.Equal("b", this.service.GetDefaultConfigID());
            Assert.Equal(TimeSpan.FromSeconds(3), this.service.GetDefaultTraceInterval());
        }
    }
}
