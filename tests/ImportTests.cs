/*
 * Builds binary trace files in memory and imports them into a measurement store and into a
 * collector, then checks timestamps, routes, latencies, hosts, comments and progress. A single
 * writer produces the layout, with switches for version, compression, a stored checksum, the
 * series count and one group member, so each refusal test can bend one field. Latencies and their
 * fractional parts are computed from hop and sample numbers. That lets AssertTraces recompute
 * every expected value, including one lost sample.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using CollectorHub;
using PingHistory;
using Seldevel.Controller;
using Seldevel.ImportExport;
using Seldevel.Model;
using Seldevel.Settings;
using Xunit;

namespace Tests
{
    public class ImportTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Written into the file; LocalTime shifts each UTC time by its negation, 120 minutes
        /// forward, and the importer must undo that shift for slot starts to equal T0 plus the
        /// sample number.
        /// </summary>
        private const int TimeOffset = -120;
        /// <summary>
        /// Hop addresses in file order; the last one matches the target in the header and is
        /// expected to get host ID 1, while the other two get IDs 2 and 3.
        /// </summary>
        private static readonly string[] Addresses = { "127.0.0.2", "127.0.0.3", "127.0.0.1" };
        private static readonly string[] Names = { "hop-a", "hop-b", "loopback" };

        /// <summary>
        /// Hop 2 at sample 7 is written as -1 with fraction 0 and must read back as a loss; every
        /// other value is the hop number times 10 plus the sample, so hop 1 at sample 3 gives 13.
        /// </summary>
        private static short Latency(int hop, int sample) => (hop == 2 && sample == 7) ? (short)-1 : (short)(hop * 10 + sample);

        /// <summary>
        /// The fraction is in ten-thousandths and is added to the latency, so hop 1 at sample 3
        /// gives 301, which reads back as 13.0301.
        /// </summary>
        private static short Fraction(int hop, int sample) => (hop == 2 && sample == 7) ? (short)0 : (short)(sample * 100 + hop);

        /// <summary>
        /// T0 at 12:00 UTC is stored as the OLE Automation date for 14:00.
        /// </summary>
        private static double LocalTime(DateTime utc) => utc.AddMinutes(-TimeOffset).ToOADate();

        // The layout that TraceImporter reads: header, then metadata, CRC, groups, times, hops, comments
        // and latency fractions, zlib-compressed when the header says so.
        private static MemoryStream TraceFile(decimal version = 4.10m, bool compressed = false, uint crc = 0, int seriesCount = 3, int member = 2)
        {
            MemoryStream stream = new MemoryStream();
            // The header writer leaves the stream open and is flushed before the body starts,
            // because the body may be written through a compressing wrapper over the same stream.
            BinaryWriter header = new BinaryWriter(stream, Encoding.UTF8, true);
            header.Write(version);
            header.Write(compressed);
            header.Write("127.0.0.1");
            header.Write("loopback");
            header.Flush();
            // ZLibStream also leaves the underlying stream open, and only what follows the header
            // is compressed.
            Stream body = compressed ? new ZLibStream(stream, CompressionLevel.Optimal, true) : stream;
            using (BinaryWriter w = new BinaryWriter(body, Encoding.UTF8, true))
            {
                // Metadata fields appear only from version 4.10 and the CRC only from 4.01, so
                // version 4.00 yields a file without a CRC.
                if (version >= 4.10m)
                {
                    w.Write("127.0.0.1");
                    w.Write("loopback");
                    w.Write(TimeOffset);
                    w.Write(true);
                    w.Write(3);
                    for (int i = 0; i < 3; i++)
                    {
                        w.Write("");
                    }
                }
                if (version >= 4.01m)
                {
                    w.Write(crc);
                }
                // A seriesCount of -1 here makes the import throw TraceImportException.
                w.Write(seriesCount);
                w.Write(2);
                // Two route groups; AssertTraces expects samples 0 to 9 to use all three hops and
                // samples 10 to 19 to use only hops 0 and 2. The last number of the first group is
                // the member parameter, and a value of 3 makes the import fail.
                foreach (int[] group in new[] { new[] { 3, 0, 10, 0, 1, member }, new[] { 2, 10, 0, 0, 2 } })
                {
                    foreach (int value in group)
                    {
                        w.Write(value);
                    }
                }
                // Twenty samples: one time a second before T0 is written first, then one time per
                // sample starting from T0.
                w.Write(20);
                w.Write(LocalTime(T0.AddSeconds(-1)));
                for (int s = 0; s < 20; s++)
                {
                    w.Write(LocalTime(T0.AddSeconds(s)));
                }
                for (int hop = 0; hop < 3; hop++)
                {
                    w.Write(Addresses[hop]);
                    w.Write(Names[hop]);
                    w.Write("");
                    // Each hop carries its address, its name, an empty string, then 20 and 0
                    // before its 20 latencies.
                    w.Write(20);
                    w.Write(0);
                    for (int s = 0; s < 20; s++)
                    {
                        w.Write(Latency(hop, s));
                    }
                }
                // One comment, "note", which is expected back at T0 plus five seconds.
                w.Write(1);
                w.Write("note");
                w.Write(5);
                w.Write(1);
                // Fractions are written after the comments and only for version 4.10 and later.
                for (int hop = 0; hop < 3 && version >= 4.10m; hop++)
                {
                    for (int s = 0; s < 20; s++)
                    {
                        w.Write(Fraction(hop, s));
                    }
                }
            }
            // Disposing the ZLibStream writes the end of the compressed data; the memory stream
            // stays open and is rewound for reading.
            if (compressed)
            {
                body.Dispose();
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Route host IDs follow the hop order 2, 3, 1 while all three hops are present and become
        /// 2, 1 once hop 1 drops out; value positions within each slot start at 1.
        /// </summary>
        private static void AssertTraces(IList<c.TimeSlot> traces)
        {
            Assert.Equal(20, traces.Count);
            for (int s = 0; s < 20; s++)
            {
                c.TimeSlot slot = traces[s];
                int[] hops = s < 10 ? new[] { 0, 1, 2 } : new[] { 0, 2 };
                Assert.Equal(T0.AddSeconds(s), slot.Start);
                Assert.Equal(s < 10 ? new[] { 2, 3, 1 } : new[] { 2, 1 }, slot.Route.C().GetHostIDs());
                for (int p = 0; p < hops.Length; p++)
                {
                    // Dividing in decimal keeps the fraction exact before the conversion to float,
                    // so 301 becomes 0.0301.
                    float expected = Latency(hops[p], s) + (float)((decimal)Fraction(hops[p], s) / 10000m);
                    Assert.Equal(expected, slot.e()[(ushort)(p + 1)]);
                }
            }
            Assert.True(c.LatencySentinels.IsLoss(traces[7].e()[3]));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ImportIntoReadsTheFileIntoAStore(bool compressed)
        {
            MeasurementStore store = new MeasurementStore();
            Hosts hosts = new Hosts();
            ProgressInfo progress = new ProgressInfo();
            // Records the last reported percentage, which must end at 100.
            float percent = 0f;
            progress.ProgressChanged += (p, text) => percent = p;

            // The theory runs once with a plain body and once with a zlib-compressed one, and both
            // must read back identically.
            TraceImporter.ImportInto(store, hosts, TraceFile(compressed: compressed), progress, null);

            AssertTraces(store.C().c());
            Assert.Equal(1, hosts.TargetHost.HostID);
            Assert.Equal(IPAddress.Loopback, hosts.TargetHost.IPAddress);
            Assert.Equal(IPAddress.Parse("127.0.0.2"), hosts.GetHostByHostID(2).IPAddress);
            Assert.Equal(IPAddress.Parse("127.0.0.3"), hosts.GetHostByHostID(3).IPAddress);
            Assert.Equal(100f, percent);
            // The single comment keeps its text and is placed at the time of sample 5.
            Assert.Equal(new KeyValuePair<DateTime, string>(T0.AddSeconds(5), "note"), Assert.Single(store.c()));
        }

        /// <summary>
        /// Makes a collector whose configuration id is its own id and whose target host is the
        /// given address.
        /// </summary>
        private static HardCollector NewCollector(CollectorHubService service, string id, string target)
        {
            HardCollector collector = new HardCollector(service, new b.HostStatusTracker(null, null), null, CollectorMode.Standard, id, 0);
            collector.A(TimeSpan.FromSeconds(1));
            collector.SetConfiguration(id);
            collector.M().SetTargetHost(collector.M().GetOrAddHost(collector.J(), target, IPAddress.Parse(target), "", null));
            collector.Q();
            return collector;
        }

        [Fact]
        public void ImportReadsTheFileIntoACollector()
        {
            // A fresh folder for each run is made the data root before the service is created.
            string folder = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            c.AppDataPaths.A().SetRoot(folder);
            using (CollectorHubService service = new CollectorHubService(new c.ServerEnvironment(), null, new SettingStorage(folder, null), new B.MasterDataStore(folder), null, null, autoStart: false))
            {
                HardCollector collector = NewCollector(service, "c1", "127.0.0.1");
                TraceImporter.Import(collector, TraceFile(), new ProgressInfo(), null);
                AssertTraces(collector.TraceDictionary.c());
                Assert.Equal(IPAddress.Loopback, collector.m().IPAddress);

                HardCollector other = NewCollector(service, "c2", "127.0.0.2");
                Exception refused = Assert.Throws<Exception>(() => TraceImporter.Import(other, TraceFile(), new ProgressInfo(), null));
                Assert.Equal(Localization.AlertText.EC(), refused.Message);
                Assert.Equal(0, other.TraceDictionary.Count);
            }
        }

        [Fact]
        public void ImportRefusesBadFiles()
        {
            // The file carries the checksum of "right" while the import is given "wrong", so it
            // fails with HasCrc true.
            uint crc = Crc32.a(Encoding.UTF8.GetBytes("right"));
            CrcValidationFailedException wrongCrc = Assert.Throws<CrcValidationFailedException>(() => TraceImporter.ImportInto(new MeasurementStore(), new Hosts(), TraceFile(crc: crc), null, "wrong"));
            Assert.True(wrongCrc.HasCrc);
            // A 4.00 file has no CRC field, so the supplied value cannot be checked and the
            // failure reports HasCrc false.
            CrcValidationFailedException noCrc = Assert.Throws<CrcValidationFailedException>(() => TraceImporter.ImportInto(new MeasurementStore(), new Hosts(), TraceFile(version: 4.00m), null, "right"));
            Assert.False(noCrc.HasCrc);
            // A negative series count and an unexpected group member both raise
            // TraceImportException, with no checksum value supplied.
            Assert.Throws<TraceImportException>(() => TraceImporter.ImportInto(new MeasurementStore(), new Hosts(), TraceFile(seriesCount: -1), null, null));
            Assert.Throws<TraceImportException>(() => TraceImporter.ImportInto(new MeasurementStore(), new Hosts(), TraceFile(member: 3), null, null));
        }
    }
}
