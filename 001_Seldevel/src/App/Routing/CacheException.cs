/*
 * Exception that carries only a message; TimeSeriesCache.CollectRange throws it when a read covers
 * a failed bucket.
 */
using System;

namespace App.Routing
{
    public class CacheException : Exception
    {
        public CacheException(string message)
            : base(message)
        {
        }
    }
}
