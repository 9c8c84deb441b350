/*
 * Appends templated text lines to a templated file path for each alert trigger. PerformStart
 * subscribes to the collector's trace-complete event, and PerformStop removes that subscription.
 * If the triggering trace is already complete, PerformAction writes the entry at once. Otherwise
 * it queues the trace date in _triggeredSampleSets, and the event handler writes the entry later,
 * only for a queued date. WriteLogEntry finds the matching sample set, builds a data source with
 * hops and latencies, and flags RouteChanged by comparing route identity with lastRouteID. It then
 * appends the rendered lines, trying up to three times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using Seldevel.Model;
using Seldevel.Settings;
using System.Text;
using Utils;
using Seldevel.Common;
using A;
using c;
using CollectorHub;
using App.Alerts;

namespace Seldevel.Alerts.Actions
{
    [Obfuscation(ApplyToMembers = true)]
    public class LogToFile : AlertAction
    {
        public override string TypeID => "LogToFile";

        public override string TypeName => "Log To File";

        [Setting]
        public string LogFile { get; set; }

        /// <summary>
        /// With the default template, the hop table appears only when RouteChanged is true. It
        /// gives one tab-separated line per hop: number, IP and hostname. Every entry then ends
        /// with a line holding the current time and each hop latency.
        /// </summary>
        [Setting(@"{{#if RouteChanged}}
	{{#each Route}}
	{{Hop}}	{{IPAddress}}	{{Hostname}}{{/each}}

{{/if}}{{Now}},	{{#each HopLatencies}}{{this}},	{{/each}}", ProductOS.NotSpecified, true)]
        public string EntryTemplate { get; set; }

        /// <summary>
        /// The default renders to the host's preferred name.
        /// </summary>
        [Setting("{{Host.PreferredName}}", ProductOS.NotSpecified, true)]
        public string DefaultLogFileName { get; set; }

        [Obfuscation(ApplyToMembers = true)]
        private class RouteHost
        {
            public int Hop { get; set; }
            public string IPAddress { get; set; }
            public string Hostname { get; set; }
        }

        [Obfuscation(ApplyToMembers = true)]
        private class LogTemplateDataSource : AlertTemplateDataSource
        {
            /// <summary>
            /// These lists start empty and are filled only by AddTraceDataToTemplateSource. A data
            /// source built without a sample set renders no hops and no latencies.
            /// </summary>
            private readonly List<RouteHost> route = new List<RouteHost>();
            private readonly List<string> hopLatencies = new List<string>();

            public List<RouteHost> Route => route;
            public bool RouteChanged { get; set; }
            public DateTime TraceStarted { get; set; }
            public List<string> HopLatencies => hopLatencies;
        }

        /// <summary>
        /// The handler added here must be removed in PerformStop. Otherwise it would keep writing
        /// entries after the action stops.
        /// </summary>
        protected override void PerformStart()
        {
            (Collector as HardCollector).TraceCompleteEvent += HardCollector_TraceCompleteEvent;
        }

        protected override void PerformStop()
        {
            (Collector as HardCollector).TraceCompleteEvent -= HardCollector_TraceCompleteEvent;
        }

        /// <summary>
        /// The parent directory is created before the path is returned, so a later append does not
        /// fail on a missing folder.
        /// </summary>
        private string GetTemplatedFilePath(AlertTemplateDataSource dataSource)
        {
            string path = RenderTemplateFilePath(LogFile, dataSource);
            string expandPath = PathTemplate.ExpandPath(path, null, true);
            Directory.CreateDirectory(Path.GetDirectoryName(expandPath));

            return expandPath;
        }

        private IEnumerable<string> GetTemplatedEntryLines(LogTemplateDataSource dataSource)
        {
            string lines = RenderTemplate(EntryTemplate, dataSource);

            // A CRLF is one line break, like a lone LF or CR.
            return lines.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Hops keep their hop number. An address equal to IPAddress.None is shown as "*".
        /// </summary>
        private void AddTraceDataToTemplateSource(LogTemplateDataSource dataSource, TimeSlot sampleSet)
        {
            dataSource.TraceStarted = sampleSet.Start;
            foreach (var hop in sampleSet.Route.HopList)
            {
                dataSource.Route.Add(new RouteHost()
                {
                    Hop = hop.Key,
                    Hostname = hop.Value.PreferredName,
                    IPAddress = hop.Value.IPAddress.Equals(IPAddress.None) ? "*" : hop.Value.IPAddress.ToString()
                });
            }
            foreach (var hop in sampleSet.ScoreHopList())
            {
                // Non-negative latencies are rounded to two places, so 12.3456 becomes "12.35".
                // Negative values are sentinels, written as "LOSS" when LatencySentinels.IsLoss
                // matches and "NO LOSS" otherwise.
                if (hop.Value >= 0)
                {
                    dataSource.HopLatencies.Add(Math.Round(hop.Value, 2).ToString());
                }
                else if (LatencySentinels.IsLoss(hop.Value))
                {
                    dataSource.HopLatencies.Add("LOSS");
                }
                else
                {
                    dataSource.HopLatencies.Add("NO LOSS");
                }
            }
        }

        private LogTemplateDataSource CreateLogTemplateDataSource(TimeSlot sampleSet)
        {
            // Only AlertAction, Collector, Host and AlertName are copied from the default data
            // source. Other default values are not carried over.
            var defaultDataSource = CreateDefaultTemplateDataSource();

            var dataSource = new LogTemplateDataSource
            {
                AlertAction = defaultDataSource.AlertAction,
                Collector = defaultDataSource.Collector,
                Host = defaultDataSource.Host,
                AlertName = defaultDataSource.AlertName
            };

            if (sampleSet != null)
            {
                AddTraceDataToTemplateSource(dataSource, sampleSet);
            }
            return dataSource;
        }

        public override string PerformTestAlert()
        {
            JObject jsonObject = new JObject();

            var hardCollector = Collector as HardCollector;

            if(hardCollector == null)
            {
                throw new Exception("LogToFile failed while performing test alert because collector isn't Hard");
            }

            // Reverse() walks the dictionary from the end, so this takes the last complete trace
            // in enumeration order. It is null if none are complete.
            var sampleSet = hardCollector.TraceDictionary.Reverse().Select(t => t.Value).FirstOrDefault(t => t.Complete);
            var dataSource = CreateLogTemplateDataSource(sampleSet);
            // RouteChanged is forced to true so the test entry always includes the route block of
            // the template.
            dataSource.RouteChanged = true;

            var fullPath = GetTemplatedFilePath(dataSource);

            var templatedEntryLines = GetTemplatedEntryLines(dataSource);

            jsonObject["fullPath"] = fullPath;
            jsonObject["traceLinesAdded"] = string.Join(Environment.NewLine, templatedEntryLines);

            var newTraceLines = new List<string>(templatedEntryLines);
            // The file gets a "---" separator line before the test entry. The JSON
            // "traceLinesAdded" field shows the lines without it.
            newTraceLines.Insert(0, "---");
            File.AppendAllLines(fullPath, newTraceLines, Encoding.UTF8);

            return jsonObject.ToString();
        }

        public override void PerformAction(AlertLevel state, bool didChange, ITraceEventArgs traceEventArgs)
        {
            if (traceEventArgs.TraceComplete)
            {
                WriteLogEntry(traceEventArgs);
            }
            else
            {
                // Removing the date before adding it keeps at most one queued copy of each trace
                // date.
                lock (_triggeredSampleSets)
                {
                    _triggeredSampleSets.Remove(traceEventArgs.TraceDate);
                    _triggeredSampleSets.Add(traceEventArgs.TraceDate);
                }
            }

            // This path is rendered from the default data source, without trace fields. If LogFile
            // uses trace values, it can differ from the path that was actually written.
            LastPerformResultDescription = "Logged to file: " + GetTemplatedFilePath(CreateDefaultTemplateDataSource());
        }

        /// <summary>
        /// Nothing here ever sets this event, so WaitOne(15) acts as a 15 ms pause between write
        /// attempts.
        /// </summary>
        ManualResetEvent waitEvent = new ManualResetEvent(false);

        /// <summary>
        /// Trace dates waiting for their trace to complete. Both PerformAction and the event
        /// handler read and change this list, always under a lock on the list.
        /// </summary>
        private List<DateTime> _triggeredSampleSets = new List<DateTime>();

        private void HardCollector_TraceCompleteEvent(ITraceEventArgs traceEventArgs)
        {
            lock (_triggeredSampleSets)
            {
                // Only dates queued by PerformAction are written, and each at most once, because
                // Remove takes the date out of the queue.
                if (!_triggeredSampleSets.Remove(traceEventArgs.TraceDate))
                {
                    return;
                }
            }

            WriteLogEntry(traceEventArgs);
        }

        private void WriteLogEntry(ITraceEventArgs traceEventArgs)
        {
            var hardCollector = Collector as HardCollector;

            // The sample set must start exactly at the event's trace date. If none matches, the
            // entry is rendered without trace data and RouteChanged stays false.
            var sampleSet = hardCollector.TraceDictionary.Reverse().Select(t => t.Value)
                .FirstOrDefault(t => t.Start == traceEventArgs.TraceDate);

            var dataSource = CreateLogTemplateDataSource(sampleSet);

            if (sampleSet != null)
            {
                // lastRouteID starts at -1, so the first logged trace normally counts as a route
                // change. Later entries print the route block only when the route identity differs
                // from the previous entry's.
                dataSource.RouteChanged = sampleSet.Route.Identity !=
                                          lastRouteID;
                lastRouteID = sampleSet.Route.Identity;
            }

            var fullPath = GetTemplatedFilePath(dataSource);

            var templatedEntryLines = GetTemplatedEntryLines(dataSource);

            Exception saveException = null;
            var success = false;
            // A failure pauses 15 ms and retries, up to three attempts. If all three fail, the
            // last exception goes to TriggerContextException and nothing is thrown to the caller.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    File.AppendAllLines(fullPath, templatedEntryLines, Encoding.UTF8);
                    success = true;
                    break;
                }
                catch (Exception e)
                {
                    saveException = e;
                    waitEvent.WaitOne(15);
                }
            }

            if (!success && saveException != null)
            {
                TriggerContextException(saveException);
            }
        }

        long lastRouteID = -1;
    }
}
