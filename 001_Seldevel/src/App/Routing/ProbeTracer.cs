/*
 * Runs repeated hop-by-hop probe rounds toward HostCache.TargetHost and assembles the replies into
 * one record per round. SendProbes decides how many hops to probe and registers a TraceRoute in
 * Traces under the round's trace time. It then hands the packets to BackgroundTraceRoute and
 * queues the next round, which BuildTraceTask builds. ProcessReply finds the round from the
 * reply's TraceDateTime, stores the hop, and copies compatible replies into the other in-flight
 * rounds. Once every hop is known, it either sends up to five further hops or finishes the round
 * and removes it from Traces. Event callbacks run only after the CollectorState.A scope has
 * closed, and Routes holds at most 100 recent RouteSnapshots, read and changed under lock(Routes).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using Seldevel.Controller;
using Seldevel.Model;
using Seldevel.PacketGenerator;

using Utils;

using b;
using c;

using A;
using PingHistory;
using CollectorHub;

using E;

namespace App.Routing {

	/// <summary>
	/// One instance serves one collector: CollectorID is stamped on every packet, every trace task
	/// and every plot argument it builds.
	/// </summary>
	public class ProbeTracer {

		/// <summary>
		/// Raised once for each finished round, with the finished TimeSlot and the round's resolved
		/// flag, which is the negation of matchesInit.
		/// </summary>
		public event DD RouteChanged;

		/// <summary>
		/// Receives any exception caught in SendProbes or ProcessReply; neither method rethrows.
		/// </summary>
		public event Action<Exception> ErrorRaised;

		/// <summary>
		/// Raised after CacheRoute has stored the finished slot's route, outside the
		/// CollectorState.A scope.
		/// </summary>
		public event EventHandler<TimeSlot> TraceCompleted;

		/// <summary>
		/// Called once per round before the packets are built, with the new slot's trace time (its
		/// d() value, also its key in Traces) and two more values read from that slot.
		/// </summary>
		public NextTraceStartedHandler PacketSent;

		/// <summary>
		/// Invoked by NewPlot for each hop that is plotted, both from finished rounds and from hops
		/// queued in fire205.
		/// </summary>
		public TraceEventHandler ResultReady;

		/// <summary>
		/// Host ID list from the last ResultReady argument that carried one; IDsHaveNoMatch
		/// compares against it so an unchanged list is not attached again.
		/// </summary>
		private int[] PreviousHostIDs;

		/// <summary>
		/// Trace time of the slot whose host IDs were last attached; a slot with an equal or older
		/// time never attaches IDs.
		/// </summary>
		private DateTime PreviousTraceTime;

		/// <summary>
		/// Rounds still awaiting replies, keyed by UTC trace time; an entry leaves on an IsIgnore
		/// reply or when its round finishes.
		/// </summary>
		private readonly ConcurrentDictionary<DateTime, TraceRoute> Traces = new ConcurrentDictionary<DateTime, TraceRoute>();

		/// <summary>
		/// These three getters are called on each use, so settings or interval changes apply from
		/// the next round or reply onward.
		/// </summary>
		private readonly Func<CollectorSettings> GetSettings;
		private readonly Func<CollectorStatus> GetCollectorStatus;
		private readonly Func<TimeSpan> GetTraceInterval;

		private readonly Cu CollectorState;
		private readonly Hosts HostCache;
		private readonly List<RouteSnapshot> Routes;
		private readonly HostStatusTracker BackgroundTraceRoute;

		private readonly HostCache GetOrCreateHost;
		private readonly Func<bool> TracePaused;
		private readonly Func<int> GetPingID;
		private readonly string CollectorID;

		/// <summary>
		/// Once Pause sets this, SendProbes returns at once, and a round already running stops
		/// queueing its follow-up.
		/// </summary>
		private bool PauseNextTrace;

		/// <summary>
		/// Only the first slot this instance creates is flagged as first unless a caller asks for
		/// the flag.
		/// </summary>
		private bool isFirstTraceHit = true;

		/// <summary>
		/// Throttles the stable-route check in ProcessReply to at most once every three trace
		/// intervals.
		/// </summary>
		private DateTime LastUpdateOfTargetProbeHost = Clock.UtcNow;

		/// <summary>
		/// Set by a broadcast round; afterward the previous-route lookup is skipped and
		/// non-broadcast rounds probe the full MaxHops + 1 hops.
		/// </summary>
		private bool IsTracePaused { get; set; }

		/// <summary>
		/// When getPingID is null, no ping ID is read, and neither slots nor packets get a trace
		/// number from it.
		/// </summary>
		public ProbeTracer(
			Cu collectorState,
			Hosts hostCache,
			List<RouteSnapshot> routes,
			HostStatusTracker backgroundTraceRoute,
			string collectorID,
			HostCache getOrCreateHost,
			Func<TimeSpan> getTraceInterval,
			Func<CollectorStatus> getCollectorStatus,
			Func<CollectorSettings> getSettings,
			Func<bool> tracePaused,
			CancellationToken cancellationToken,
			Func<int> getPingID = null) {

			GetOrCreateHost = getOrCreateHost;
			GetCollectorStatus = getCollectorStatus;
			GetTraceInterval = getTraceInterval;
			Routes = routes;
			CollectorState = collectorState;
			BackgroundTraceRoute = backgroundTraceRoute;
			CollectorID = collectorID;
			GetSettings = getSettings;
			HostCache = hostCache;
			TracePaused = tracePaused;
			GetPingID = getPingID;
		}

		public void Pause() {

			PauseNextTrace = true;
		}

		/// <summary>
		/// Throws unless traceTime is UTC, because trace times serve as Traces keys and are
		/// compared against other UTC times.
		/// </summary>
		private TimeSlot CreateCompleteTrace(RouteSnapshot actualRoute, DateTime traceTime, TimeSpan traceInterval, bool skipFirstHiccup = false) {

			if (traceTime.Kind != DateTimeKind.Utc)
				throw new Exception(string.Format(Localization.AlertText.Gp(), traceTime.Kind));

			TimeSlot completeTraceRoute = new TimeSlot(isFirstTraceHit || skipFirstHiccup, traceTime, traceInterval, actualRoute);
			isFirstTraceHit = false;

			return completeTraceRoute;
		}

		/// <summary>
		/// timerSkew is used as the inter-hop delay when the settings give zero. wasPaused and a
		/// timer set more than 10 s ago both mark the new slot with its first flag.
		/// </summary>
		public void SendProbes(TimeSpan timerSkew, bool wasPaused, DateTime timerSetTime) {

			// A task queued before Pause() starts no trace.
			if (PauseNextTrace)
				return;

			try {

				CollectorSettings settings = GetSettings();

				bool skipFirstTraceHiccup = false;

				// Example: a timer set 12 s ago gives 12 s > 10 s, so skipFirstTraceHiccup becomes
				// true.
				TimeSpan timeSincePause = Clock.UtcNow - timerSetTime;

				if (timeSincePause > TimeSpan.FromSeconds(10))
					skipFirstTraceHiccup = true;

				PacketInformation[] packets;
				TimeSlot completeTraceRoute;
				RouteSnapshot actualRoute = null;

				DateTime traceTime = Clock.UtcNow;

				int numberOfPacketsToSend = 0;
				bool isFirstPass = false;
				int pingID = 0;

				if (GetPingID != null)
					pingID = GetPingID();

				using (CollectorState.A(Localization.AlertText.GQ(), Array.Empty<object>())) {

					RouteSnapshot previousLastRoute = null;

					// Reuses the depth of the first enumerated in-flight round that already knows
					// its target hop.
					foreach (var p in Traces) {

						if (p.Value.HasHop()) {

							// Example: a target found at hop 7 gives 8 packets, covering hop 0
							// (the target probe) and hops 1 to 7.
							numberOfPacketsToSend = p.Value.GetCurrentHop() + 1;
							break;
						}
					}

					bool broadcast = TracePaused();

					if (numberOfPacketsToSend == 0) {

						if (!IsTracePaused) {

							// Scans completed slots from newest to oldest and takes the first
							// whose route passes the c() check, sizing the round to its
							// LastHopNumber + 1.
							for (int i3 = CollectorState.C().Count - 1; i3 >= 0; i3--) {

								if (numberOfPacketsToSend == 0 && CollectorState.C().c()[i3].B().c()) {

									previousLastRoute = CollectorState.C().c()[i3].B();

									numberOfPacketsToSend = previousLastRoute.C().LastHopNumber + 1;
									break;
								}
							}
						}

						// With no known depth, the round probes the full range.
						if (numberOfPacketsToSend == 0)
							numberOfPacketsToSend = TraceRoute.MaxHops + 1;

					}

					//**** on subnet addr, send only one pass
					numberOfPacketsToSend = (broadcast ? 1 : IsTracePaused ? TraceRoute.MaxHops + 1 : Math.Min(numberOfPacketsToSend, TraceRoute.MaxHops + 1));
					// The line above allows a broadcast round only one packet and otherwise caps
					// the count at MaxHops + 1; isFirstPass marks only full-depth, non-broadcast
					// rounds.
					isFirstPass = (!broadcast && numberOfPacketsToSend == TraceRoute.MaxHops + 1);

					// With no route chosen yet, the newest completed slot's route seeds the new
					// round.
					if (previousLastRoute == null && CollectorState.C().Count > 0)
						previousLastRoute = CollectorState.C().c()[CollectorState.C().Count - 1].B();

					RouteSnapshot traceRoute;

					// A broadcast round's route holds only the target host.
					if (broadcast) {
						traceRoute = new RouteSnapshot(new HostInfo[] { HostCache.TargetHost });

						IsTracePaused = true;
					}
					else if (previousLastRoute != null) {

						// actualRoute keeps the previous route for the TraceRoute, while the new
						// slot gets the route RouteSnapshot.A builds from it.
						actualRoute = previousLastRoute;
						traceRoute = RouteSnapshot.A(actualRoute);
					}
					else
						traceRoute = new RouteSnapshot();

					packets = new PacketInformation[numberOfPacketsToSend];
					completeTraceRoute = CreateCompleteTrace(traceRoute, traceTime, GetTraceInterval(), wasPaused | skipFirstTraceHiccup);

					if (GetPingID != null)
						completeTraceRoute.A((long)pingID);
				}

				//**** outside using...locks
				NextTraceStartedHandler packetSent = PacketSent;

				// A local copy of the delegate is tested and then called, so the check and the
				// call use the same handler.
				if (packetSent != null) {

					ES startArgs = new ES();
					startArgs.A(completeTraceRoute.d());
					startArgs.A(completeTraceRoute.E());
					startArgs.A((int)completeTraceRoute.A());
					packetSent(startArgs);
				}

				// The TraceRoute is sized to the packet count so hop indices match packet indices;
				// replies locate it through this key.
				Traces.TryAdd(completeTraceRoute.d(), new TraceRoute(completeTraceRoute, actualRoute, (ushort)packets.Length, isFirstPass));

				// Extension packets sent later from ProcessReply use settings.InterHopDelay as it
				// stands, without this fallback.
				TimeSpan interHopDelay = settings.InterHopDelay == TimeSpan.Zero ? timerSkew : settings.InterHopDelay;

				//**** generate packets for each hop (sent as a list so the trace number is the same for each hop)
				for (ushort i = 0; i < packets.Length; i++) {

					// The hop number is the array index, so each packet's reply lands at the same
					// index in GetHops().
					PacketInformation packet = new PacketInformation(
						CollectorID,
						completeTraceRoute.d(),
						HostCache.TargetHost.IPAddress,
						settings.PingTypeID,
						i,
						settings.PacketSize,
						settings.Timeout,
						interHopDelay,
						settings.TosDSCPHeaderByte,
						settings.GetCargoValue(),
						settings.AllowPacketFragmentation,
						settings.NetworkInterface) {
							GeneratorSettings = settings.PacketGenSettings
						};

					if (GetPingID != null)
						packet.TraceNumber = pingID;

					packets[i] = packet;
				}

				// Hop 0 becomes the target probe; ProcessReply stores its reply in GetHops()[0]
				// and uses it for the round-trip time.
				packets[0].MakeTargetProbe();

				BackgroundTraceRoute.A(packets);

				// Checked after the packets are handed off, so a Pause call during this round
				// still stops the next one.
				if (GetCollectorStatus() != CollectorStatus.Paused && !PauseNextTrace) {

					bg tr = BuildTraceTask(false);
					tr.A(numberOfPacketsToSend);
					tr.A(tr.A() + GetTraceInterval().Ticks);
					BackgroundTraceRoute.A(tr);
				}

			} catch (Exception ex) {
				ErrorRaised(ex);
			}
		}

		/// <summary>
		/// Builds the task that calls SendProbes again; its last value is now plus three intervals,
		/// for example 30 s ahead with a 10 s interval.
		/// </summary>
		public bg BuildTraceTask(bool enableTimeoutHandler) {

			bg backgroundTraceRouteControl = new bg();
			backgroundTraceRouteControl.A(enableTimeoutHandler);
			backgroundTraceRouteControl.A(new bG(SendProbes));
			backgroundTraceRouteControl.A(CollectorID);
			backgroundTraceRouteControl.A(GetTraceInterval());
			backgroundTraceRouteControl.A(TraceRoute.MaxHops);
			backgroundTraceRouteControl.A(cX.A());
			backgroundTraceRouteControl.A(Clock.UtcNow + TimeSpan.FromMilliseconds(GetTraceInterval().TotalMilliseconds * 3));

			return backgroundTraceRouteControl;
		}

		/// <summary>
		/// Hop 0 is skipped because it holds the target probe. A hop qualifies when its latency
		/// passes LatencySentinels.B and no latency is recorded, or the recorded one passes
		/// LatencySentinels.c. A qualifying hop gets an empty host if none is set, has its latency
		/// recorded, and is queued in fire205 for plotting after the scope closes.
		/// </summary>
		private void AddRouteToRouteList(TraceRoute t, ushort maxHop, ref List<PendingHop> fire205) {

			for (ushort i = 1; i < maxHop && i < t.GetHops().Length; i++) {

				if (t.GetHops()[i] != null) {

					if (LatencySentinels.B(t.GetHops()[i].Latency)) {

						if (!t.GetTargetAddress().ContainsKey(i) || LatencySentinels.c(t.GetTargetAddress()[i])) {

							if (!t.GetTargetSource().C().HasHostAtHop(i)) {

								t.GetTargetSource().C().Set(i, HostCache.EmptyHost, false);
								t.Publish();
							}

							t.GetTargetAddress()[i] = t.GetHops()[i].Latency;

							if (fire205 == null)
								fire205 = new List<PendingHop>();

							fire205.Add(new PendingHop {
								HopIndex = i,
								Trace = t
							});
						}

					}

				}
			}
		}

		/// <summary>
		/// Every reply goes through here. Branches cover target probes, timeouts and ordinary hop
		/// replies. After that, the round is either extended or finished once AllHopsKnown holds.
		/// </summary>
		public void ProcessReply(PacketInformation p) {

			try {

				bool broadcast = TracePaused();

				//**** lock until we're done updating this route, because we're moving between dictionaries
				List<PendingHop> fire205 = null;

				// The hop that gets plotted if trackedHost is still true at the end; branches move
				// it to the target hop or clear trackedHost.
				ushort previousTargetMachineHop = p.Hop;
				bool trackedHost = true;

				TimeSlot completeTrace = null;

				TraceRoute traceRoute = null;

				using (CollectorState.A(Localization.AlertText.Gq(), Array.Empty<object>())) {

					// Replies for a round that is unknown or already finished are dropped.
					if (!Traces.TryGetValue(p.TraceDateTime, out traceRoute)) {
						return;
					}

					if (p.IsIgnore) {

						Traces.TryRemove(traceRoute.GetTarget().d(), out traceRoute);
						return;
					}

					// The Partial flag makes sure the slot is added to the completed list only on
					// its first reply.
					if (!traceRoute.GetPartial()) {

						CollectorState.C().A(traceRoute.GetTarget());
						traceRoute.SetPartial(true);
					}

					// Finalized is sticky: once a reply is not participating, the round can no
					// longer be extended.
					traceRoute.SetFinalized(traceRoute.GetFinalized() | p.IsNotParticipating);

					if (p.IsTargetProbe) {

						traceRoute.GetHops()[0] = new TraceRoute.Hop {
							Address = p.ReplyAddress,
							Latency = p.Latency
						};
					}
					else if (traceRoute.GetHops().Length > p.Hop) {

						traceRoute.GetHops()[p.Hop] = new TraceRoute.Hop {
							Address = p.ReplyAddress,
							Latency = p.Latency
						};
					}
					else {
						return;
					}

					if (p.IsTargetProbe) {

						// Only a reply from the target IP gives a real round-trip time; otherwise
						// the LatencySentinels.Km value is stored.
						traceRoute.SetRoundTripTime(p.IsTargetIP ? p.Latency : LatencySentinels.Km);

						if (traceRoute.HasHop()) {

							traceRoute.GetTargetAddress()[traceRoute.GetCurrentHop()] = traceRoute.GetRoundTripTime();
							previousTargetMachineHop = traceRoute.GetCurrentHop();

						} else {

							trackedHost = false;
						}

					}
					else if (p.IsTimeoutOrNotParticipating) {

						// Timeouts inside the route's depth get an empty host so the hop still
						// counts as answered.
						if (p.Hop <= traceRoute.LastHopIndex()) {

							if (!traceRoute.GetTargetSource().C().HasHostAtHop(p.Hop)) {

								traceRoute.GetTargetSource().C().Set(p.Hop, HostCache.EmptyHost, false);
								traceRoute.Publish();
							}

							traceRoute.GetTargetAddress()[p.Hop] = p.Latency;

						}
						else {

							trackedHost = false;
						}

					}
					else {

						// A reply at the deepest hop backfills latencies for the earlier hops that
						// replied.
						if (p.Hop == traceRoute.LastHopIndex()) {

							AddRouteToRouteList(traceRoute, traceRoute.LastHopIndex(), ref fire205);
						}

						if (p.IsTargetIP) {

							// catches multiple responses from the target address in a single trace
							for (int i = 1; i < traceRoute.GetHops().Length; i++) {

								if (traceRoute.GetHops()[i] != null && traceRoute.GetHops()[i].Address.Equals(p.TargetAddress)) {

									//**** the higher hop should be ignored
									if (i < p.Hop) {

										trackedHost = false;
										break;
									}
								}
							}

							// The target hop can only move lower. With current hop 9 and a target
							// reply at 7, the route is cut back to hop 7.
							if (!trackedHost || p.Hop > traceRoute.GetCurrentHop()) {

								trackedHost = false;

							} else {

								traceRoute.SetCurrentHop(p.Hop);
								traceRoute.GetTarget().b(true);
								traceRoute.GetTargetSource().C()[p.Hop] = HostCache.TargetHost;
								traceRoute.GetTargetSource().C().RemoveHostsNotAtHop(HostCache.TargetHost, p.Hop);
								traceRoute.GetTargetSource().C().ShortenToHop(p.Hop);

								if (traceRoute.GetLocal())
									CancelRemainingHops(traceRoute);

								traceRoute.Publish();

								if (!traceRoute.HasRoundTrip()) {

									trackedHost = false;

								} else {

									traceRoute.GetTargetAddress()[p.Hop] = traceRoute.GetRoundTripTime();
								}
							}

						}
						else if (traceRoute.GetTargetSource().C().HasHostAtHop(p.Hop) && traceRoute.GetTargetSource().C()[p.Hop].A(p.ReplyAddress)) {

							traceRoute.GetTargetAddress()[p.Hop] = p.Latency;

						}
						else {

							// A copy with a placeholder host at this hop is used only to look for
							// a cached route that matches and has more responsive hosts.
							RouteHosts clone = traceRoute.GetTargetSource().C().Copy();

							clone.IsRouteComplete = () => false;
							clone[p.Hop] = new HostInfo(string.Empty, p.ReplyAddress, null) {
								HostID = 1
							};

							//**** do we have an alternative route that already has a better response?
							RouteSnapshot newTraceRoute = GetMatchingResponsiveRoute(clone);

							if (newTraceRoute != null && !broadcast) {

								traceRoute.GetTarget().A(RouteSnapshot.A(newTraceRoute));
								traceRoute.Publish();
							}

							// When the adopted route already has the reply address at this hop,
							// only the latency is stored; otherwise a host is fetched or created
							// for the address.
							if (newTraceRoute != null && traceRoute.GetTargetSource().C().TryGetHost(p.Hop, out HostInfo newTraceRouteHost) && newTraceRouteHost.A(p.ReplyAddress)) {

								traceRoute.GetTargetAddress()[p.Hop] = p.Latency;

							} else {

								//**** otherwise add this host to the route on the fly
								List<HostInfo> addrs = traceRoute.FindHopsByAddress(p.ReplyAddress);

								HostInfo anotherHost = HostCache.GetOrAddHost(GetOrCreateHost, string.Empty, p.ReplyAddress, string.Empty, addrs);

								traceRoute.GetTargetSource().C()[p.Hop] = anotherHost;
								traceRoute.GetTargetSource().C().RemoveHostsNotAtHop(anotherHost, p.Hop);

								traceRoute.GetTargetAddress()[p.Hop] = p.Latency;

								traceRoute.Publish();
							}
						}
					}

					// Runs on every reply that reaches this point, so other in-flight rounds learn
					// hosts from this reply.
					BumpHostsWithoutResponses(traceRoute, p);

					if (traceRoute.AllHopsKnown()) {

						// completeRouteFound true means the round is extended with more hops
						// instead of finished. It starts true when no target hop is known, the
						// round has spare capacity, and the last host is not the target.
						bool completeRouteFound = !traceRoute.HasHop() && !traceRoute.IsAtCapacity() && traceRoute.GetTargetSource().C().LastHost != HostCache.TargetHost;

						if (!completeRouteFound && !LatencySentinels.B(traceRoute.GetRoundTripTime()) && !traceRoute.HasHop()) {

							// With no source route, sameHosts is null, which counts as no match.
							bool? sameHosts = traceRoute.GetSource()?.C().HasSameHosts(traceRoute.GetTargetSource().C());
							bool noMatchingRoute = !sameHosts.GetValueOrDefault();

							if (noMatchingRoute) {

								RouteSnapshot matchingRoute = GetMatchingResponsiveRoute(traceRoute.GetTargetSource().C());

								if (matchingRoute != null)
									noMatchingRoute = false;
							}

							if (noMatchingRoute && !traceRoute.IsAtCapacity()) {
								completeRouteFound = true;

							} else if ((traceRoute.GetTarget().d() - LastUpdateOfTargetProbeHost).TotalSeconds >= traceRoute.GetTarget().E().TotalSeconds * 3) {

								List<TimeSlot> nTime = GetCompleteTraceRoutesGreaterThanTraceTime(traceRoute.GetTarget().d(), 4);

								if (nTime.Count >= 4 && nTime.All(f => f.B().C().HasSameHosts(traceRoute.GetTargetSource().C()) && !f.D()) && !traceRoute.IsAtCapacity()) {
									LastUpdateOfTargetProbeHost = traceRoute.GetTarget().d();
									completeRouteFound = true;
								}
							}

							if (!completeRouteFound) {

								TimeSlot previousTrace = null;

								//**** usually, but not always, the previous trace
								for (int i = CollectorState.C().Count - 1; i >= 0; i--) {

									if (CollectorState.C().c()[i].A() == p.TraceNumber - 1L) {
										previousTrace = CollectorState.C().c()[i];
										break;
									}
								}

								if (previousTrace != null) {

									completeRouteFound = !previousTrace.B().C().HasSameResponsiveHosts(traceRoute.GetTargetSource().C());
								}
							}
						}

						if (traceRoute.GetFinalized())
							completeRouteFound = false;

						// Example: with MaxHops 30 and 28 hops, Math.Min(5, 3) gives 3 packets for
						// hops 28 to 30. A target host at the end is removed first so the new hops
						// can follow it.
						if (completeRouteFound && traceRoute.GetHops().Length < TraceRoute.MaxHops && !broadcast) {

							if (traceRoute.GetTargetSource().C().LastHost == HostCache.TargetHost)
								traceRoute.GetTargetSource().C().Remove(traceRoute.GetTargetSource().C().LastHopNumber);

							int remainingHosts = Math.Min(5, TraceRoute.MaxHops - traceRoute.GetHops().Length + 1);

							PacketInformation[] packets = new PacketInformation[remainingHosts];
							CollectorSettings settings = GetSettings();

							for (ushort i = 0; i < remainingHosts; ++i) {

								packets[i] =
									new PacketInformation(
										CollectorID,
										p.TraceDateTime,
										HostCache.TargetHost.IPAddress,
										settings.PingTypeID,
										(ushort)(traceRoute.GetHops().Length + i),
										settings.PacketSize,
										settings.Timeout,
										settings.InterHopDelay,
										settings.TosDSCPHeaderByte,
										settings.GetCargoValue(),
										settings.AllowPacketFragmentation,
										settings.NetworkInterface) {
											GeneratorSettings = settings.PacketGenSettings
										};

								if (GetPingID != null)
									packets[i].TraceNumber = traceRoute.GetTarget().A();
							}

							traceRoute.ExtendHops(remainingHosts);
							BackgroundTraceRoute.A(packets);

						}
						else {

							// When the target was never reached, it is placed after the last host,
							// or at it if it is already the target, and gets the round-trip time
							// there.
							if (!traceRoute.HasHop()) {

								traceRoute.GetTarget().b(false);

								ushort lastGoodHop;

								if (traceRoute.GetTargetSource().C().LastHost == HostCache.TargetHost) {
									lastGoodHop = traceRoute.GetTargetSource().C().LastHopNumber;
								} else {
									lastGoodHop = (ushort)(traceRoute.GetTargetSource().C().LastHopNumber + 1);
									traceRoute.GetTargetSource().C().Set(lastGoodHop, HostCache.TargetHost, false);
									traceRoute.Publish();
								}

								traceRoute.GetTargetAddress()[lastGoodHop] = traceRoute.GetRoundTripTime();
								traceRoute.SetCurrentHop(lastGoodHop);
								previousTargetMachineHop = lastGoodHop;
								trackedHost = true;
							}

							// Ordering is fixed before the backfill so latencies attach to the
							// final hop positions.
							traceRoute.GetTargetSource().C().FixDuplicateOrdering();
							AddRouteToRouteList(traceRoute, traceRoute.GetCurrentHop(), ref fire205);

							RouteSnapshot newTraceRoute1 = GetMatchingResponsiveRoute(traceRoute.GetTargetSource().C());

							if (newTraceRoute1 != null && !broadcast) {

								traceRoute.GetTarget().A(RouteSnapshot.A(newTraceRoute1));
								traceRoute.Publish();
							}

							// The matchesInit output decides the resolved flag that RouteChanged
							// later reports.
							RouteSnapshot nextInitalRoute = CollectorState.b().A(traceRoute.GetTargetSource(), out bool matchesInit);

							traceRoute.SetResolved(!matchesInit);
							traceRoute.GetTarget().A(nextInitalRoute);

							traceRoute.GetTarget().a(true);
							traceRoute.GetTarget().A(p.TraceNumber);
							// Removed last, so later replies for this round stop at the Traces
							// lookup.
							Traces.TryRemove(p.TraceDateTime, out TraceRoute removedTrace);

							completeTrace = traceRoute.GetTarget();
						}
					}
				}

				//**** now out of the locked section:
				fire205?.ForEach(Fire205);

				// The route is cached before the events fire, so handlers already find it in
				// Routes.
				if (completeTrace != null) {

					CacheRoute(completeTrace.B());

					TraceCompleted?.Invoke(this, completeTrace);
					RouteChanged?.Invoke(completeTrace, traceRoute.GetResolved());

				}

				if (trackedHost) {

					NewPlot(traceRoute.GetTarget(), previousTargetMachineHop);
				}

			} catch (Exception ex) {
				ErrorRaised(ex);
			}
		}

		/// <summary>
		/// Tells BackgroundTraceRoute the collector, trace time and current hop, then trims the hop
		/// array to that length, so later replies above it are discarded.
		/// </summary>
		private void CancelRemainingHops(TraceRoute t) {

			ushort currentHop = t.GetCurrentHop();
			BackgroundTraceRoute.A(CollectorID, t.GetTarget().d(), currentHop);
			t.ResizeHops((int)currentHop);
		}

		/// <summary>
		/// Does nothing without a ResultReady handler or a host at the hop. Host IDs are attached
		/// only when the slot is newer than the last one attached and the list differs.
		/// </summary>
		private void NewPlot(TimeSlot tr, ushort nextPlot) {

			if (ResultReady == null || !tr.B().C().HasHostAtHop(nextPlot))
				return;

			HostInfo firstHost = tr.B().C()[nextPlot];

			ExtendedTraceArgs he = new ExtendedTraceArgs(CollectorID, firstHost.HostID, tr.d());

			he.a((int)nextPlot);
			he.A(tr.E());
			he.A(tr.C());
			he.A(tr.e()[nextPlot]);
			he.A(tr.A());

			int[] newHostIDs = tr.B().C().GetHostIDs();

			if (tr.d() > PreviousTraceTime && IDsHaveNoMatch(newHostIDs)) {

				he.A(newHostIDs);
				PreviousHostIDs = he.D();
				PreviousTraceTime = tr.d();
			}

			ResultReady(he);
		}

		/// <summary>
		/// Example: a previous list [3,5,8] against [3,6,8] returns true, and so does any
		/// difference in length or a null previous list.
		/// </summary>
		private bool IDsHaveNoMatch(IReadOnlyList<int> newHostIDs) {

			if (PreviousHostIDs == null || PreviousHostIDs.Length != newHostIDs.Count) {
				return true;
			}

			return Enumerable.Range(0, newHostIDs.Count).Where(f => newHostIDs[f] != PreviousHostIDs[f]).Any();
		}

		private void Fire205(PendingHop args) {

			NewPlot(args.Trace.GetTarget(), args.HopIndex);
		}

		/// <summary>
		/// Target replies are not copied. Another in-flight round takes this reply only if it has
		/// no reply at that hop. Timeouts only place an empty host below that round's last hop, and
		/// never reach the host-setting step.
		/// </summary>
		private void BumpHostsWithoutResponses(TraceRoute t, PacketInformation p) {

			if (p.IsTargetIP || p.IsTargetProbe) {
				return;
			}

			foreach (var t2 in Traces.Values) {

				if (t2 == t)
					continue;

				if (t2.GetHops().Length <= p.Hop || t2.GetHops()[p.Hop] != null)
					continue;

				if (p.IsTimeoutOrNotParticipating && !t2.GetTargetSource().C().HasHostAtHop(p.Hop)) {

					if (t2.LastHopIndex() > p.Hop) {

						t2.GetTargetSource().C()[p.Hop] = HostCache.EmptyHost;
						t2.Publish();
					}

					continue;
				}

				bool compatibleHost = true;

				// A round is incompatible if it already has a host at a timed-out hop, or if it
				// holds a different host object at any shared hop where both addresses pass
				// AddressMatcher.a.
				foreach (KeyValuePair<ushort, HostInfo> f in t2.GetTargetSource().C()) {

					if (f.Key == p.Hop && p.IsTimeoutOrNotParticipating) {

						compatibleHost = false;
						break;
					}

					if (t.GetTargetSource().C().TryGetHost(f.Key, out HostInfo traceRouteHost) && !object.ReferenceEquals(traceRouteHost, f.Value) && AddressMatcher.a(traceRouteHost.IPAddress) && AddressMatcher.a(f.Value.IPAddress)) {

						compatibleHost = false;
						break;
					}
				}

				if (compatibleHost) {

					if (!t2.GetTargetSource().C().HasHostAtHop(p.Hop) || t2.GetTargetSource().C()[p.Hop] == null || !t2.GetTargetSource().C()[p.Hop].A(p.ReplyAddress)) {

						List<HostInfo> addrs = t2.FindHopsByAddress(p.ReplyAddress);
						HostInfo newHost = HostCache.GetOrAddHost(GetOrCreateHost, string.Empty, p.ReplyAddress, string.Empty, addrs);

						t2.GetTargetSource().C()[p.Hop] = newHost;
						t2.Publish();

						t2.GetTargetSource().C().RemoveHostsNotAtHop(newHost, p.Hop);
						t2.Publish();
					}
				}
			}
		}

		/// <summary>
		/// Returns the route that matches hosts, has the same target position and has strictly more
		/// responsive hosts; ties keep the earliest, and null means none beat the input.
		/// </summary>
		private RouteSnapshot GetMatchingResponsiveRoute(RouteHosts hosts) {

			lock (Routes) {

				RouteSnapshot initRoute = null;
				int highestPreviousResponse = hosts.ResponsiveHosts;

				foreach (RouteSnapshot route in Routes) {

					if (route.C().TargetHostPositioningDiffersWith(hosts) || !route.C().Matches(hosts)) {

						continue;
					}

					int currentHostCount = route.C().ResponsiveHosts;

					if (currentHostCount > highestPreviousResponse) {

						initRoute = route;

						highestPreviousResponse = currentHostCount;
					}
				}

				return initRoute;
			}
		}

		/// <summary>
		/// Routes are compared by reference. A route already present moves to the end, and the
		/// oldest entries are dropped beyond 100.
		/// </summary>
		public void CacheRoute(RouteSnapshot route) {

			lock (Routes) {

				// don't do anything if we're the latest route in the array
				if (Routes.Count > 0 && (object)Routes[Routes.Count - 1] == route)
					return;

				for (int i2 = Routes.Count - 2; i2 >= 0; i2--) {

					if ((object)Routes[i2] == route) {

						Routes.RemoveAt(i2);
						break;
					}
				}

				Routes.Add(route);

				while (Routes.Count > 100) {

					Routes.RemoveAt(0);
				}

			}
		}

		/// <summary>
		/// Collects up to count slots with times before limitingTime, newest first from Traces. It
		/// then tops up from completed slots scanning backward, adding only those older than the
		/// last one collected.
		/// </summary>
		private List<TimeSlot> GetCompleteTraceRoutesGreaterThanTraceTime(DateTime limitingTime, int count) {

			var times = Traces
				.Where(f => f.Value.GetTarget().d() < limitingTime)
				.OrderByDescending(f => f.Value.GetTarget().d())
				.Take(count)
				.Select(f => f.Value.GetTarget())
				.ToList();

			for (int i3 = ((ICollection<TimeSlot>)CollectorState.C().c()).Count - 1; i3 >= 0; i3--) {

				if (times.Count >= count)
					break;

				TimeSlot testTrace = CollectorState.C().c()[i3];

				if (testTrace.d() < limitingTime) {

					TimeSlot lastTime = times.LastOrDefault();

					if (lastTime == null || testTrace.d() < lastTime.d())
						times.Add(testTrace);
				}
			}

			return times;
		}

		/// <summary>
		/// One hop queued for NewPlot, fired after the CollectorState.A scope has closed.
		/// </summary>
		private class PendingHop {

			public ushort HopIndex;

			public TraceRoute Trace;
		}
	}
}
