/*
 * Reads a binary trace file into hops, hop groups, a sample timeline and text entries, then loads
 * them into a measurement store and a host list. Read consumes the stream strictly in file order,
 * and several fields exist only above thresholds taken from Header.B(). Populate registers one
 * host per hop, builds a route snapshot and one time slot per sample for each group, and writes
 * the slots and text entries to the store. The public entry points each create a fresh instance,
 * run Read and then reach Populate, directly or through ImportIntoCollector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Seldevel.Utils;

namespace PingHistory
{
    public class TraceImporter
    {
        private FileHeader m_Header;
        private Seldevel.ImportExport.PPMetadata m_Metadata;
        private uint m_Crc;
        private int m_SeriesCount;
        private int m_GroupCount;
        private List<HopGroup> m_Groups;
        private int m_SampleCount;
        private List<DateTime> m_Times;
        private List<TraceHop> m_Hops;
        private int m_HostEntryCount;
        private List<HostEntry> m_HostEntries;
        /// <summary>
        /// Replaced by a decompressing reader when Header.b() is true; every read helper uses
        /// whichever reader is current.
        /// </summary>
        private BinaryReader _binaryReader;
        public FileHeader Header
        {
            get { return m_Header; }
            private set { m_Header = value; }
        }
        public Seldevel.ImportExport.PPMetadata Metadata
        {
            get { return m_Metadata; }
            set { m_Metadata = value; }
        }
        public uint Crc
        {
            get { return m_Crc; }
            set { m_Crc = value; }
        }
        public int SeriesCount
        {
            get { return m_SeriesCount; }
            set { m_SeriesCount = value; }
        }
        public int GroupCount
        {
            get { return m_GroupCount; }
            set { m_GroupCount = value; }
        }
        public List<HopGroup> Groups
        {
            get { return m_Groups; }
            set { m_Groups = value; }
        }
        public int SampleCount
        {
            get { return m_SampleCount; }
            set { m_SampleCount = value; }
        }
        public List<DateTime> Times
        {
            get { return m_Times; }
            set { m_Times = value; }
        }
        public List<TraceHop> Hops
        {
            get { return m_Hops; }
            set { m_Hops = value; }
        }
        public int HostEntryCount
        {
            get { return m_HostEntryCount; }
            set { m_HostEntryCount = value; }
        }
        public List<HostEntry> HostEntries
        {
            get { return m_HostEntries; }
            set { m_HostEntries = value; }
        }

        /// <summary>
        /// Rejects a negative Int32 count with TraceImportException, so the loops and list sizes
        /// built from it never see a value below zero.
        /// </summary>
        private int ReadCount()
        {
            int count = this._binaryReader.ReadInt32();
            if (count < 0)
            {
                throw new TraceImportException("The file contains an invalid count.");
            }
            return count;
        }

        /// <summary>
        /// Reads count 16-bit samples in chunks of at most 65536 (131072 bytes) and throws
        /// EndOfStreamException if the stream ends early; 100000 samples arrive as 65536 plus
        /// 34464. The starting capacity is capped at one chunk, so a large count only grows the
        /// list as data arrives.
        /// </summary>
        private List<short> ReadSamples(int count)
        {
            const int chunkSize = 65536;
            List<short> samples = new List<short>(Math.Min(count, chunkSize));
            int remaining = count;
            while (remaining > 0)
            {
                int chunk = Math.Min(remaining, chunkSize);
                int byteCount = chunk * 2;
                byte[] bytes = this._binaryReader.ReadBytes(byteCount);
                if (bytes.Length != byteCount)
                {
                    throw new EndOfStreamException();
                }
                short[] part = new short[chunk];
                Buffer.BlockCopy(bytes, 0, part, 0, byteCount);
                samples.AddRange(part);
                remaining -= chunk;
            }
            return samples;
        }

        /// <summary>
        /// The member count is one byte when Header.B() is below 2.32, and a checked Int32
        /// otherwise.
        /// </summary>
        private int ReadMemberCount()
        {
            int count = 0;
            if (this.Header.B() < new decimal(232, 0, 0, false, 2))
            {
                count = Convert.ToInt32(this._binaryReader.ReadByte());
            }
            else
            {
                count = this.ReadCount();
            }
            return count;
        }

        /// <summary>
        /// Each hop index must lie in 0 to SeriesCount - 1, so SeriesCount has to be read before
        /// the groups, as Read does.
        /// </summary>
        private void ReadMembers(HopGroup group)
        {
            List<int> members = new List<int>();
            for (int i = 0; i < group.Count; i++)
            {
                int member = this._binaryReader.ReadInt32();
                if (member < 0 || member >= this.SeriesCount)
                {
                    throw new TraceImportException("The file contains an invalid hop index.");
                }
                members.Add(member);
            }
            group.Members = members.ToArray();
        }

        /// <summary>
        /// Each group record holds the member count, FirstIndex, EndIndex and then the member
        /// indices, in that order.
        /// </summary>
        private void ReadGroups()
        {
            this.Groups = new List<HopGroup>();
            for (int i = 0; i < this.GroupCount; i++)
            {
                HopGroup group = new HopGroup();
                group.Count = this.ReadMemberCount();
                group.FirstIndex = this._binaryReader.ReadInt32();
                group.EndIndex = this._binaryReader.ReadInt32();
                this.ReadMembers(group);
                this.Groups.Add(group);
            }
        }

        /// <summary>
        /// Index is set to the loop position; Populate depends on this when it assigns host IDs as
        /// Index + 2 and later looks hosts up by list index + 2.
        /// </summary>
        private void ReadHops()
        {
            this.Hops = new List<TraceHop>();
            for (int i = 0; i < this.SeriesCount; i++)
            {
                TraceHop hop = new TraceHop();
                hop.Index = i;
                hop.Address = ValueDecoder.A(this._binaryReader);
                hop.HostName = ValueDecoder.A(this._binaryReader);
                // The display name string is present only when Header.B() is at least 4.00;
                // otherwise DisplayName stays null.
                if (this.Header.B() >= new decimal(400, 0, 0, false, 2))
                {
                    hop.DisplayName = ValueDecoder.A(this._binaryReader);
                }
                hop.SampleCount = this.ReadCount();
                hop.Offset = this._binaryReader.ReadInt32();
                hop.Latencies = this.ReadSamples(hop.SampleCount);
                this.Hops.Add(hop);
            }
        }

        private void ReadHostEntries()
        {
            this.HostEntryCount = this.ReadCount();
            this.HostEntries = new List<HostEntry>();
            for (int i = 0; i < this.HostEntryCount; i++)
            {
                HostEntry entry = new HostEntry();
                entry.Text = ValueDecoder.A(this._binaryReader);
                entry.Index = this._binaryReader.ReadInt32();
                entry.Span = this._binaryReader.ReadInt32();
                this.HostEntries.Add(entry);
            }
        }

        /// <summary>
        /// Reads one block per hop, in hop order, each as long as that hop's SampleCount, so
        /// position k pairs with Latencies[k].
        /// </summary>
        private void ReadLatencyFractions()
        {
            foreach (TraceHop hop in this.Hops)
            {
                hop.LatencyFractions = this.ReadSamples(hop.SampleCount);
            }
        }

        /// <summary>
        /// Every step consumes a fixed part of the stream, so a step that reads the wrong amount
        /// shifts every later field; the call order must match the file layout exactly.
        /// </summary>
        private void Read(Stream stream, string key)
        {
            this._binaryReader = new BinaryReader(stream, Encoding.UTF8);
            string targetIp;
            string targetName;
            // FileHeader.A also yields the target address and name, which fill Metadata when
            // Header.B() is below 4.10.
            this.Header = FileHeader.A(this._binaryReader, out targetIp, out targetName);
            if (this.Header.b())
            {
                // When Header.b() is true, two bytes are consumed from the raw stream before the
                // DeflateStream wraps it, so decompression starts after them.
                this._binaryReader.ReadBytes(2);
            }
            if (this.Header.b())
            {
                this._binaryReader = new BinaryReader(new DeflateStream(this._binaryReader.BaseStream, CompressionMode.Decompress), Encoding.UTF8);
            }
            if (this.Header.B() >= new decimal(410, 0, 0, false, 2))
            {
                this.Metadata = Seldevel.ImportExport.PPMetadata.ReadMetaData(this._binaryReader);
            }
            else
            {
                this.Metadata = new Seldevel.ImportExport.PPMetadata();
                this.Metadata.TargetIP = targetIp;
                this.Metadata.TargetName = targetName;
            }
            // When Header.B() is from 4.01 up to below 4.10, TimeOffset is an Int16 in the stream.
            // Below 4.01 it is the negated local base UTC offset in minutes, for example -120 at
            // UTC+2. From 4.10 on, it stays as ReadMetaData left it.
            if (this.Header.B() >= new decimal(401, 0, 0, false, 2))
            {
                if (this.Header.B() < new decimal(410, 0, 0, false, 2))
                {
                    this.Metadata.TimeOffset = this._binaryReader.ReadInt16();
                }
            }
            else if (this.Header.B() < new decimal(401, 0, 0, false, 2))
            {
                this.Metadata.TimeOffset = (int)Math.Round(TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes * -1.0);
            }
            // hasCrc is used twice: for the key check here and for the timeline adjustment after
            // the hops.
            bool hasCrc = false;
            if (this.Header.B() >= new decimal(401, 0, 0, false, 2))
            {
                this.Crc = this._binaryReader.ReadUInt32();
                hasCrc = true;
            }
            // Without a key, nothing is checked. A file with no stored value fails with HasCrc
            // false. A stored nonzero value that differs from Crc32.a over the key's UTF-8 bytes
            // fails with HasCrc true. A stored 0 is accepted.
            bool hasKey = !string.IsNullOrEmpty(key);
            if (hasKey)
            {
                uint keyCrc = Crc32.a(Encoding.UTF8.GetBytes(key));
                if (!hasCrc || (this.Crc != 0U && keyCrc != this.Crc))
                {
                    throw new Seldevel.ImportExport.CrcValidationFailedException(hasCrc);
                }
            }
            this.SeriesCount = this.ReadCount();
            this.GroupCount = this.ReadCount();
            this.ReadGroups();
            this.SampleCount = this.ReadCount();
            // A last group whose EndIndex is 0 is extended to SampleCount; for example, FirstIndex
            // 40 with SampleCount 100 covers samples 40 to 99.
            if (this.GroupCount > 0 && this.Groups[this.GroupCount - 1].EndIndex == 0)
            {
                this.Groups[this.GroupCount - 1].EndIndex = this.SampleCount;
            }
            // Times gets one leading entry before the per-sample times, so sample i's time is
            // Times[i + 1] and Times.Count becomes SampleCount + 1.
            this.Times = new List<DateTime>();
            if (this.Header.B() >= new decimal(231, 0, 0, false, 2))
            {
                // From 2.31 on the leading time is stored, with 0.0 read as DateTime.MinValue;
                // below that, MinValue is used directly.
                double firstTime = this._binaryReader.ReadDouble();
                this.Times.Add((firstTime == 0.0) ? DateTime.MinValue : ValueDecoder.A(firstTime, this.Metadata.TimeOffset));
            }
            else
            {
                this.Times.Add(DateTime.MinValue);
            }
            for (int i = 0; i < this.SampleCount; i++)
            {
                this.Times.Add(ValueDecoder.A(this._binaryReader.ReadDouble(), this.Metadata.TimeOffset));
            }
            this.ReadHops();
            this.ReadHostEntries();
            if (this.Metadata.LatencyFractions)
            {
                this.ReadLatencyFractions();
            }
            // With a check value present, the furthest hop end (SampleCount + Offset) is compared
            // with Times.Count; for example, with 100 times, a hop with Offset 10 and 90 samples
            // ends at 100, so MinValue is prepended, giving 101.
            if (hasCrc)
            {
                int lastSample = this.Hops.Max(hop => hop.SampleCount + hop.Offset);
                if (lastSample == this.Times.Count)
                {
                    this.Times.Insert(0, DateTime.MinValue);
                }
            }
            // A MinValue leading time is filled by stepping the first interval backwards: Times[1]
            // at 10:00:05 and Times[2] at 10:00:07 give 10:00:03. With two or fewer times, the
            // placeholder stays.
            if (this.Times[0] == DateTime.MinValue && this.Times.Count > 2)
            {
                this.Times[0] = this.Times[1] - (this.Times[2] - this.Times[1]);
            }
            // Disposing the reader also disposes the stream beneath it, directly or through the
            // DeflateStream, so the caller's stream is closed once Read completes.
            this._binaryReader.Dispose();
        }

        /// <summary>
        /// Null and two localized marker texts map to IPAddress.None; other text goes to
        /// IPAddress.Parse, which throws FormatException if the text is not an address.
        /// </summary>
        private IPAddress ParseAddress(string address)
        {
            if (address == null || address == Localization.AlertText.Bh() || address == Localization.AlertText.F())
            {
                return IPAddress.None;
            }
            return IPAddress.Parse(address);
        }

        /// <summary>
        /// Returns Times[index + 1] and sets interval to its gap from Times[index], capped at 60
        /// seconds; 10:00:00 then 10:00:02 give 10:00:02 with a 2 second interval. Past the end,
        /// interval is 1 second and times count on from the last: with 3 times, index 2 gives last
        /// plus 1 second and index 3 gives last plus 2 seconds.
        /// </summary>
        private DateTime GetSampleTime(int index, out TimeSpan interval)
        {
            DateTime result;
            if (index + 1 < this.Times.Count)
            {
                result = this.Times[index + 1];
                interval = result - this.Times[index];
                interval = ((interval > TimeSpan.FromSeconds(60.0)) ? TimeSpan.FromSeconds(60.0) : interval);
            }
            else
            {
                interval = TimeSpan.FromSeconds(1.0);
                result = this.Times.Last().AddSeconds(interval.TotalSeconds * (index + 1 - this.Times.Count + 1));
            }
            return result;
        }

        /// <summary>
        /// Runs Import on the thread pool; exceptions, including cancellation from the progress
        /// token, surface through the returned task.
        /// </summary>
        public static Task StartImportAsync(CollectorHub.HardCollector target, Stream stream, Seldevel.Model.ProgressInfo progress, string key, int maxCount = -1)
        {
            return Task.Run(delegate()
            {
                TraceImporter.Import(target, stream, progress, key, maxCount);
            });
        }

        public static void Import(CollectorHub.HardCollector target, Stream stream, Seldevel.Model.ProgressInfo progress, string key, int maxCount = -1)
        {
            TraceImporter reader = new TraceImporter();
            reader.Read(stream, key);
            reader.ImportIntoCollector(target, progress, key, maxCount);
        }

        /// <summary>
        /// Passes no host cache and no target host, so Populate always gets or adds the target host
        /// from the metadata name and address.
        /// </summary>
        public static void ImportInto(MeasurementStore store, Seldevel.Model.Hosts hosts, Stream stream, Seldevel.Model.ProgressInfo progress, string key, int maxCount = -1)
        {
            TraceImporter importer = new TraceImporter();
            importer.Read(stream, key);
            importer.Populate(store, hosts, null, progress, key, null, maxCount, false);
        }

        private TraceImporter()
        {
        }

        /// <summary>
        /// Registers one host per hop, totals the work for progress, then builds each group's route
        /// snapshot and time slots and writes them to store; text entries are added last. It throws
        /// if Metadata.TargetIP does not parse.
        /// </summary>
        private void Populate(MeasurementStore store, Seldevel.Model.Hosts hosts, c.HostCache hostCache, Seldevel.Model.ProgressInfo progress, string key, CollectorHub.HostInfo targetHost = null, int maxCount = -1, bool hasTarget = false)
        {
            IPAddress targetAddress;
            if (!IPAddress.TryParse(this.Metadata.TargetIP, out targetAddress))
            {
                throw new Exception(Localization.AlertText.EA() + this.Metadata.TargetIP + Localization.AlertText.Ea());
            }
            for (int hopIndex = 0; hopIndex < this.Hops.Count; hopIndex++)
            {
                TraceHop hop = this.Hops[hopIndex];
                if (progress != null)
                {
                    progress.CancelTokenSource.Token.ThrowIfCancellationRequested();
                }
                IPAddress address = this.ParseAddress(hop.Address);
                // Uri.CheckHostName also accepts IPv4 and IPv6 literals, so an address in HostName
                // counts as a name; rejected text, other than the two marker texts, becomes the
                // label, and the parsed address becomes the name.
                bool isHostName = Uri.CheckHostName(hop.HostName) != UriHostNameType.Unknown || hop.HostName == Localization.AlertText.F() || hop.HostName == Localization.AlertText.BH();
                string name = null;
                if (isHostName)
                {
                    name = hop.HostName;
                }
                if (name == null)
                {
                    name = address.ToString();
                }
                string label = isHostName ? null : hop.HostName;
                CollectorHub.HostInfo host = null;
                string customValues = null;
                if (this.Metadata != null && this.Metadata.HostsCustomValues != null)
                {
                    customValues = this.Metadata.HostsCustomValues.ElementAtOrDefault(hopIndex);
                }
                // Hop 0 gets ID 2, hop 1 gets 3, and so on, except a hop for which
                // global::A.AddressMatcher.A returns true against the target address, which gets
                // 1.
                int hostId = hop.Index + 2;
                if (global::A.AddressMatcher.A(address, targetAddress))
                {
                    hostId = 1;
                }
                // Custom values are JSON string pairs matched to hops by list position; if parsing
                // or construction throws, the host is built with the label instead.
                if (!string.IsNullOrEmpty(customValues))
                {
                    try
                    {
                        Dictionary<string, string> values = JsonConvert.DeserializeObject<Dictionary<string, string>>(customValues);
                        host = new CollectorHub.HostInfo(hostId, name, address, values);
                    }
                    catch
                    {
                        host = new CollectorHub.HostInfo(hostId, name, address, label);
                    }
                }
                else
                {
                    host = new CollectorHub.HostInfo(hostId, name, address, label);
                }
                hosts.AddHostWithKnownID(host);
            }
            // The supplied targetHost is used only when targetHost.A returns true for the file's
            // target address; otherwise the target comes from hostCache with the metadata name.
            if (targetHost == null || !targetHost.A(targetAddress))
            {
                hosts.SetTargetHost(hosts.GetOrAddHost(hostCache, this.Metadata.TargetName, targetAddress, string.Empty, null));
            }
            else
            {
                hosts.SetTargetHost(targetHost);
            }
            // total counts every member-sample pair across all groups; for example, 3 members over
            // samples 10 to 19 add 30.
            TimeSpan interval = TimeSpan.Zero;
            float done = 0f;
            float total = 0f;
            float reported = 0f;
            foreach (HopGroup group in this.Groups)
            {
                foreach (int member in group.Members)
                {
                    for (int sample = group.FirstIndex; sample < group.EndIndex; sample++)
                    {
                        total += 1f;
                    }
                }
            }
            // Snapshots built in this import are keyed by hash code, so a route hashing like an
            // earlier one is checked against the store instead of being added outright.
            Dictionary<int, RouteSnapshot> snapshots = new Dictionary<int, RouteSnapshot>();
            for (int groupIndex = 0; groupIndex < this.Groups.Count; groupIndex++)
            {
                HopGroup group = this.Groups[groupIndex];
                // Slots are keyed by sample index and shared by the group's members, so each
                // sample gets one slot holding every member's latency.
                c.SlotTable<int, c.TimeSlot> slots = new c.SlotTable<int, c.TimeSlot>();
                CollectorHub.HostInfo[] route = new CollectorHub.HostInfo[group.Members.Length];
                for (int position = 0; position < group.Members.Length; position++)
                {
                    int hopIndex = group.Members[position];
                    TraceHop hop = this.Hops[hopIndex];
                    IPAddress address = this.ParseAddress(hop.Address);
                    // The lookup follows the ID rule above, but tests plain equality with the
                    // target host's address; a miss throws with the hop's name, address and the
                    // group index.
                    CollectorHub.HostInfo host = address.Equals(hosts.TargetHost.IPAddress) ? hosts.TargetHost : hosts.GetHostByHostID(hopIndex + 2);
                    if (host == null)
                    {
                        throw new Exception(string.Format(Localization.AlertText.EB(), hop.HostName + Localization.AlertText.l() + hop.Address, groupIndex));
                    }
                    route[position] = host;
                }
                RouteSnapshot snapshot = new RouteSnapshot(route);
                for (int position = 0; position < group.Members.Length; position++)
                {
                    int hopIndex = group.Members[position];
                    TraceHop hop = this.Hops[hopIndex];
                    for (int sample = group.FirstIndex; sample < group.EndIndex; sample++)
                    {
                        done += 1f;
                        float fraction = done / total;
                        // Progress is reported, and cancellation checked, only after the fraction
                        // moves more than 1 percent past the last report; with total 1000, the
                        // first report comes at the 11th pair.
                        if (fraction - reported > 0.01f)
                        {
                            reported = fraction;
                            if (progress != null)
                            {
                                progress.UpdateProgress(fraction * 100f, null);
                            }
                            if (progress != null)
                            {
                                progress.CancelTokenSource.Token.ThrowIfCancellationRequested();
                            }
                        }
                        c.TimeSlot slot;
                        // A slot is created when any member first reaches a sample, with its time
                        // and capped interval from GetSampleTime; sample 0 also gets B(true).
                        if (!slots.TryGetValue(sample, out slot))
                        {
                            c.TimeSlot newSlot = new c.TimeSlot(snapshot);
                            newSlot.a(true);
                            slot = newSlot;
                            slot.A(this.GetSampleTime(sample, out interval));
                            slot.A(interval);
                            if (sample == 0)
                            {
                                slot.B(true);
                            }
                            slots.Add(sample, slot);
                        }
                        // Before Offset or past the hop's last sample, the latency stays Km. With
                        // fractions, the stored fraction is divided by 10000 and added, so 2500
                        // adds 0.25.
                        int offset = sample - hop.Offset;
                        float latency = global::c.LatencySentinels.Km;
                        if (offset >= 0 && hop.Latencies.Count > offset)
                        {
                            if (this.Metadata.LatencyFractions)
                            {
                                latency = ValueDecoder.A(hop.Latencies[offset]) + (float)((decimal)hop.LatencyFractions[offset] / 10000m);
                            }
                            else
                            {
                                latency = ValueDecoder.A(hop.Latencies[offset]);
                            }
                        }
                        // A KO latency only sets B(true) and stores nothing; Ko and Kn are stored
                        // as Km. Values are keyed by route position plus 1.
                        if (latency == global::c.LatencySentinels.KO)
                        {
                            slot.B(true);
                        }
                        else
                        {
                            if (latency == global::c.LatencySentinels.Ko || latency == global::c.LatencySentinels.Kn)
                            {
                                latency = global::c.LatencySentinels.Km;
                            }
                            slot.e().A((ushort)(position + 1), latency);
                        }
                    }
                }
                bool known;
                // A hash already seen sends the snapshot to store.b().A, whose result replaces
                // snapshot and reports whether it was known; a new hash is added with store.b().a.
                if (snapshots.ContainsKey(snapshot.GetHashCode()))
                {
                    snapshot = store.b().A(snapshot, out known);
                    if (!known)
                    {
                        snapshots[snapshot.GetHashCode()] = snapshot;
                    }
                }
                else
                {
                    known = false;
                    store.b().a(snapshot);
                    snapshots.Add(snapshot.GetHashCode(), snapshot);
                }
                // For a known snapshot, each slot is pointed at it and written at its d() key; an
                // ArgumentException is rethrown with the slot's local date and time.
                if (known)
                {
                    foreach (c.TimeSlot existing in slots.c())
                    {
                        if (progress != null)
                        {
                            progress.CancelTokenSource.Token.ThrowIfCancellationRequested();
                        }
                        existing.A(snapshot);
                        try
                        {
                            store.C()[existing.d()] = existing;
                        }
                        catch (ArgumentException innerException)
                        {
                            throw new Exception(string.Format(Localization.AlertText.Eb(), existing.d().ToLocalTime().Date, existing.d().ToLocalTime().ToLongTimeStringInvariant()), innerException);
                        }
                    }
                }
                else
                {
                    // Otherwise the slots are added together; if maxCount is set and exceeded,
                    // store.C().A receives 0 and the excess, for example 200 when maxCount is 5000
                    // and the count is 5200.
                    store.C().A(slots.c());
                    if (maxCount != -1 && maxCount < store.C().Count)
                    {
                        store.C().A(0, store.C().Count - maxCount);
                    }
                }
            }
            // Text entries use the same Times[Index + 1] offset as samples; an entry with Index +
            // 1 at or past Times.Count is dropped.
            foreach (HostEntry entry in this.HostEntries)
            {
                if (entry.Index + 1 < this.Times.Count)
                {
                    DateTime dateTime = this.Times[entry.Index + 1];
                    string text = entry.Text;
                    store.c().A(dateTime, text);
                }
            }
        }

        /// <summary>
        /// The file's target address must parse, target must be non-null, and any address already
        /// on target.m() must equal it; after one cancellation check, target.L() must be false and
        /// target.l() non-null.
        /// </summary>
        private void ImportIntoCollector(CollectorHub.HardCollector target, Seldevel.Model.ProgressInfo progress, string key, int maxCount = -1)
        {
            IPAddress ipaddress;
            if (!IPAddress.TryParse(this.Metadata.TargetIP, out ipaddress))
            {
                throw new Exception(Localization.AlertText.EA() + this.Metadata.TargetIP + Localization.AlertText.Ea());
            }
            if (target == null)
            {
                throw new Exception(Localization.AlertText.Ec());
            }
            if (target.m() != null && target.m().IPAddress != null && !target.m().IPAddress.Equals(ipaddress))
            {
                throw new Exception(Localization.AlertText.EC());
            }
            bool hasTarget = target.m() != null;
            if (progress != null)
            {
                progress.CancelTokenSource.Token.ThrowIfCancellationRequested();
            }
            if (target.L())
            {
                throw new Exception(Localization.AlertText.ED());
            }
            if (target.l() == null)
            {
                throw new Exception(Localization.AlertText.Ed());
            }
            this.Populate(target.l(), target.M(), target.J(), progress, key, target.m(), maxCount, hasTarget);
        }
    }
}
