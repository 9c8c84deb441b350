/*
 * Sets High while the route of the trace at the sample timestamp has a hop matching UserEnteredIP,
 * or the optional AlertIPMask. Otherwise it sets Medium. Samples with no trace at that exact
 * timestamp, or whose route is not in the route cache, leave the state unchanged.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using Seldevel.Common;
using Seldevel.Settings;
using A;
using c;
using App.Alerts;

namespace Seldevel.Alerts.Conditions
{
	[Obfuscation(ApplyToMembers = true)]
    public class RouteHasIPCondition : AlertCondition
    {
        public override string TypeID => "RouteHasIP";

        public override string TypeName => "Route Has IP";

        [Setting("203.0.113.10", ProductOS.NotSpecified, true)]
	    public string UserEnteredIP { get; set; }

		[Setting]
	    public string AlertIPMask { get; set; }

	    protected override void PerformStart()
	    {
	    }

	    protected override void PerformStop()
	    {
	    }

		public override void NewSample(float sample, DateTime timeStamp)
        {
	        IPAddress IPForAlert;

	        IpMask mask = null;

			// The address is parsed on every sample. IPAddress.Parse throws if UserEnteredIP is
			// null or not a valid address, before any trace is checked.
			IPForAlert = IPAddress.Parse(UserEnteredIP);

			if (!string.IsNullOrEmpty(AlertIPMask))
	        {
		        mask = IpMask.Parse(AlertIPMask);
	        }

            using (Collector.TracePacket("HostAlertConditionManager.RouteHasIPCondition.NewSample", timeStamp))
            {
                TimeSlot mostRecentSampleSet;
                // Only a trace stored under exactly this timestamp is used.
                if (!Collector.TraceDictionary.TryGetValue(timeStamp, out mostRecentSampleSet))
                {
                    return;
                }

                // don't do anything unless the host has a recent trace.
                var currentRouteExists = Collector.RouteCache.GetRoute(mostRecentSampleSet.Route.Identity) != null;

                if (!currentRouteExists)
                {
                    return;
                }

				// if we have a mask, check for mask and IP
				if (mask != null)
				{
					// With a mask, a hop matches if the mask matches its address or its address
					// equals UserEnteredIP exactly.
					CurrentConditionState = mostRecentSampleSet.Route.HopList.Any(s => mask.Equals(s.Value.IPAddress) || s.Value.IPAddress.Equals(IPForAlert))
						? AlertLevel.High
						: AlertLevel.Medium;
					return;
				}

	            // Without a mask, each hop is compared to UserEnteredIP through
	            // AddressMatcher.Equals.
	            CurrentConditionState = mostRecentSampleSet.Route.HopList.Any(s => AddressMatcher.Equals(s.Value.IPAddress, IPForAlert))
		            ? AlertLevel.High
		            : AlertLevel.Medium;
			}
        }
    }
}
