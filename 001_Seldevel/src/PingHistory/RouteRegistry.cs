using System.Collections.Generic;
using System.Linq;

namespace PingHistory
{
    /// <summary>
    /// The distinct routes of a collector, each with its own identity.
    /// </summary>
    public class RouteRegistry
    {
        private readonly List<RouteSnapshot> routes = new List<RouteSnapshot>();

        private long lastIdentity;

        /// <summary>
        /// Returns the registered route equal to this one, or registers this one and returns it.
        /// </summary>
        public RouteSnapshot A(RouteSnapshot route, out bool known)
        {
            RouteSnapshot registered = routes.FirstOrDefault(f => f == route);
            known = (object)registered != null;
            if (!known)
            {
                a(route);
                registered = route;
            }
            return registered;
        }

        /// <summary>
        /// Registers the route without looking for an equal one.
        /// </summary>
        public void a(RouteSnapshot route)
        {
            lastIdentity++;
            route.Identity = lastIdentity;
            routes.Add(route);
        }

        /// <summary>
        /// The identity after which new routes are numbered.
        /// </summary>
        public void A(long lastIdentity)
        {
            this.lastIdentity = lastIdentity;
        }

        public RouteSnapshot GetRoute(long identity)
        {
            return routes.FirstOrDefault(f => f.Identity == identity);
        }
    }
}
