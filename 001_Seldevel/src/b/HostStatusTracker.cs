using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Seldevel.PacketGenerator;
using Utils;
using c;

namespace b
{
    /// <summary>
    /// The engine shared by all collectors. A timer ticks every TickPeriod and runs the trace
    /// tasks that are due; each probe goes out as an ICMP echo with TTL = its hop on a pool
    /// thread, and its reply, or its timeout, goes to the handler registered for its collector.
    /// </summary>
    public class HostStatusTracker
    {
        private static readonly TimeSpan TickPeriod = TimeSpan.FromMilliseconds(100);

        /// <summary>
        /// The TTL of the target probe.
        /// </summary>
        private const int FullTtl = 128;

        private readonly Action primaryCallback;

        private readonly Action secondaryCallback;

        private readonly List<bg> tasks = new List<bg>();

        private readonly ConcurrentDictionary<string, Action<PacketInformation>> replyHandlers = new ConcurrentDictionary<string, Action<PacketInformation>>();

        /// <summary>
        /// Packets sent and not yet answered; a packet dropped from here is not handed back.
        /// </summary>
        private readonly ConcurrentDictionary<PacketInformation, bool> outstanding = new ConcurrentDictionary<PacketInformation, bool>();

        private readonly Timer timer;

        private DateTime timerSetTime;

        private App.Routing.ExceptionHandler exceptionHandler;

        public HostStatusTracker(Action primaryCallback, Action secondaryCallback)
        {
            this.primaryCallback = primaryCallback;
            this.secondaryCallback = secondaryCallback;
            this.timerSetTime = Clock.UtcNow;
            this.timer = new Timer(this.Tick, null, TickPeriod, Timeout.InfiniteTimeSpan);
        }

        public void A(App.Routing.ExceptionHandler h)
        {
            this.exceptionHandler += h;
        }

        /// <summary>
        /// Replies to the packets of collectorID go to onReply, on a pool thread.
        /// </summary>
        public void Register(string collectorID, Action<PacketInformation> onReply)
        {
            this.replyHandlers[collectorID] = onReply;
        }

        public void Unregister(string collectorID)
        {
            this.replyHandlers.TryRemove(collectorID, out _);
        }

        public void A(bg task)
        {
            lock (this.tasks)
            {
                this.tasks.Add(task);
            }
        }

        public void A(PacketInformation[] packets)
        {
            foreach (PacketInformation packet in packets)
            {
                this.outstanding[packet] = true;
                Task.Run(() => this.SendAsync(packet));
            }
        }

        /// <summary>
        /// Drops the outstanding packets of the trace beyond lastHop.
        /// </summary>
        public void A(string collectorID, DateTime traceDateTime, ushort lastHop)
        {
            foreach (PacketInformation packet in this.outstanding.Keys)
            {
                if (packet.CollectorID == collectorID && packet.TraceDateTime == traceDateTime && packet.Hop > lastHop)
                {
                    this.outstanding.TryRemove(packet, out _);
                }
            }
        }

        private void Tick(object state)
        {
            long now = cX.A();
            List<bg> due;

            lock (this.tasks)
            {
                due = this.tasks.FindAll(t => t.A() <= now);
                this.tasks.RemoveAll(t => t.A() <= now);
            }

            foreach (bg task in due)
            {
                try
                {
                    task.callback(TimeSpan.FromTicks(now - task.A()), task.enableTimeoutHandler, this.timerSetTime);
                }
                catch (Exception ex)
                {
                    this.exceptionHandler?.Invoke(ex);
                }
            }

            // A tick that comes long after this time means the machine was asleep.
            this.timerSetTime = Clock.UtcNow;
            this.timer.Change(TickPeriod, Timeout.InfiniteTimeSpan);
        }

        private async Task SendAsync(PacketInformation packet)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    PingOptions options = new PingOptions(packet.IsTargetProbe ? FullTtl : packet.Hop, !packet.AllowFragmentation);
                    Stopwatch watch = Stopwatch.StartNew();
                    PingReply reply;

                    try
                    {
                        reply = await ping.SendPingAsync(packet.TargetAddress, packet.Timeout, packet.Cargo, options);
                    }
                    catch (PingException)
                    {
                        reply = null;
                    }

                    // TtlExpired: a hop on the way answered; Success: the target did. Anything
                    // else counts as no answer.
                    if (reply != null && (reply.Status == IPStatus.Success || reply.Status == IPStatus.TtlExpired))
                    {
                        packet.ReplyAddress = reply.Address;
                        packet.Latency = (float)watch.Elapsed.TotalMilliseconds;
                        packet.IsTargetIP = reply.Status == IPStatus.Success;
                    }
                    else
                    {
                        packet.ReplyAddress = IPAddress.None;
                        packet.Latency = LatencySentinels.Km;
                        packet.IsTimeoutOrNotParticipating = true;
                    }
                }

                if (this.outstanding.TryRemove(packet, out _) && this.replyHandlers.TryGetValue(packet.CollectorID, out Action<PacketInformation> onReply))
                {
                    onReply(packet);
                }
            }
            catch (Exception ex)
            {
                this.exceptionHandler?.Invoke(ex);
            }
        }
    }
}
