/*
 * Alerts when the route of the trace at the sample timestamp contains a hop that PreviousRoute did
 * not have. It remembers the last accepted route in PreviousRoute. An optional RouteMask lets new
 * hops whose address matches the mask count as no change. Samples with no trace at that exact
 * timestamp, or whose route is not in the collector's route cache, leave state and PreviousRoute
 * untouched.
 */
using MetaUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Seldevel.Model;
using Seldevel.Settings;
using A;
using c;
using CollectorHub;
using PingHistory;
using App.Alerts;

namespace Seldevel.Alerts.Conditions
{
    [Obfuscation(ApplyToMembers = true)]
    public class RouteChangedCondition : AlertCondition
    {
        public override string TypeID => "RouteChanged";

        public override string TypeName => "Route Change";

        [Setting]
        public string RouteMask { get; set; }

        [MetaSettingIgnore]
        public RouteSnapshot PreviousRoute { get; set; }

        protected override void PerformStart()
        {

        }

        protected override void PerformStop()
        {

        }

        public override void NewSample(float sample, DateTime timeStamp)
        {
            IpMask ipMask = null;

            // An empty or missing mask means every new hop counts. The mask is parsed again on
            // each sample.
            if (!string.IsNullOrEmpty(RouteMask))
            {
                ipMask = IpMask.Parse(RouteMask);
            }

            using (Collector.TracePacket("HostAlertConditionManager.RouteChangedCondition.NewSample", timeStamp))
            {
                TimeSlot mostRecentSampleSet;
                if (!Collector.TraceDictionary.TryGetValue(timeStamp, out mostRecentSampleSet))
                {
                    return;
                }

                // don't do anything unless the host has a recent trace.
                var currentRouteExists = Collector.RouteCache.GetRoute(mostRecentSampleSet.Route.Identity) != null;

                if(!currentRouteExists)
                {
                    return;
                }

                // On the first usable sample PreviousRoute is null, so the code skips to the end.
                // It sets Medium and records the route without alerting.
                if(PreviousRoute != null && PreviousRoute != mostRecentSampleSet.Route)
                {
                    foreach (KeyValuePair<ushort, HostInfo> route in mostRecentSampleSet.Route.HopList)
                    {
                        // A hop is new when its exact number and host pair is not in the previous
                        // hop list. A hop that moved to another position counts as new.
                        if(!PreviousRoute.HopList.Contains(route))
                        {
                            if (ipMask != null)
                            {
                                // A new hop matching the mask sets Medium and the scan goes on.
                                // The first new hop outside the mask sets High and records the new
                                // route.
                                CurrentConditionState =
                                    ipMask.Equals(route.Value.IPAddress)
                                        ? AlertLevel.Medium
                                        : AlertLevel.High;
                                if (CurrentConditionState != AlertLevel.High)
                                {
                                    continue;
                                }
                                PreviousRoute = mostRecentSampleSet.Route;
                                return;
                            }
                            // Without a mask, the first new hop sets High and the new route
                            // becomes PreviousRoute.
                            PreviousRoute = mostRecentSampleSet.Route;
                            CurrentConditionState = AlertLevel.High;
                            return;
                        }
                    }
                    // If the route differs but has no unmasked new hop, the state is Medium and
                    // PreviousRoute keeps the older route. For example, the old route has hop 2 at
                    // B, the new one has C, and C matches the mask. Later samples keep being
                    // compared against the route with B.
                    CurrentConditionState = AlertLevel.Medium;
                    return;
                }

                CurrentConditionState = AlertLevel.Medium;
                PreviousRoute = mostRecentSampleSet.Route;
            }
        }
    }
}
