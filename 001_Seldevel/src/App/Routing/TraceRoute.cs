/*
 * Holds the result of one route trace toward a TimeSlot target. Hops are stored in a resizable
 * array indexed by hop number, alongside the current hop, the round-trip time and status flags.
 * The constructor sets ushort.MaxValue as the current hop and NaN as the round-trip time to mean
 * unknown, and HasHop, HasRoundTrip, AllHopsKnown and LastHopIndex read these markers. Address
 * lookups match hop addresses and take host entries from the RouteSnapshot reached through the
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Seldevel.Model;
using Seldevel.Utils;
using c;
using CollectorHub;
using PingHistory;

namespace App.Routing
{
    public class TraceRoute
    {
        public class Hop
        {
            public IPAddress Address;
            public float Latency;
        }

        /// <summary>
        /// IsAtCapacity compares the hop array length with MaxHops + 1, which is 64 by default.
        /// </summary>
        public static int MaxHops = 63;

        private bool finalized;

        private bool resolved;

        private Hop[] hops;

        private ushort currentHop;

        private float roundTripTime;

        private bool reached;

        private RouteSnapshot source;

        private TimeSlot target;

        private bool partial;

        private bool local;

        /// <summary>
        /// Scans from the end for the highest filled slot at or below the current hop whose latency
        /// LatencySentinels.B does not flag. With no current hop (ushort.MaxValue), every index
        /// passes that bound. Returns 0 both when slot 0 qualifies and when no slot does.
        /// </summary>
        public ushort LastHopIndex()
        {
            for (int i = GetHops().Length - 1; i >= 0; i--)
            {
                if (GetHops()[i] != null && !LatencySentinels.B(GetHops()[i].Latency) && i <= GetCurrentHop())
                {
                    return (ushort)i;
                }
            }
            return 0;
        }

        public bool GetFinalized()
        {
            return finalized;
        }

        public void SetFinalized(bool value)
        {
            finalized = value;
        }

        public bool IsAtCapacity()
        {
            return GetHops().Length == MaxHops + 1;
        }

        /// <summary>
        /// Example: with 10 slots, current hop 4 and a known round-trip time, only slots 0–3 are
        /// checked. Without both markers, every slot must be filled.
        /// </summary>
        public bool AllHopsKnown()
        {
            if (HasHop() && HasRoundTrip())
            {
                for (int i = 0; i < GetCurrentHop(); i++)
                {
                    if (GetHops()[i] == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            return GetHops().All((Hop hop) => hop != null);
        }

        /// <summary>
        /// Matches with IPAddress.Equals, so an address that repeats along the route is counted
        /// once for each slot holding it.
        /// </summary>
        public int CountHopsAt(IPAddress address)
        {
            return GetHops().Count((Hop hop) => hop != null && hop.Address.Equals(address));
        }

        public bool GetResolved()
        {
            return resolved;
        }

        public void SetResolved(bool value)
        {
            resolved = value;
        }

        public bool HasHop()
        {
            return GetCurrentHop() != ushort.MaxValue;
        }

        public bool HasRoundTrip()
        {
            return !float.IsNaN(GetRoundTripTime());
        }

        public Hop[] GetHops()
        {
            return hops;
        }

        private void SetHops(Hop[] value)
        {
            hops = value;
        }

        public cA GetTargetAddress()
        {
            return GetTarget().e();
        }

        public ushort GetCurrentHop()
        {
            return currentHop;
        }

        public void SetCurrentHop(ushort value)
        {
            currentHop = value;
        }

        public float GetRoundTripTime()
        {
            return roundTripTime;
        }

        public void SetRoundTripTime(float value)
        {
            roundTripTime = value;
        }

        public bool GetReached()
        {
            return reached;
        }

        public void SetReached(bool value)
        {
            reached = value;
        }

        /// <summary>
        /// Read through the target on each call, so it can differ from the RouteSnapshot stored by
        /// SetSource.
        /// </summary>
        public RouteSnapshot GetTargetSource()
        {
            return GetTarget().B();
        }

        public RouteSnapshot GetSource()
        {
            return source;
        }

        public void SetSource(RouteSnapshot value)
        {
            source = value;
        }

        public TimeSlot GetTarget()
        {
            return target;
        }

        private void SetTarget(TimeSlot value)
        {
            target = value;
        }

        public bool GetPartial()
        {
            return partial;
        }

        public void SetPartial(bool value)
        {
            partial = value;
        }

        public bool GetLocal()
        {
            return local;
        }

        private void SetLocal(bool value)
        {
            local = value;
        }

        /// <summary>
        /// All slots start null; hopCount sets only the initial length, which ExtendHops and
        /// ResizeHops can change later.
        /// </summary>
        public TraceRoute(TimeSlot target, RouteSnapshot source, ushort hopCount, bool local)
        {
            SetHops(new Hop[hopCount]);
            SetTarget(target);
            SetRoundTripTime(float.NaN);
            SetSource(source);
            SetCurrentHop(ushort.MaxValue);
            SetLocal(local);
        }

        /// <summary>
        /// Appends count null slots and keeps the existing hops at their indexes.
        /// </summary>
        public void ExtendHops(int count)
        {
            Hop[] resized = GetHops();
            Array.Resize(ref resized, GetHops().Length + count);
            SetHops(resized);
        }

        /// <summary>
        /// Sets the length to lastIndex + 1. For example, 10 slots with lastIndex 5 keeps slots 0–5
        /// and drops the rest, while a larger index pads the array with nulls.
        /// </summary>
        public void ResizeHops(int lastIndex)
        {
            Hop[] resized = GetHops();
            Array.Resize(ref resized, lastIndex + 1);
            SetHops(resized);
        }

        public void Publish()
        {
            GetTargetAddress().a(GetTargetSource().C());
        }

        /// <summary>
        /// Starts at index 1, so slot 0 is never matched. A hop is included only when the target
        /// source also has a host entry at that index.
        /// </summary>
        public List<HostInfo> FindHopsByAddress(IPAddress address)
        {
            List<HostInfo> list = new List<HostInfo>();
            for (ushort num = 1; num < GetHops().Length; num++)
            {
                if (GetHops()[num] != null && GetHops()[num].Address.Equals(address) && GetTargetSource().C().HasHostAtHop(num))
                {
                    list.Add(GetTargetSource().C()[num]);
                }
            }
            return list;
        }
    }
}
